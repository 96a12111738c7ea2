/*
 * Holds the unit definitions as one settable array.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUnitCollectionT
    public partial interface IUnitCollectionT
    {
        IUnitT[] Unit
        {
            get; set;
        }


    }
    #endregion
}
