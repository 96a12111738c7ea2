/*
 * Collects variables: standard-variable references, plain variables, and one direct-parameter
 * overlay held as an abstract variable.
 */
namespace QuasaDex.Iodd
{
    #region Interface IVariableCollectionT
    public partial interface IVariableCollectionT
    {
        IStdVariableRefT[] StdVariableRef
        {
            get; set;
        }


        IAbstractVariableT DirectParameterOverlay
        {
            get; set;
        }


        IVariableCollectionTVariable[] Variable
        {
            get; set;
        }


    }
    #endregion
}
