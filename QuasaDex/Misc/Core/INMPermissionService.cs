using System.Threading.Tasks;

namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// Asks for and reports the runtime permissions of the app.
    /// </summary>
    public interface INMPermissionService
    {
        Task<NMPermissionStatus> GetPermissionStatus(NMPermission permission);

        /// <summary>
        /// Asks the user for the permission; completes with the status once the user has answered.
        /// </summary>
        Task<NMPermissionStatus> RequestPermission(NMPermission permission);

        bool CanOpenSystemSettings();

        /// <summary>
        /// Opens the system settings of the app, where the user can grant a denied permission.
        /// </summary>
        void OpenSystemSettings();
    }

    /// <summary>
    /// A permission the app asks for.
    /// </summary>
    public enum NMPermission
    {
        /// <summary>
        /// Everything a Bluetooth LE scan and connection needs.
        /// </summary>
        Bluetooth
    }

    public enum NMPermissionStatus
    {
        /// <summary>
        /// The user has not been asked yet.
        /// </summary>
        NotDetermined,
        Denied,
        Granted
    }
}
