/*
 * Time datatype carrying only a settable id.
 */
namespace QuasaDex.Iodd
{
    #region Interface ITimeT
    public partial interface ITimeT
    {
        string id
        {
            get; set;
        }


    }
    #endregion
}
