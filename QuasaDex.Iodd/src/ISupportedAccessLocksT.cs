/*
 * Four boolean flags, one for each supported access lock: parameter, data storage, local
 * parameterization and local user interface.
 */
namespace QuasaDex.Iodd
{
    #region Interface ISupportedAccessLocksT
    public partial interface ISupportedAccessLocksT
    {
        bool parameter
        {
            get; set;
        }


        bool dataStorage
        {
            get; set;
        }


        bool localParameterization
        {
            get; set;
        }


        bool localUserInterface
        {
            get; set;
        }


    }
    #endregion
}
