/*
 * References a menu by menuId, with a Condition object alongside.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIMenuRefT
    public partial interface IUIMenuRefT
    {
        IConditionT Condition
        {
            get; set;
        }


        string menuId
        {
            get; set;
        }


    }
    #endregion
}
