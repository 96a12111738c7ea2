using System;
using System.Linq;
using System.Threading.Tasks;
using EvroDex.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Core;
using QuasaDex.Bluetooth.Core;

namespace EvroDex.Core
{
    /// <summary>
    /// Only one device session is active at a time; StartSession must complete before any read,
    /// write, upload or command call.
    /// </summary>
    public interface IDeviceManagementSessionService
    {
        /// <summary>
        /// Gets the state of the current session (e.g. started or finished).
        /// </summary>
        /// <value>The state of the session.</value>
        DeviceManagementSessionState SessionState { get; }

        /// <summary>
        /// Gets a value indicating whether a session has been started.
        /// </summary>
        /// <value><c>true</c> if is session started; otherwise, <c>false</c>.</value>
        bool IsSessionStarted { get; }

        /// <summary>
        /// Gets the device descriptor.
        /// </summary>
        /// <value>The device descriptor.</value>
        ICtxDevice DeviceDescriptor { get; }

        /// <summary>
        /// Gets the user level of the current device for the current session.
        /// </summary>
        /// <value>The user level.</value>
        UserLevel UserLevel { get; }

        /// <summary>
        /// Indicates whether cyclic upload is currently in progress.
        /// </summary>
        bool IsCyclicUploadStarted { get; }

        /// <summary>
        /// Every event with the _OnMainThread suffix is raised on the UI thread, so handlers may
        /// touch views directly.
        /// </summary>
        event EventHandler ProcessDataInChanged_OnMainThread;
        event EventHandler ProcessDataOutChanged_OnMainThread;

        /// <summary>
        /// Fires when the device's dynamic variables have been refreshed.
        /// </summary>
        event EventHandler DynamicVariablesChanged_OnMainThread;

        /// <summary>
        /// Carries events pushed by the device over the BCP link.
        /// </summary>
        event EventHandler<BcpEventReceivedArgs> BcpEventReceived_OnMainThread;

        /// <summary>
        /// Failures in normal session work are reported through this event rather than thrown to a
        /// caller.
        /// </summary>
        event EventHandler<ExceptionEventArgs> ExceptionOccurredInNominalWorking_OnMainThread;
        event EventHandler CyclicUploadFromDeviceUpdatedData_OnMainThread;
        /// <summary>
        /// Failures during cyclic upload arrive here separately, so cyclic upload errors can be
        /// handled apart from other session errors.
        /// </summary>
        event EventHandler<ExceptionEventArgs> ExceptionOccurredInCyclicUpload_OnMainThread;
        /// <summary>
        /// Raised when the link drops without FinishSession being called; the session should be
        /// treated as over.
        /// </summary>
        event EventHandler DeviceDisconnectedUnexpectedly_OnMainThread;

        /// <summary>
        /// Maps the Bluetooth-level BCP identifier to the device descriptor identifier used for
        /// lookup in the catalogue.
        /// </summary>
        string GetCtxDeviceIdForBcpDeviceId(string bcpDeviceId);

        /// <summary>
        /// Starts the session.
        /// Importantly, a session must be started before any other actions can be performed (e.g. read/writing parameters, reading vars, etc.)
        /// </summary>
        /// <returns>The session.</returns>
        /// <param name="bcpDeviceId">Bcp device identifier.</param>
        Task StartSession(string bcpDeviceId);

        /// <summary>
        /// Upload parameters (manipulated to the device) from the phone to the device.
        /// </summary>
        /// <returns>The to device.</returns>
        Task DownloadToDevice();

        /// <summary>
        /// Download parameters from the device to the phone.
        /// </summary>
        /// <returns>The from device.</returns>
        Task UploadFromDevice();

        /// <summary>
        /// Clears the specified error event on the device.
        /// </summary>
        /// <returns>The event.</returns>
        /// <param name="eventCode">Event code.</param>
        Task ClearEvent(ushort eventCode);

        /// <summary>
        /// Starts the cyclic upload.
        /// </summary>
        /// <returns>The cyclic upload.</returns>
        Task StartCyclicUpload();

        /// <summary>
        /// Stops the cyclic upload.
        /// </summary>
        /// <returns>The cyclic upload.</returns>
        Task StopCyclicUpload();

        /// <summary>
        /// Change the user level of the current device.
        /// </summary>
        /// <returns>The user level.</returns>
        /// <param name="targetUserLevel">The target user level.</param>
        /// <param name="password">The password to authenticate the user level change.</param>
        Task<string> ChangeUserLevel(UserLevel targetUserLevel, string password);

        /// <summary>
        /// Changes the user level password for a specific user level. The confirmPassword must match the newPassword.
        /// </summary>
        /// <returns>The password.</returns>
        /// <param name="currentUserLevelPassword">The current user level password.</param>
        /// <param name="userLevelToChangePasswordFor">The target user level to change the password for.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="confirmPassword">The confirmed password.</param>
        Task<string> ChangePassword(string currentUserLevelPassword, UserLevel userLevelToChangePasswordFor, string newPassword, string confirmPassword);

        /// <summary>
        /// Resets the passwords.
        /// Important: manufacturer user level must be set prior to calling this (otherwise an exception will be generated).
        /// </summary>
        /// <returns>The passwords.</returns>
        /// <param name="manufacturerPassword">Manufacturer password.</param>
        Task<string> ResetPasswords(string manufacturerPassword);

        /// <summary>
        /// Executes a button press.
        /// </summary>
        /// <returns>The button press.</returns>
        /// <param name="button">The button to press.</param>
        Task<string> ExecuteButtonPress(CsddButton button);

        /// <summary>
        /// Executes the parameterless system command.
        /// </summary>
        /// <returns>The parameterless system command.</returns>
        /// <param name="systemCommand">System command.</param>
        Task<string> ExecuteParameterlessSystemCommand(SystemCommand systemCommand);

        /// <summary>
        /// Finishes the session and desconnects the device.
        /// </summary>
        /// <returns>The session.</returns>
        Task FinishSession();
    }
}
