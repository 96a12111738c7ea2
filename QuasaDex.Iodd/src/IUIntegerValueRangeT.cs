/*
 * Gives a text-referenced Name to an unsigned range from lowerValue to upperValue, both ulong.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIntegerValueRangeT
    public partial interface IUIntegerValueRangeT
    {
        ulong lowerValue
        {
            get; set;
        }


        ulong upperValue
        {
            get; set;
        }


        ITextRefT Name
        {
            get; set;
        }


    }
    #endregion
}
