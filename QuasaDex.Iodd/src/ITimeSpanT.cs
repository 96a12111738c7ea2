/*
 * Time span datatype carrying only a settable id.
 */
namespace QuasaDex.Iodd
{
    #region Interface ITimeSpanT
    public partial interface ITimeSpanT
    {
        string id
        {
            get; set;
        }


    }
    #endregion
}
