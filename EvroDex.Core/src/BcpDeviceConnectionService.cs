/*
 * Wraps the Bluetooth adapter so callers scan for, connect to and disconnect from BcpDevice
 * objects instead of raw peripherals. StartScanningForBcpDevices checks the Bluetooth state,
 * clears the discovered list, subscribes to the adapter events and starts a filtered scan;
 * StopScanningForBcpDevices unsubscribes and stops it. While subscribed, a discovered peripheral
 * is wrapped, appended to _discoveredDevices and announced through BcpDeviceDetected, and a
 * vanished one is removed and announced through BcpDeviceDisappeared. The list survives a stop, so
 * GetDiscoveredDevice still finds devices from the last scan until the next start.
 */
using MvvmCross.Platform;
using QuasaDex.Bluetooth.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// Hides BLE from the world
    /// </summary>
    public class BcpDeviceConnectionService : IBcpDeviceConnectionService
    {

        private const string MvxTagTrace = "BCPBLE";

        private readonly IBluetoothImplementation _bluetooth;
        private readonly INMDeviceInfoService _deviceInfoService;

        private bool _isScanning;

        private readonly IList<BcpDevice> _discoveredDevices = new List<BcpDevice>();
        private static readonly Guid[] BcpServices = {BcpConstants.BcpServiceGuid};

        public BcpDeviceConnectionService(IBluetoothImplementation bluetooth, INMDeviceInfoService deviceInfoService)
        {
            _bluetooth = bluetooth;
            _deviceInfoService = deviceInfoService;
        }

        public bool IsScanningForBcpDevices => _isScanning;

        #region IBcpDeviceConnectionService Members

        public event EventHandler<BcpDeviceDetectedEventArgs> BcpDeviceDetected;

        public event EventHandler<BcpDeviceDetectedEventArgs> BcpDeviceDisappeared;

        public void StartScanningForBcpDevices()
        {
            // Runs before the scanning check, so even a repeated start throws
            // BcpInvalidBluetoothStateException once Bluetooth is unavailable or switched off.
            EnsureBluetoothIsUsable();

            // Returning here keeps the handlers from being attached twice, which would raise each
            // event twice.
            if (_isScanning)
            {
                return;
            }

            // Devices from an earlier scan are dropped before new results can arrive.
            _discoveredDevices.Clear();

            _bluetooth.Adapter.DeviceDiscovered += Adapter_DeviceDiscovered;
            _bluetooth.Adapter.DeviceDisappeared += Adapter_DeviceDisappeared;

            // Android passes the service GUID as a scan filter in addition to the IsBcpDevice
            // predicate; other platforms rely on the predicate alone.
            if (_deviceInfoService.Platform == NMPlatform.Android)
            {
                _bluetooth.Adapter.StartScanningForDevices(BcpServices, BcpDevice.IsBcpDevice, false);
            }
            else
            {
                _bluetooth.Adapter.StartScanningForDevices(BcpDevice.IsBcpDevice, false);
            }
           
            _isScanning = true;
        }

        public void StopScanningForBcpDevices()
        {
            // Calling stop while no scan runs does nothing, and the discovered list is kept either
            // way.
            if (_isScanning)
            {
                _bluetooth.Adapter.DeviceDiscovered -= Adapter_DeviceDiscovered;
                _bluetooth.Adapter.DeviceDisappeared -= Adapter_DeviceDisappeared;

                _bluetooth.Adapter.StopScan();

                _isScanning = false;
            }
        }

        public BcpDevice GetDiscoveredDevice(Guid id)
        {
            // Returns null when no device with that id has been seen since the last start.
            return _discoveredDevices.FirstOrDefault(x => x.BluetoothDevice.Id.Equals(id));
        }

        public async Task ConnectToDevice(BcpDevice device)
        {
            Mvx.TaggedTrace(MvxTagTrace, "Starting connection to {0}", device.LogIdentifier);
            // The device is prepared before the adapter connects. The method completes only after
            // WaitForConnection does, and exceptions from either await reach the caller.
            device.InitializeConnectionAttempt();
            await _bluetooth.Adapter.ConnectToDeviceAsync(device.BluetoothDevice);
            await device.WaitForConnection();
        }

        public void DisconnectFromDevice(BcpDevice device)
        {
            Mvx.TaggedTrace(MvxTagTrace, "Disconnect from {0} requested", device.LogIdentifier);
            // Leaves the device in _discoveredDevices.
            _bluetooth.Adapter.DisconnectDevice(device.BluetoothDevice);
        }

        #endregion IBcpDeviceConnectionService Members

        protected virtual void OnBcpDeviceDetected(BcpDeviceDetectedEventArgs args)
        {
            BcpDeviceDetected?.Invoke(this, args);
        }

        protected virtual void OnBcpDeviceDisappeared(BcpDeviceDetectedEventArgs args)
        {
            BcpDeviceDisappeared?.Invoke(this, args);
        }

        /// <summary>
        /// Availability is checked before power state, so a missing adapter is reported as such
        /// rather than as switched off.
        /// </summary>
        private void EnsureBluetoothIsUsable()
        {
            if (!_bluetooth.IsAvailable)
            {
                throw new BcpInvalidBluetoothStateException("Bluetooth is not available");
            }

            if (!_bluetooth.IsOn)
            {
                throw new BcpInvalidBluetoothStateException("Bluetooth is not turned on");
            }
        }

        private void Adapter_DeviceDiscovered(object sender, DeviceEventArgs e)
        {
            Mvx.TaggedTrace(MvxTagTrace, "BLE device has been discovered: {0}", e.Device.Name);

            // The try also covers the Add and the event raise, so an exception thrown by a
            // BcpDeviceDetected subscriber is logged as a creation failure. A peripheral reported
            // twice is added twice.
            try
            {
                var bcpDevice = BcpDevice.CreateBcpDevice(e.Device);
                _discoveredDevices.Add(bcpDevice);

                var bcpDeviceDetectedEventArgs = new BcpDeviceDetectedEventArgs(bcpDevice);
                OnBcpDeviceDetected(bcpDeviceDetectedEventArgs);
            }
            catch (Exception exception)
            {
                Mvx.TaggedError(MvxTagTrace, "Failed to create a BcpDevice using the discovered peripheral: {0}",
                                exception.Message);
            }
        }

        private void Adapter_DeviceDisappeared(object sender, DeviceEventArgs e)
        {
            Mvx.TaggedTrace(MvxTagTrace, "BLE device has disappeared: {0}", e.Device.Name);

            // Only the first entry with a matching id is removed; unknown peripherals are ignored
            // without raising an event.
            var bcpDevice = _discoveredDevices.FirstOrDefault(x => Equals(x.BluetoothDevice.Id, e.Device.Id));

            if (bcpDevice != null)
            {
                _discoveredDevices.Remove(bcpDevice);

                var bcpDeviceDetectedEventArgs = new BcpDeviceDetectedEventArgs(bcpDevice);
                OnBcpDeviceDisappeared(bcpDeviceDetectedEventArgs);
            }
        }
    }
}
