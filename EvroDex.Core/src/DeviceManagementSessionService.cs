/*
 * Runs one device session at a time. StartSession finds the discovered BCP device, loads its
 * description, connects, subscribes to the communication service's events and sets up
 * communication, moving SessionState from Starting to Started. Most device operations pass
 * straight to the communication service and, on any exception, end the session before rethrowing.
 * Commands that disconnect the device first mark the session Stopping and drop the event
 * subscriptions, then end it themselves. Starting and finishing share a single-slot semaphore, and
 * finishing tears down communication, disconnects, clears the caches and sets the state to
 * Stopped; events are passed on only while the state is Started.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using QuasaDex.Core;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;

namespace EvroDex.Core
{
	public class DeviceManagementSessionService : IDeviceManagementSessionService
	{
		private const string LogTag = "DMSS";
		/// <summary>
		/// Single-slot lock around starting and finishing. SemaphoreSlim is not reentrant, so no
		/// code may call FinishSession while it holds this lock.
		/// </summary>
		private readonly SemaphoreSlim _sessionStateLock = new SemaphoreSlim(1, 1);
		private readonly ICtxDeviceLoaderService _deviceLoaderService;
		private readonly IBcpDeviceConnectionService _deviceConnectionService;
		private readonly IBcpCommunicationService _communicationService;
		private readonly INMMasterCacheService _masterCacheService;
		private readonly INMKeyValueRepositoryService _keyValueRepositoryService;
		private readonly INMMenuBuilderService _menuBuilderService;

		/// <summary>
		/// Set by StartSession and set back to null by CleanState; a null value tells FinishSession
		/// there is nothing to tear down or disconnect.
		/// </summary>
		private BcpDevice _bcpDevice;
		private ICtxDevice _ctxDevice;
		/// <summary>
		/// Set after a successful ClearEvent so that the next BCP event to arrive while Started is
		/// dropped once instead of forwarded.
		/// </summary>
		private bool _skipNextEventUpdate;

		public DeviceManagementSessionService(
			ICtxDeviceLoaderService deviceLoaderService, IBcpDeviceConnectionService deviceConnectionService, IBcpCommunicationService communicationService,
			INMMasterCacheService masterCacheService, INMKeyValueRepositoryService keyValueRepositoryService, INMMenuBuilderService menuBuilderService)
		{
			_deviceLoaderService = deviceLoaderService;
			_deviceConnectionService = deviceConnectionService;
			_communicationService = communicationService;
			_masterCacheService = masterCacheService;
			_keyValueRepositoryService = keyValueRepositoryService;
			_menuBuilderService = menuBuilderService;
		}

		/// <summary>
		/// Before any session has begun this reads Starting, since Starting is the enum's zero
		/// value.
		/// </summary>
		public DeviceManagementSessionState SessionState { get; private set; }
		public bool IsSessionStarted => SessionState == DeviceManagementSessionState.Started;
		public ICtxDevice DeviceDescriptor => _ctxDevice;
		public UserLevel UserLevel => _communicationService.UserLevel;
		public bool IsCyclicUploadStarted { get; private set; }

		public event EventHandler ProcessDataInChanged_OnMainThread;
		public event EventHandler ProcessDataOutChanged_OnMainThread;
		public event EventHandler DynamicVariablesChanged_OnMainThread;
		public event EventHandler<BcpEventReceivedArgs> BcpEventReceived_OnMainThread;
		public event EventHandler<ExceptionEventArgs> ExceptionOccurredInNominalWorking_OnMainThread;
		public event EventHandler CyclicUploadFromDeviceUpdatedData_OnMainThread;
		public event EventHandler<ExceptionEventArgs> ExceptionOccurredInCyclicUpload_OnMainThread;
		public event EventHandler DeviceDisconnectedUnexpectedly_OnMainThread;

		/// <summary>
		/// new Guid throws on a null or malformed id; the method returns null when no discovered
		/// device has that Guid.
		/// </summary>
		public string GetCtxDeviceIdForBcpDeviceId(string bcpDeviceId)
		{
			var device = _deviceConnectionService.GetDiscoveredDevice(new Guid(bcpDeviceId));
			return device?.DeviceId.ToString();
		}

		public async Task StartSession(string bcpDeviceId)
		{
			await _sessionStateLock.WaitAsync().ConfigureAwait(false);

			try
			{
				// Any state other than Started makes the event handlers drop notifications until
				// setup completes.
				UpdateSessionState(DeviceManagementSessionState.Starting);
				// Clears cache and key-value data left from an earlier session before the new
				// device is loaded.
				CleanTemporaryData();

				_bcpDevice = _deviceConnectionService.GetDiscoveredDevice(new Guid(bcpDeviceId));
				Mvx.TaggedTrace(LogTag, "Starting session for {0}", _bcpDevice.LogIdentifier);

				_ctxDevice = await _deviceLoaderService.GetDeviceAsync(_bcpDevice.DeviceId).ConfigureAwait(false);

				// A null description means the device is not supported, so the method throws; the
				// catch below then ends the session and rethrows.
				if (_ctxDevice != null)
				{
					await _deviceConnectionService.ConnectToDevice(_bcpDevice).ConfigureAwait(false);

					// Subscribing happens before setup, but any event raised during setup is still
					// dropped, because the state only becomes Started two steps later.
					SubscribeToDefaultEvents();
					await _communicationService.SetupCommunicationWithDevice(_bcpDevice, _ctxDevice).ConfigureAwait(false);

					UpdateSessionState(DeviceManagementSessionState.Started);
				}
				else
				{
					throw new UnsupportedBcpDeviceException(_bcpDevice);
				}

				// The lock is released here instead of in a finally block, because the catch path
				// has to release it before calling FinishSession.
				_sessionStateLock.Release();
			}
			catch
			{
				// Released first because FinishSession waits on this same lock; holding it here
				// would deadlock.
				_sessionStateLock.Release();
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task DownloadToDevice()
		{
			try
			{
				await _communicationService.DownloadToDevice().ConfigureAwait(false);
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task UploadFromDevice()
		{
			try
			{
				await _communicationService.UploadFromDevice().ConfigureAwait(false);
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task ClearEvent(ushort eventCode)
		{
			try
			{
				await _communicationService.ClearEvent(eventCode).ConfigureAwait(false);
				// Set only after the clear succeeds; a failed clear leaves the flag unchanged.
				_skipNextEventUpdate = true;
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task StartCyclicUpload()
		{
			try
			{
				await _communicationService.StartCyclicUploadFromDevice().ConfigureAwait(false);
				// The handlers are attached only after the start succeeds, so a failed start
				// leaves IsCyclicUploadStarted false.
				SubscribeToCyclicUploadEvents();
				IsCyclicUploadStarted = true;
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task StopCyclicUpload()
		{
			try
			{
				await _communicationService.StopCyclicUploadFromDevice().ConfigureAwait(false);
				UnsubscribeFromCyclicUploadEvents();
				IsCyclicUploadStarted = false;
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task<string> ChangeUserLevel(UserLevel targetUserLevel, string password)
		{
			try
			{
				// Remembered before stopping, because StopCyclicUpload sets IsCyclicUploadStarted
				// to false.
				var wasContinuouslyTransferringData = IsCyclicUploadStarted;
				if (IsCyclicUploadStarted)
				{
					await StopCyclicUpload().ConfigureAwait(false);
				}

				await _communicationService.SendUserLevelChange(targetUserLevel, password).ConfigureAwait(false);
				// Data is read from the device again after the level change, before any cyclic
				// upload is restarted.
				await _communicationService.UploadFromDevice().ConfigureAwait(false);

				if (wasContinuouslyTransferringData)
				{
					await StartCyclicUpload().ConfigureAwait(false);
				}

				// Returns the started-message of the matching button definition, or null if the
				// device description has none.
				return FindSystemCommandActionStartedMessage(SystemCommand.UserLevelChange);
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// Every outcome, success or failure, ends with the session finished by the finally block;
		/// the catch only rethrows.
		/// </summary>
		public async Task<string> ChangePassword(string currentUserLevelPassword, UserLevel userLevelToChangePasswordFor, string newPassword, string confirmPassword)
		{
			try
			{
				// Moves to Stopping first, so no events are forwarded while the password exchange
				// runs.
				PrepareForDisconnecting();

				// Sends a level change to the current level using the current password before the
				// password change is sent.
				await _communicationService.SendUserLevelChange(UserLevel, currentUserLevelPassword).ConfigureAwait(false);
				await _communicationService.SendPasswordChange(userLevelToChangePasswordFor, newPassword, confirmPassword).ConfigureAwait(false);

				// This return value is computed before the finally block runs CleanState, which
				// sets _ctxDevice to null.
				return FindSystemCommandActionStartedMessage(SystemCommand.PasswordChange);
			}
			catch
			{
				throw;
			}
			finally
			{
				await FinishSession(ReasonForFinishingSession.UserRequest).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Like ChangePassword, this always ends the session in the finally block.
		/// </summary>
		public async Task<string> ResetPasswords(string manufacturerPassword)
		{
			try
			{
				PrepareForDisconnecting();

				await _communicationService.SendPasswordsReset(manufacturerPassword);
				return FindSystemCommandActionStartedMessage(SystemCommand.PasswordsReset);
			}
			catch
			{
				throw;
			}
			finally
			{
				await FinishSession(ReasonForFinishingSession.UserRequest).ConfigureAwait(false);
			}
		}

		public async Task<string> ExecuteButtonPress(CsddButton button)
		{
			// GetSystemCommandFromButtonValue can return null, and then the button is treated as
			// one that does not disconnect.
			var systemCommand = button.GetSystemCommandFromButtonValue();
			var willCauseDisconnection = systemCommand != null && systemCommand.Value.WillCauseDeviceDisconnection();

			try
			{
				if (willCauseDisconnection)
				{
					PrepareForDisconnecting();
				}

				await _communicationService.SendCsddButtonPress(button).ConfigureAwait(false);

				// The return value is taken before the finally block finishes the session.
				return button.ActionStartedMessage;
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
			finally
			{
				// The Stopped check skips a second finish after the catch block has
				// already ended the session.
				if (willCauseDisconnection && SessionState != DeviceManagementSessionState.Stopped)
				{
					await FinishSession(ReasonForFinishingSession.UserRequest).ConfigureAwait(false);
				}
			}
		}

		public async Task<string> ExecuteParameterlessSystemCommand(SystemCommand systemCommand)
		{
			try
			{
				if (systemCommand.WillCauseDeviceDisconnection())
				{
					PrepareForDisconnecting();
				}

				// Only these four commands send anything; any other value sends nothing but still
				// looks up a message.
				switch (systemCommand)
				{
					case SystemCommand.DeviceReset:
						await _communicationService.SendDeviceReset().ConfigureAwait(false);
						break;
					case SystemCommand.ApplicationReset:
						await _communicationService.SendApplicationReset().ConfigureAwait(false);
						break;
					case SystemCommand.RestoreFactorySettings:
						await _communicationService.SendRestoreFactorySettings().ConfigureAwait(false);
						break;
					case SystemCommand.ParameterSaving:
						await _communicationService.SendParameterSaving().ConfigureAwait(false);
						break;
				}

				// The message is looked up before the session is finished, because finishing
				// clears _ctxDevice, which the lookup needs.
				var successMessage = FindSystemCommandActionStartedMessage(systemCommand);
				if (systemCommand.WillCauseDeviceDisconnection())
				{
					await FinishSession(ReasonForFinishingSession.UserRequest).ConfigureAwait(false);
				}
				return successMessage;
			}
			catch
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedException).ConfigureAwait(false);
				throw;
			}
		}

		public async Task FinishSession()
		{
			await FinishSession(ReasonForFinishingSession.UserRequest).ConfigureAwait(false);
		}

		/// <summary>
		/// The caller attributes fill in the calling member, file and line for the trace. A second
		/// call waits for the lock, finds _bcpDevice null, skips teardown and applies CleanState
		/// again, so repeated finishes are harmless.
		/// </summary>
		private async Task FinishSession(
			ReasonForFinishingSession reason,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "",
			[CallerLineNumber] int sourceLineNumber = 0)
		{
			await _sessionStateLock.WaitAsync().ConfigureAwait(false);

			try
			{
				Mvx.TaggedTrace(LogTag, "Finishing session due to {0} from {1} at {2}:{3}", reason, memberName, sourceFilePath, sourceLineNumber);

				// Sets the state to Stopping and removes the handlers before teardown, so no
				// events are forwarded while communication closes.
				PrepareForDisconnecting();

				if (_bcpDevice != null)
				{
					// Teardown and disconnect each have their own catch, so a failure in one still
					// lets the other run and lets CleanState run.
					try
					{
						await _communicationService.TearDownCommunicationWithDevice().ConfigureAwait(false);
					}
					catch (Exception exception)
					{
						Mvx.TaggedTrace(LogTag, $"Exception when tearing down device communication: {exception}");
					}

					try
					{
						_deviceConnectionService.DisconnectFromDevice(_bcpDevice);
					}
					catch (Exception exception)
					{
						Mvx.TaggedTrace(LogTag, $"Exception when disconnecting from Bluetooth device: {exception}");
					}
				}

				CleanState();
			}
			finally
			{
				// Released in finally, so an exception thrown from CleanState still frees the
				// lock.
				_sessionStateLock.Release();
			}
		}

		/// <summary>
		/// Turns the command into its button value and asks the menu builder for the first button
		/// definition with that value in the current device description; the result is null if
		/// there is none.
		/// </summary>
		private string FindSystemCommandActionStartedMessage(SystemCommand systemCommand)
		{
			byte systemCommandValue = systemCommand.GetCsddButtonValue();
			return _menuBuilderService.FindFirstButtonDefinitionWithButtonValue(_ctxDevice, systemCommandValue)?.ActionStartedMessage;
		}

		/// <summary>
		/// Stopping makes every forwarding handler ignore events, even those from handlers that are
		/// still running.
		/// </summary>
		private void PrepareForDisconnecting()
		{
			UpdateSessionState(DeviceManagementSessionState.Stopping);
			UnsubscribeFromAllEvents();
		}

		/// <summary>
		/// Leaves the state Stopped, with the devices null and cyclic upload marked off, ready for
		/// a new StartSession.
		/// </summary>
		private void CleanState()
		{
			CleanTemporaryData();

			_bcpDevice = null;
			_ctxDevice = null;
			UpdateSessionState(DeviceManagementSessionState.Stopped);
			IsCyclicUploadStarted = false;
		}

		private void CleanTemporaryData()
		{
			_masterCacheService.Clear();
			_keyValueRepositoryService.Clear();
		}

		private void UpdateSessionState(DeviceManagementSessionState newSessionState)
		{
			SessionState = newSessionState;
		}

		/// <summary>
		/// Cyclic upload handlers are not attached here; StartCyclicUpload attaches them
		/// separately.
		/// </summary>
		private void SubscribeToDefaultEvents()
		{
			_communicationService.BcpEventReceived_OnMainThread += OnBcpEventsReceived;
			_communicationService.ProcessDataOutChanged_OnMainThread += OnProcessDataOutChanged;
			_communicationService.ProcessDataInChanged_OnMainThread += OnProcessDataInChanged;
			_communicationService.DynamicVariablesChanged_OnMainThread += OnDynamicVariablesChanged;
			_communicationService.ExceptionOccurredInNominalWorking_OnMainThread += OnBcpExceptionOccurredInNominalWorking;
			_communicationService.DeviceDisconnectedUnexpectedly_OnMainThread += OnDeviceDisconnectedUnexpectedly;
		}

		private void SubscribeToCyclicUploadEvents()
		{
			_communicationService.CyclicUploadFromDeviceUpdatedData_OnMainThread += OnCyclicUploadFromDeviceUpdatedData;
			_communicationService.ExceptionOccurredInCyclicUpload_OnMainThread += OnExceptionOccurredInCyclicUpload;
		}

		private void UnsubscribeFromCyclicUploadEvents()
		{
			_communicationService.CyclicUploadFromDeviceUpdatedData_OnMainThread -= OnCyclicUploadFromDeviceUpdatedData;
			_communicationService.ExceptionOccurredInCyclicUpload_OnMainThread -= OnExceptionOccurredInCyclicUpload;
		}

		/// <summary>
		/// Also removes the cyclic upload handlers, so one call removes every handler this class
		/// attaches.
		/// </summary>
		private void UnsubscribeFromAllEvents()
		{
			UnsubscribeFromCyclicUploadEvents();

			_communicationService.ExceptionOccurredInNominalWorking_OnMainThread -= OnBcpExceptionOccurredInNominalWorking;
			_communicationService.BcpEventReceived_OnMainThread -= OnBcpEventsReceived;
			_communicationService.ProcessDataOutChanged_OnMainThread -= OnProcessDataOutChanged;
			_communicationService.ProcessDataInChanged_OnMainThread -= OnProcessDataInChanged;
			_communicationService.DynamicVariablesChanged_OnMainThread -= OnDynamicVariablesChanged;
			_communicationService.DeviceDisconnectedUnexpectedly_OnMainThread -= OnDeviceDisconnectedUnexpectedly;
		}

		private void OnBcpExceptionOccurredInNominalWorking(object sender, ExceptionEventArgs e)
		{
			if (IsSessionStarted)
			{
				ExceptionOccurredInNominalWorking_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnBcpEventsReceived(object sender, BcpEventReceivedArgs e)
		{
			if (IsSessionStarted)
			{
				// The skip flag is consumed only by an event that arrives while Started; events
				// dropped while not Started leave it set.
				if (_skipNextEventUpdate)
				{
					_skipNextEventUpdate = false;
					return;
				}
				BcpEventReceived_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnProcessDataOutChanged(object sender, EventArgs e)
		{
			if (IsSessionStarted)
			{
				ProcessDataOutChanged_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnProcessDataInChanged(object sender, EventArgs e)
		{
			if (IsSessionStarted)
			{
				ProcessDataInChanged_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnDynamicVariablesChanged(object sender, EventArgs e)
		{
			if (IsSessionStarted)
			{
				DynamicVariablesChanged_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnCyclicUploadFromDeviceUpdatedData(object sender, EventArgs e)
		{
			if (IsSessionStarted)
			{
				CyclicUploadFromDeviceUpdatedData_OnMainThread?.Invoke(this, e);
			}
		}

		private void OnExceptionOccurredInCyclicUpload(object sender, ExceptionEventArgs e)
		{
			if (IsSessionStarted)
			{
				ExceptionOccurredInCyclicUpload_OnMainThread?.Invoke(this, e);
			}
		}

		/// <summary>
		/// async void, because an event handler cannot return a Task. ConfigureAwait(true) resumes
		/// on the captured context before raising the event, and subscribers see the session
		/// already Stopped.
		/// </summary>
		private async void OnDeviceDisconnectedUnexpectedly(object sender, EventArgs e)
		{
			if (IsSessionStarted)
			{
				await FinishSession(ReasonForFinishingSession.UnexpectedDeviceDisconnection).ConfigureAwait(true);
				DeviceDisconnectedUnexpectedly_OnMainThread?.Invoke(this, e);
			}
		}

		/// <summary>
		/// Used only in the trace message that FinishSession writes.
		/// </summary>
		private enum ReasonForFinishingSession
		{
			UserRequest,
			UnexpectedException,
			UnexpectedDeviceDisconnection
		}
    }
}
