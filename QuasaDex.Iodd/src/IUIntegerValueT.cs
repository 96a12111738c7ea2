/*
 * Gives a text-referenced Name to one single ulong value.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIntegerValueT
    public partial interface IUIntegerValueT
    {
        ulong value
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
