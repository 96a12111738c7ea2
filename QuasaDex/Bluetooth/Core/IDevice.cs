using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuasaDex.Bluetooth.Core
{
    /// <summary>
    /// A Bluetooth LE peripheral found by a scan.
    /// </summary>
    public interface IDevice
    {
        Guid Id { get; }

        string Name { get; }

        /// <summary>
        /// Signal strength of the last advertisement in dBm, if known.
        /// </summary>
        int? Rssi { get; }

        IList<AdvertisementRecord> AdvertisementRecords { get; }

        /// <summary>
        /// Raised when the device has connected or disconnected.
        /// </summary>
        event EventHandler<DeviceEventArgs> ConnectionUpdated;

        DeviceState GetState();

        /// <summary>
        /// Discovers the GATT services of the connected device.
        /// </summary>
        Task<IList<IService>> GetServicesNativeAsync();
    }

    public enum DeviceState
    {
        Disconnected,
        Connected
    }

    /// <summary>
    /// A record of a device's advertisement data.
    /// </summary>
    public class AdvertisementRecord
    {
        public AdvertisementRecord(AdvertisementRecordType type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public AdvertisementRecordType Type { get; }

        /// <summary>
        /// The record's data, without its length and type bytes.
        /// </summary>
        public byte[] Data { get; }
    }

    /// <summary>
    /// The type of an advertisement record, valued as its type byte.
    /// </summary>
    public enum AdvertisementRecordType
    {
        ManufacturerSpecificData = 0xFF
    }

    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(IDevice device)
        {
            Device = device;
            State = device.GetState();
        }

        public IDevice Device { get; }

        /// <summary>
        /// The device's state when the event was raised.
        /// </summary>
        public DeviceState State { get; }
    }
}
