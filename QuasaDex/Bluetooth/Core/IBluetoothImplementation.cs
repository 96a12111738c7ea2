using System;
using System.Threading.Tasks;

namespace QuasaDex.Bluetooth.Core
{
    /// <summary>
    /// The device's Bluetooth LE radio.
    /// </summary>
    public interface IBluetoothImplementation
    {
        IAdapter Adapter { get; }

        /// <summary>
        /// True when the device has Bluetooth LE and the app may use it.
        /// </summary>
        bool IsAvailable { get; }

        bool IsOn { get; }

        BluetoothState State { get; }

        event EventHandler<BluetoothStateChangedArgs> StateChanged;
    }

    /// <summary>
    /// Scans for and connects to Bluetooth LE devices.
    /// </summary>
    public interface IAdapter
    {
        /// <summary>
        /// Raised during a scan for each advertisement of a device the filter accepts.
        /// </summary>
        event EventHandler<DeviceEventArgs> DeviceDiscovered;

        /// <summary>
        /// Raised during a scan when a discovered device is no longer seen.
        /// </summary>
        event EventHandler<DeviceEventArgs> DeviceDisappeared;

        /// <summary>
        /// Scans for devices that advertise one of the services and pass the filter.
        /// </summary>
        void StartScanningForDevices(Guid[] serviceUuids, Func<IDevice, bool> deviceFilter, bool allowDuplicatesKey);

        /// <summary>
        /// Scans for all devices that pass the filter.
        /// </summary>
        void StartScanningForDevices(Func<IDevice, bool> deviceFilter, bool allowDuplicatesKey);

        void StopScan();

        /// <summary>
        /// Connects to the device; the device raises ConnectionUpdated once it is connected, or
        /// disconnected when the attempt fails.
        /// </summary>
        Task ConnectToDeviceAsync(IDevice device);

        void DisconnectDevice(IDevice device);
    }

    public enum BluetoothState
    {
        Unknown,
        Unavailable,
        Unauthorized,
        TurningOn,
        PoweredOn,
        TurningOff,
        PoweredOff
    }

    public class BluetoothStateChangedArgs : EventArgs
    {
        public BluetoothStateChangedArgs(BluetoothState newState)
        {
            NewState = newState;
        }

        public BluetoothState NewState { get; }
    }
}
