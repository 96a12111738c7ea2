/*
 * Refers to a text only through its textId string.
 */
namespace QuasaDex.Iodd
{
    #region Interface ITextRefT
    public partial interface ITextRefT
    {
        string textId
        {
            get; set;
        }


    }
    #endregion
}
