/*
 * Pairs a text id with its string value; both are settable.
 */
namespace QuasaDex.Iodd
{
    #region Interface ITextDefinitionT
    public partial interface ITextDefinitionT
    {
        string id
        {
            get; set;
        }


        string value
        {
            get; set;
        }


    }
    #endregion
}
