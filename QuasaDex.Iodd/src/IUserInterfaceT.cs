/*
 * User-interface part of a description: process-data references, the menu collection, and one menu
 * set for each of four roles, the same four names found in UserLevel, Observer through
 * Manufacturer.
 */
namespace QuasaDex.Iodd
{
    #region Interface IUserInterfaceT
    public partial interface IUserInterfaceT
    {
        IProcessDataRefT[] ProcessDataRefCollection
        {
            get; set;
        }


        IMenuCollectionT MenuCollection
        {
            get; set;
        }


        IMenuSetT ObserverRoleMenuSet
        {
            get; set;
        }


        IMenuSetT MaintenanceRoleMenuSet
        {
            get; set;
        }


        IMenuSetT SpecialistRoleMenuSet
        {
            get; set;
        }


        IMenuSetT ManufacturerRoleMenuSet
        {
            get; set;
        }


    }
    #endregion
}
