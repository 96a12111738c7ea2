/*
 * Contract for talking to one connected BCP device. DeviceManagementSessionService calls
 * SetupCommunicationWithDevice after connecting, with the device and its loaded description, and
 * calls TearDownCommunicationWithDevice when finishing. In between it covers downloads, uploads,
 * starting and stopping cyclic upload, clearing events, button presses, resets, parameter saving,
 * user level and password changes. It also exposes events for process data, dynamic variables,
 * received BCP events, exceptions in normal work and in cyclic upload, and unexpected
 * disconnection.
 */
using System;
using System.Threading.Tasks;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
	public interface IBcpCommunicationService
	{
		Task SetupCommunicationWithDevice(BcpDevice bcpDevice, ICtxDevice ctxDevice);
		bool IsCommunicationWithADeviceActive { get; }
		ICtxDevice CurrentDeviceCsdd { get; }
		Task TearDownCommunicationWithDevice();

		Task DownloadToDevice();
		Task UploadFromDevice();
		Task StartCyclicUploadFromDevice();
		Task StopCyclicUploadFromDevice();
		bool IsCyclicUploadFromDeviceActive { get; }
		Task ClearEvent(ushort eventCode);

		Task SendCsddButtonPress(CsddButton menuButton);
		Task SendDeviceReset();
		Task SendApplicationReset();
		Task SendRestoreFactorySettings();

		Task SendUserLevelChange(UserLevel userLevel, string password);
		UserLevel UserLevel { get; }

		Task SendPasswordChange(UserLevel userLevel, string password, string secondPasswordEntry);
		Task SendParameterSaving();
		Task SendPasswordsReset(string password);

		event EventHandler ProcessDataInChanged_OnMainThread;
		event EventHandler ProcessDataOutChanged_OnMainThread;
		event EventHandler DynamicVariablesChanged_OnMainThread;
		event EventHandler<BcpEventReceivedArgs> BcpEventReceived_OnMainThread;
		event EventHandler<ExceptionEventArgs> ExceptionOccurredInNominalWorking_OnMainThread;
		event EventHandler CyclicUploadFromDeviceUpdatedData_OnMainThread;
		event EventHandler<ExceptionEventArgs> ExceptionOccurredInCyclicUpload_OnMainThread;
		event EventHandler DeviceDisconnectedUnexpectedly_OnMainThread;
	}
}
