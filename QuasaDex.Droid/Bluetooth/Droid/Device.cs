using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// A device as one advertisement showed it, and the GATT connection to it. Android runs one GATT operation at a
    /// time, completing it in a callback, so operations wait for each other; a disconnection fails the pending one.
    /// </summary>
    public class Device : IDevice
    {
        private readonly BluetoothDevice _bluetoothDevice;
        private readonly SemaphoreSlim _operationLock = new SemaphoreSlim(1, 1);
        private readonly Dictionary<BluetoothGattCharacteristic, Characteristic> _characteristics = new Dictionary<BluetoothGattCharacteristic, Characteristic>();
        private DeviceState _state;
        private TaskCompletionSource<bool> _connection;
        private TaskCompletionSource<bool> _operation;

        public Device(BluetoothDevice bluetoothDevice, int rssi, byte[] scanRecord)
        {
            _bluetoothDevice = bluetoothDevice;
            // The address, as a Guid ending in its six bytes.
            Id = new Guid("00000000-0000-0000-0000-" + bluetoothDevice.Address.Replace(":", ""));
            Name = bluetoothDevice.Name;
            Rssi = rssi;
            AdvertisementRecords = ParseAdvertisementRecords(scanRecord);
        }

        public event EventHandler<DeviceEventArgs> ConnectionUpdated;

        public Guid Id { get; }

        public string Name { get; }

        public int? Rssi { get; }

        public IList<AdvertisementRecord> AdvertisementRecords { get; }

        internal BluetoothGatt Gatt { get; private set; }

        public DeviceState GetState()
        {
            return _state;
        }

        /// <summary>
        /// Empty when the discovery fails.
        /// </summary>
        public async Task<IList<IService>> GetServicesNativeAsync()
        {
            var services = new List<IService>();
            var gatt = Gatt;
            if (gatt != null && await RunGattOperation(() => gatt.DiscoverServices()).ConfigureAwait(false))
            {
                foreach (var service in gatt.Services)
                {
                    services.Add(new Service(this, service));
                }
            }
            return services;
        }

        /// <summary>
        /// Completes when the attempt has ended, connected or not; ConnectionUpdated tells which.
        /// </summary>
        internal async Task ConnectAsync()
        {
            _connection = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            if (_bluetoothDevice.ConnectGatt(Application.Context, false, new GattCallback(this)) == null)
            {
                throw new InvalidOperationException("Bluetooth is off.");
            }
            await _connection.Task.ConfigureAwait(false);
        }

        internal void Disconnect()
        {
            Gatt?.Disconnect();
        }

        /// <summary>
        /// Runs an operation that start begins (false when Android refuses it) and its callback completes.
        /// </summary>
        internal async Task<bool> RunGattOperation(Func<bool> start)
        {
            await _operationLock.WaitAsync().ConfigureAwait(false);
            try
            {
                var operation = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                _operation = operation;
                if (!start())
                {
                    _operation = null;
                    return false;
                }
                return await operation.Task.ConfigureAwait(false);
            }
            finally
            {
                _operationLock.Release();
            }
        }

        internal void Register(BluetoothGattCharacteristic gattCharacteristic, Characteristic characteristic)
        {
            _characteristics[gattCharacteristic] = characteristic;
        }

        private void CompleteGattOperation(bool success)
        {
            Interlocked.Exchange(ref _operation, null)?.TrySetResult(success);
        }

        /// <summary>
        /// The connection is the callback's (it may come before ConnectGatt returns). A closed connection is done
        /// with: a new attempt opens a new one.
        /// </summary>
        private void OnConnectionStateChange(BluetoothGatt gatt, bool connected)
        {
            _state = connected ? DeviceState.Connected : DeviceState.Disconnected;
            if (connected)
            {
                Gatt = gatt;
            }
            else
            {
                gatt.Close();
                Gatt = null;
                CompleteGattOperation(false);
            }
            Trace.Message("Device {0} {1}", Name, _state);
            _connection?.TrySetResult(connected);
            ConnectionUpdated?.Invoke(this, new DeviceEventArgs(this));
        }

        /// <summary>
        /// Each AD structure is a length byte, then a type byte and length - 1 data bytes; a zero length ends the
        /// record.
        /// </summary>
        private static IList<AdvertisementRecord> ParseAdvertisementRecords(byte[] scanRecord)
        {
            var records = new List<AdvertisementRecord>();
            for (int i = 0; i < scanRecord.Length && scanRecord[i] > 0 && i + scanRecord[i] < scanRecord.Length; i += scanRecord[i] + 1)
            {
                records.Add(new AdvertisementRecord((AdvertisementRecordType)scanRecord[i + 1], scanRecord.AsSpan(i + 2, scanRecord[i] - 1).ToArray()));
            }
            return records;
        }

        private class GattCallback : BluetoothGattCallback
        {
            private readonly Device _device;

            public GattCallback(Device device)
            {
                _device = device;
            }

            public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
            {
                _device.OnConnectionStateChange(gatt, newState == ProfileState.Connected);
            }

            public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
            {
                _device.CompleteGattOperation(status == GattStatus.Success);
            }

            public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
            {
                _device.CompleteGattOperation(status == GattStatus.Success);
            }

            public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
            {
                _device.CompleteGattOperation(status == GattStatus.Success);
            }

            public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                if (_device._characteristics.TryGetValue(characteristic, out var updated))
                {
                    updated.OnValueChanged(characteristic.GetValue());
                }
            }
        }
    }
}
