/*
 * Value range shape exposing only a text-referenced Name.
 */
namespace QuasaDex.Iodd
{
    #region Interface IValueRangeT
    public partial interface IValueRangeT
    {
        ITextRefT Name
        {
            get; set;
        }


    }
    #endregion
}
