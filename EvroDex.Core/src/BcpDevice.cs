using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using QuasaDex.Bluetooth.Core;

namespace EvroDex.Core
{
	/// <summary>
	/// A BCP device.
	/// 
	/// Represents a BLE device which uses the BCP protocol for communication.
	/// 
	/// The device can be considered as the communication partner throughout the connection's lifecylce.
	/// Once <see cref="IsConnected" /> is <c>false</c>, the instance must be disposed and a new one must be created when a new connection is required.
	/// </summary>
	public sealed class BcpDevice : IEquatable<BcpDevice>
	{
		/// <summary>
		/// Parsed form of the 5-byte manufacturer-specific advertisement payload: two
		/// company-identifier bytes followed by a 3-byte device id.
		/// </summary>
		public struct ManufacturerSpecificData
		{
			public ManufacturerSpecificData(byte[] data)
			{
				if (data == null)
				{
					throw new ArgumentNullException(nameof(data));
				}
				// Exactly 5 bytes are required because the id is read from fixed offsets 2 to 4; a
				// shorter array would make the block copy below throw.
				if (data.Length != 5)
				{
					throw new ArgumentException("Manufacturer Specific Data must have a length of 5 bytes", nameof(data));
				}
				if (!HasFennobexCompanyIdentifier(data))
				{
					throw new ArgumentException("Manufacturer Specific Data does not contain the Fennobex Company Identifier (" + BcpConstants.FennobexBluetoothCompanyIdentifier + ")", nameof(data));
				}

				RawData = data;
				DeviceId = GetDeviceIdFromRawData(data);
			}

			public byte[] RawData { get; private set; }
			public int DeviceId { get; private set; }

			private static bool HasFennobexCompanyIdentifier(byte[] rawData)
			{
				var companyIdentifier = BcpConstants.FennobexBluetoothCompanyIdentifier;

				// Only the first two identifier bytes are compared, so the constant must hold at
				// least two bytes.
				return rawData[0] == companyIdentifier[0] && rawData[1] == companyIdentifier[1];
			}

			// Converts the rawData's bytes from index 2 to 4 into an Integer.
			private static int GetDeviceIdFromRawData(byte[] rawData)
			{
				// The three id bytes go into positions 1 to 3 of a zeroed 4-byte buffer, leaving
				// byte 0 as zero, so the id always fits in 24 bits and is never negative. With a
				// big-endian converter, bytes 01 02 03 give 0x00010203 = 66051.
				var deviceIdBuffer = new byte[4];
				Buffer.BlockCopy(rawData, 2, deviceIdBuffer, 1, 3);
				return BcpBitConverter.ToInt32(deviceIdBuffer, 0);
			}
		}

	#region Events
		/// <summary>
		/// Raised when <see cref="BluetoothDevice" /> has disconnected.
		/// </summary>
		public event EventHandler DeviceDisconnected;
	#endregion

		private const int BluetoothConnectionTimeout = 5000;
		private const string MvxTraceTag = "BcpDevice(static)";
		private readonly IDevice _device;
		private readonly ManufacturerSpecificData _manufacturerSpecificData;

		private string _deviceSpecificTraceTag = "BcpDevice";
		private BcpDeviceState _state;
		private readonly object _waitForConnectionCompletionSourceLock = new object();
		private IService _deviceService;
		private TaskCompletionSource<bool> _waitForConnectionCompletionSource;
		private BTCharacteristicWriteStream _outputStreamToBcp;
		private BTCharacteristicNotifyStream _inputStreamFromBcp;

		private BcpDevice(IDevice device, ManufacturerSpecificData manufacturerSpecificData)
		{
			// base.GetHashCode is used deliberately: the override returns the Bluetooth id's hash,
			// and _device is not assigned yet at this point.
			_deviceSpecificTraceTag = "BcpDevice(" + base.GetHashCode() + ")";
			_device = device;
			_manufacturerSpecificData = manufacturerSpecificData;
			// Subscribing here means the connection state machine reacts to Bluetooth events from
			// construction on; CleanupMembers removes this handler once the device disconnects.
			_device.ConnectionUpdated += _device_ConnectionUpdated;
		}


		/// <summary>
		/// Checks whether a <see cref="IDevice" /> offers the <see cref="BcpConstants.FennobexBluetoothCompanyIdentifier"/>.
		/// </summary>
		/// <param name="device">The device to evaluate</param>
		/// <returns><c>true</c> when the device offers the <see cref="BcpConstants.FennobexBluetoothCompanyIdentifier" />, otherwise <c>false</c>.</returns>
		public static bool IsBcpDevice(IDevice device)
		{
			// Any exception counts as "not a BCP device", including a wrong length or a wrong
			// company identifier in the manufacturer data.
			try
			{
				return GetManufacturerSpecificData(device).RawData != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Creates a new <see cref="BcpDevice">BCP device</see>.
		/// </summary>
		/// <param name="device">The Bluetooth device for which a <see cref="BcpDevice">BCP device</see> should be created.</param>
		/// <returns>A new instance of <see cref="BcpDevice">BCP device</see>.</returns>
		/// <exception cref="BcpDeviceException">device doesn't have a Bluetooth device every BCPs devices have. Specs not implemented correctly.</exception>
		/// <exception cref="ArgumentNullException">device is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">device doesn't offer BCPs manufacturer specific data.</exception>
		public static BcpDevice CreateBcpDevice(IDevice device)
		{
			// This throws ArgumentException when the manufacturer data is malformed. When no such
			// record exists, a default struct with DeviceId 0 and null RawData is used instead.
			var manufacturerSpecificData = GetManufacturerSpecificData(device);

			var bcpDevice = new BcpDevice(device, manufacturerSpecificData);
			return bcpDevice;
		}

		/// <summary>
		/// A string tag that identifies this instance's log messages.
		/// </summary>
		/// <value>The log identifier.</value>
		public string LogIdentifier
		{
			get { return _deviceSpecificTraceTag; }
		}

		/// <summary>
		/// Gets the Bluetooth device to which this instance represents.
		/// 
		/// The Bluetooth device shares it lifecycle with the BCP device. No handling of the Bluetooth
		/// device is required.
		/// </summary>
		/// <value>The Bluetooth device instance.</value>
		public IDevice BluetoothDevice
		{
			get { return _device; }
		}

		public int DeviceId
		{
			get { return _manufacturerSpecificData.DeviceId; }
		}

		public bool IsConnected { get { return _state == BcpDeviceState.Connected; } }
		public bool CanSendMessage { get { return _outputStreamToBcp != null && BcpMessageWriter != null; } }
		public bool CanReadMessage { get { return _inputStreamFromBcp != null && BcpMessageReader != null; } }
		public BcpMessageWriter BcpMessageWriter { get; private set; }
		public BcpMessageReader BcpMessageReader { get; private set; }

		public void InitializeConnectionAttempt()
		{
			EnsureValidState();

			// Repeated calls are ignored once an attempt is under way. Only the first call starts
			// the state machine and the timeout.
			if (_state != BcpDeviceState.Initialized)
				return;
			
			UpdateState(BcpDeviceState.Connecting);

			// The wait task is created here so that the 5 s timeout starts at the beginning of the
			// attempt, not when someone first awaits it.
			CreateOrGetWaitForConnectionCompletionSourceTask();
		}

		/// <summary>
		/// Waits until the <see cref="BcpDevice" /> reports itself as <see cref="IsConnected">connected</see>.
		/// </summary>
		/// <exception cref="BcpDeviceException">Bluetooth services cannot be queried.</exception>
		public Task WaitForConnection()
		{
			EnsureValidState();

			if (IsConnected)
				return Task.FromResult(true);

			// If no connection attempt was initialized, this still creates a waiter with a
			// timeout; it completes only through a connection event or by being cancelled.
			return CreateOrGetWaitForConnectionCompletionSourceTask();
		}

		/// <summary>
		/// Sends a message to the connected BCP device. 
		/// </summary>
		/// <param name="message">The message to send.</param>
		/// <returns>A task that represents the asynchronous operation.</returns>
		/// <exception cref="BcpDeviceException">The device is not connected or the device's input is not available.</exception>
		public async Task SendMessage(BcpMessage message)
		{
			EnsureValidState();
			EnsureDeviceInputIsAvailable();

			// Leftover notification bytes are dropped before each write, so the next read sees
			// only the reply to this message.
			_inputStreamFromBcp.ClearBuffer();
			// The writer blocks on each BLE packet write, so it runs off the caller's thread.
			await Task.Run(() => BcpMessageWriter.WriteBcpMessage(message)).ConfigureAwait(false);
		}

		/// <summary>
		/// Reads a BCP device's incoming message.
		/// </summary>
		/// <remarks>Method must be canceled by a <see cref="System.Threading.CancellationToken" />.</remarks>
		/// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> to cancel the reading</param>
		/// <returns>A task that represents the asynchronous operation with a BCP message represented by <see cref="BcpMessage"/>.</returns>
		/// <exception cref="BcpDeviceException">The device is not connected or the device's input is not available.</exception>
		public async Task<BcpMessage> ReadMessage(System.Threading.CancellationToken cancellationToken)
		{
			EnsureValidState();
			EnsureDeviceOutputIsAvailable();

			return await BcpMessageReader.ReadBcpMessage(cancellationToken);
		}

		/// <summary>
		/// The device's BluetoothDevice Id serves as unique identifier for the device's instance.
		/// </summary>
		/// <param name="other">The other instance of <see cref="BcpDevice"/> to check equality with.</param>
		/// <returns><c>true</c> if both instances represent the same BCP-device, <c>false</c> otherwise.</returns>
		public bool Equals(BcpDevice other)
		{
			return other != null && BluetoothDevice.Id.Equals(other.BluetoothDevice.Id);
		}

		public override bool Equals(object obj)
		{
			var other = obj as BcpDevice;
			return other != null && BluetoothDevice.Id.Equals(other.BluetoothDevice.Id);
		}

		public override int GetHashCode()
		{
			return BluetoothDevice.Id.GetHashCode();
		}

		async void _device_ConnectionUpdated(object sender, DeviceEventArgs e)
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Received connection update notification. Bluetooth device is now {0}", e.State);

			if (e.State == DeviceState.Connected)
			{
				try
				{
					// Service discovery and stream setup must finish before the state becomes
					// Connected, so IsConnected never reports true with the streams missing.
					await InitializeBluetoothConnection();

					UpdateState(BcpDeviceState.Connected);
					SetWaitForConnectionCompletionSourceResult(true);
				}
				catch (Exception ex)
				{
					// A failed setup goes through Disconnecting to Disconnected, and this instance
					// cannot be used again.
					CleanupMembers();
					SetWaitForConnectionCompletionSourceException(ex);
				}
			}
			else if (e.State == DeviceState.Disconnected)
			{
				// Disconnected can either be the result of this BcpDevice requesting a disconnection, or right after connecting or while connecting.
				// Particularly the last two issues require a cleanup.
				CleanupMembers();
			}
		}

		private void EnsureValidState()
		{
			// Each instance of BcpDevice is designed to be valid once through the whole connection-lifecycle. Once it's 
			// disconnected, we must create a new one / get one from the pool.
			if (_state == BcpDeviceState.Disconnected)
			{
				// Disconnected is terminal; no transition leaves it.
				throw new BcpDeviceException(_deviceSpecificTraceTag + " is disconnected. A new instance must be constructed for starting a new connection.");
			}
		}
		private void EnsureDeviceIsConnected()
		{
			if (!IsConnected)
			{
				throw new BcpDeviceException("Device is not connected");
			}
		}

		private void EnsureDeviceInputIsAvailable()
		{
			EnsureDeviceIsConnected();

			if (!CanSendMessage)
			{
				throw new BcpDeviceException("The device's input is not available.");
			}
		}

		private void EnsureDeviceOutputIsAvailable()
		{
			EnsureDeviceIsConnected();

			if (!CanReadMessage)
			{
				throw new BcpDeviceException("The device's output is not available.");
			}
		}

		private async Task InitializeBluetoothConnection()
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Initializing Bluetooth connection.");

			await InitializeFennobexDeviceCommunicationService().ConfigureAwait(false);
			await InitializeBcpStreamCharacteristics().ConfigureAwait(false);

			InitializeBcpMessageReader();
			InitializeBcpMessageWriter();
		}

		private async Task InitializeFennobexDeviceCommunicationService()
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Initializing Fennobex Device Communication Service.");
			// Cleared first so that a failed lookup never leaves a service from an earlier attempt
			// in place.
			_deviceService = null;
			var services = await _device.GetServicesNativeAsync().ConfigureAwait(false);

			if (services == null || services.Count == 0)
			{
				throw new BcpDeviceException("Failed to get Bluetooth services.");
			}

			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Received Bluetooth services");
			foreach (var service in services)
			{
				if (service != null)
				{
					Mvx.TaggedTrace(_deviceSpecificTraceTag, string.Format("Checking service '{0}'", service.Id));
					if (service.Id.Equals(BcpConstants.BcpServiceGuid))
					{
						Mvx.TaggedTrace(_deviceSpecificTraceTag, "Found Fennobex Device Communication Service.");
						_deviceService = service;
						return;
					}
				}
			}

			throw new BcpDeviceException("Device doesn't offer Fennobex Device Communication Service");
		}

		private async Task InitializeBcpStreamCharacteristics()
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Initializing Bluetooth characteristics for BCP-streams.");

			var characteristics = await _deviceService.GetCharacteristicsAsync().ConfigureAwait(false);
			if (characteristics == null || characteristics.Count == 0)
			{
				throw new BcpDeviceException("Failed to get Bluetooth characteristics");
			}
			foreach (var characteristic in characteristics)
			{
				if (characteristic != null)
				{
					// The device's input stream is the one the app writes to, hence the crossed
					// names between the characteristic and the field.
					if (characteristic.Id.Equals(BcpConstants.BcpCharacteristicInputStreamGuid) && characteristic.CanWrite)
					{
						Mvx.TaggedTrace(_deviceSpecificTraceTag, "Found characteristic for BCP-input-stream (#0).");
						// 18 bytes per packet; ChunkedStream splits messages to this size, and
						// Write rejects anything larger.
						_outputStreamToBcp = new BTCharacteristicWriteStream(characteristic, 18);
					}
					else if (characteristic.Id.Equals(BcpConstants.BcpCharacteristicOutputStreamGuid) && characteristic.CanUpdate)
					{
						Mvx.TaggedTrace(_deviceSpecificTraceTag, "Found characteristic for BCP-output-stream (#1).");
						_inputStreamFromBcp = new BTCharacteristicNotifyStream(characteristic);
						// The read timeout is in milliseconds and is passed on to the queue wait.
						_inputStreamFromBcp.ReadTimeout = BcpConstants.BcpResponsePacketTimeoutInMilliSecondsTsrd_mt;
						// Notifications must be enabled, or ValueUpdated never fires and reads
						// only time out.
						await _inputStreamFromBcp.EnableNotificationsOnCharacteristic();
					}
				}
			}

			if (_outputStreamToBcp == null || _inputStreamFromBcp == null)
			{
				throw new BcpDeviceException("Device doesn't offer either the BCP-input- or BCP-output-stream.");
			}
		}

		private void InitializeBcpMessageReader()
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Initializing {0}", nameof(BcpMessageReader));

			if (_inputStreamFromBcp != null)
				BcpMessageReader = new BcpMessageReader(_inputStreamFromBcp);
		}

		private void InitializeBcpMessageWriter()
		{
			Mvx.TaggedTrace(_deviceSpecificTraceTag, "Initializing {0}", nameof(BcpMessageWriter));

			if (_outputStreamToBcp != null)
			{
				// The chunk size must match MtuSize, otherwise BTCharacteristicWriteStream.Write
				// throws ArgumentOutOfRangeException.
				var outputChunkedStream = new ChunkedStream(_outputStreamToBcp.MtuSize, _outputStreamToBcp);
				BcpMessageWriter = new BcpMessageWriter(outputChunkedStream);
			}
		}

		private Task<bool> CreateOrGetWaitForConnectionCompletionSourceTask()
		{
			lock (_waitForConnectionCompletionSourceLock)
			{
				if (_waitForConnectionCompletionSource == null)
				{
					var waitForConnectionCompletionSource = new TaskCompletionSource<bool>();
					// The CancellationTokenSource is never disposed. Its registration fires after
					// 5000 ms and bears the specific completion source, so a late timeout can be
					// matched to its own attempt.
					new System.Threading.CancellationTokenSource(BluetoothConnectionTimeout)
						.Token.Register(() => CancelWaitForConnectionCompletionSourceOnTimeoutOfConnectionAttempt(waitForConnectionCompletionSource));
					_waitForConnectionCompletionSource = waitForConnectionCompletionSource;
				}

				return _waitForConnectionCompletionSource.Task;
			}
		}

		private void SetWaitForConnectionCompletionSourceResult(bool result)
		{
			lock (_waitForConnectionCompletionSourceLock)
			{
				if (_waitForConnectionCompletionSource != null)
				{
					// The field is cleared after completion so that a later timeout or cancel
					// finds null and does nothing. Each source is completed only once.
					_waitForConnectionCompletionSource.SetResult(result);
					_waitForConnectionCompletionSource = null;
				}
			}
		}

		private void SetWaitForConnectionCompletionSourceException(Exception ex)
		{
			lock (_waitForConnectionCompletionSourceLock)
			{
				if (_waitForConnectionCompletionSource != null)
				{
					_waitForConnectionCompletionSource.SetException(ex);
					_waitForConnectionCompletionSource = null;
				}
			}
		}

		private void CancelWaitForConnectionCompletionSource()
		{
			lock (_waitForConnectionCompletionSourceLock)
			{
				if (_waitForConnectionCompletionSource != null)
				{
					Mvx.TaggedTrace(_deviceSpecificTraceTag, "Cancelling connection attempt");
					_waitForConnectionCompletionSource.SetCanceled();
					_waitForConnectionCompletionSource = null;
				}
			}
		}

		private void CancelWaitForConnectionCompletionSourceOnTimeoutOfConnectionAttempt(TaskCompletionSource<bool> taskCompletionSourceOfConnectionAttempt)
		{
			// Since the timeout is established at the very first task creation call, we must ensure that the timed out connection attempt is
			// still the correct one. There are three conditions in which we must not cancel the waiter:
			// 1) Aborted because connection succeeded
			// 2) Aborted because connection failed
			// 3) Aborted because a new connection attempt has been made
			lock (_waitForConnectionCompletionSourceLock)
			{
				if (_waitForConnectionCompletionSource == taskCompletionSourceOfConnectionAttempt)
				{
					Mvx.TaggedTrace(_deviceSpecificTraceTag, "Failed to connect within {0}ms, cancelling.", BluetoothConnectionTimeout);
					_waitForConnectionCompletionSource.SetCanceled();
					_waitForConnectionCompletionSource = null;
				}
				else if (_waitForConnectionCompletionSource == null)
				{
					Mvx.TaggedTrace(_deviceSpecificTraceTag, "Ignoring connection initialization timeout because connection is initialized or has been aborted");
				}
				else
				{
					Mvx.TaggedTrace(_deviceSpecificTraceTag, "Ignoring connection initialization timeout because new connection attempt has been made");
				}
			}
		}

		/// <summary>
		/// Updates the BcpDevice's state to a new one should the transition be permitted.
		/// </summary>
		/// <param name="newState">The new state</param>
		private void UpdateState(BcpDeviceState newState)
		{
			if (IsAllowedStateTransition(_state, newState))
			{
				OnWillTransitionStates(_state, newState);

				Mvx.TaggedTrace(_deviceSpecificTraceTag, "State updated from {0} to {1}", _state, newState);

				_state = newState;
			}
			else
			{
				throw new InvalidOperationException(string.Format("BcpDevice state transition from {0} to {1} not allowed", _state, newState));
			}
		}

		#region Connect and Disconnect states (Connecting, Connected, Disconnecting, Disconnected
		private bool IsAllowedStateTransition(BcpDeviceState currentState, BcpDeviceState newState)
		{
			// Every path ends through Disconnecting to Disconnected. Connected can only be reached
			// from Connecting.
			if ((currentState == BcpDeviceState.Initialized && newState == BcpDeviceState.Connecting) // Initial
				|| (currentState == BcpDeviceState.Initialized && newState == BcpDeviceState.Disconnecting) // Unauthorized device
				|| (currentState == BcpDeviceState.Connecting && newState == BcpDeviceState.Connected) // Connection succeeded
				|| (currentState == BcpDeviceState.Connecting && newState == BcpDeviceState.Disconnecting) // Connection failed
				|| (currentState == BcpDeviceState.Connected && newState == BcpDeviceState.Disconnecting) // Disconnecting from manufacturer
				|| (currentState == BcpDeviceState.Disconnecting && newState == BcpDeviceState.Disconnected)) // Disconnected successfully
			{
				return true;
			}
			return false;
		}

		private void OnWillTransitionStates(BcpDeviceState currentState, BcpDeviceState newState)
		{
			// The event is raised before _state changes, so handlers still see IsConnected as
			// false and the state as Disconnecting.
			if (currentState == BcpDeviceState.Disconnecting && newState == BcpDeviceState.Disconnected)
			{
				RaiseDeviceDisconnected();
			}
		}

		private void RaiseDeviceDisconnected()
		{
			if (DeviceDisconnected != null)
				DeviceDisconnected(this, EventArgs.Empty);
		}
		#endregion

		private void CleanupMembers()
		{
			// This guard lets a Disconnected event arrive after a failed setup has already cleaned
			// up without a second transition throwing.
			if (_state != BcpDeviceState.Disconnected)
			{
				// From Initialized this is an allowed transition, so a disconnect before any
				// attempt also ends the instance.
				UpdateState(BcpDeviceState.Disconnecting);
				_device.ConnectionUpdated -= _device_ConnectionUpdated;
				// Pending waiters are cancelled, so an awaiting WaitForConnection sees a
				// cancellation instead of hanging.
				CancelWaitForConnectionCompletionSource();

				_deviceService = null;

				if (_inputStreamFromBcp != null)
				{
					_inputStreamFromBcp.Dispose();
					_inputStreamFromBcp = null;
				}

				if (_outputStreamToBcp != null)
				{
					_outputStreamToBcp.Dispose();
					_outputStreamToBcp = null;
				}

				UpdateState(BcpDeviceState.Disconnected);
			}
		}

		private static ManufacturerSpecificData GetManufacturerSpecificData(IDevice device)
		{
			// A null device would throw NullReferenceException here; IsBcpDevice turns that into
			// false.
			if (device.AdvertisementRecords == null)
			{
				Mvx.TaggedError(MvxTraceTag, "The device's ({0}) Advertisement Records were null", device.Name);
				return default(ManufacturerSpecificData);
			}

			foreach (var record in device.AdvertisementRecords)
			{
				if (record.Type == AdvertisementRecordType.ManufacturerSpecificData)
				{
					// Only the first manufacturer-specific record is examined; a malformed one
					// throws and no other record is tried.
					return new ManufacturerSpecificData(record.Data);
				}
			}

			return default(ManufacturerSpecificData);
		}

		#region String representation
		public override string ToString()
		{
			return string.Format("[BcpDevice: DeviceId={0}, BluetoothDeviceId={1}]", DeviceId, BluetoothDevice.Id);
		}
		#endregion

		private enum BcpDeviceState
		{
			Initialized,
			Connecting,
			Connected,
			Disconnecting,
			Disconnected
		}
	}
}
