/*
 * Wraps Android's Bluetooth LE scanner behind IAdapter, turning scan callbacks into
 * DeviceDiscovered and DeviceDisappeared events, and hands connect and disconnect calls to Device.
 * Starting a scan stops the previous one, stores the filter, clears the known devices and starts a
 * new scan with a fresh callback object. That callback forwards results to OnScanResult only while
 * it is still the current one. Devices that pass the filter are kept by address, so a lost match
 * raises DeviceDisappeared only for a device that was reported as discovered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;
using Java.Util;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// Scans with Android's LE scanner, asked to report a device when it is first seen and when it is lost: each
    /// device is discovered once for as long as it stays in range, whatever allowDuplicatesKey says.
    /// </summary>
    public class Adapter : IAdapter
    {
        private readonly BluetoothAdapter _bluetoothAdapter;
        /// <summary>
        /// Keyed by Bluetooth address; holds only the devices that passed the filter during the
        /// current scan.
        /// </summary>
        private readonly Dictionary<string, Device> _discoveredDevices = new Dictionary<string, Device>();
        private ScanCallback _scanCallback;
        /// <summary>
        /// Called for each first-match result and replaced by each scan start.
        /// </summary>
        private Func<IDevice, bool> _deviceFilter;

        public Adapter(BluetoothAdapter bluetoothAdapter)
        {
            _bluetoothAdapter = bluetoothAdapter;
        }

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;

        public event EventHandler<DeviceEventArgs> DeviceDisappeared;

        /// <summary>
        /// A scan already running is stopped first.
        /// </summary>
        public void StartScanningForDevices(Guid[] serviceUuids, Func<IDevice, bool> deviceFilter, bool allowDuplicatesKey)
        {
            StopScan();
            _deviceFilter = deviceFilter;
            // After clearing, a lost match for a device from an earlier scan raises no
            // DeviceDisappeared.
            _discoveredDevices.Clear();

            // Each Guid becomes one service UUID filter through its string form; an empty array
            // gives no filters, so Android reports any advertising device.
            var filters = serviceUuids.Select(uuid => new ScanFilter.Builder().SetServiceUuid(new ParcelUuid(UUID.FromString(uuid.ToString()))).Build()).ToList();
            var settings = new ScanSettings.Builder().SetCallbackType(ScanCallbackType.FirstMatch | ScanCallbackType.MatchLost).Build();
            _scanCallback = new DeviceScanCallback(this);
            _bluetoothAdapter.BluetoothLeScanner.StartScan(filters, settings, _scanCallback);
            Trace.Message("Scanning for devices with services {0}", string.Join(", ", serviceUuids));
        }

        public void StartScanningForDevices(Func<IDevice, bool> deviceFilter, bool allowDuplicatesKey)
        {
            // An empty UUID array means the scan has no service filter.
            StartScanningForDevices(new Guid[0], deviceFilter, allowDuplicatesKey);
        }

        /// <summary>
        /// Android has ended the scan itself when Bluetooth is off; it has no scanner then.
        /// </summary>
        public void StopScan()
        {
            if (_scanCallback != null)
            {
                _bluetoothAdapter.BluetoothLeScanner?.StopScan(_scanCallback);
                // Nulling the field makes the old callback drop late results and makes a second
                // StopScan do nothing.
                _scanCallback = null;
                Trace.Message("Stopped scanning");
            }
        }

        public Task ConnectToDeviceAsync(IDevice device)
        {
            // The cast throws InvalidCastException for an IDevice that is not this assembly's
            // Device.
            return ((Device)device).ConnectAsync();
        }

        public void DisconnectDevice(IDevice device)
        {
            ((Device)device).Disconnect();
        }

        private void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            var address = result.Device.Address;
            Device device;

            if (callbackType == ScanCallbackType.MatchLost)
            {
                // A filtered-out device was never stored, so its loss raises nothing.
                if (_discoveredDevices.Remove(address, out device))
                {
                    DeviceDisappeared?.Invoke(this, new DeviceEventArgs(device));
                }
                return;
            }

            device = new Device(result.Device, result.Rssi, result.ScanRecord.GetBytes());
            if (_deviceFilter(device))
            {
                // The indexer overwrites, so a repeat first match for the same address replaces
                // the stored Device and raises DeviceDiscovered again.
                _discoveredDevices[address] = device;
                DeviceDiscovered?.Invoke(this, new DeviceEventArgs(device));
            }
        }

        /// <summary>
        /// Results of a scan that has been stopped are dropped.
        /// </summary>
        private class DeviceScanCallback : ScanCallback
        {
            private readonly Adapter _adapter;

            public DeviceScanCallback(Adapter adapter)
            {
                _adapter = adapter;
            }

            public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
            {
                // Reference comparison ties this callback to the scan that created it.
                if (_adapter._scanCallback == this)
                {
                    _adapter.OnScanResult(callbackType, result);
                }
            }
        }
    }
}
