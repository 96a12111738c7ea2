/*
 * References a menu by its menuId only, with no condition.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUIMenuRefSimpleT
    public partial interface IUIMenuRefSimpleT
    {
        string menuId
        {
            get; set;
        }


    }
    #endregion
}
