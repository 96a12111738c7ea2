/*
 * Holds the display data for one device row, and treats a device as configured whenever it has no
 * signal-strength image name.
 */
using System;

namespace EvroDex.Core
{
    public class ConfiguredOrPairedDeviceViewItem : ViewItem
    {
        public string Id { get; set; }

        public string ImagePath { get; set; }

        public string SignalStrengthImageName { get; set; }

        public bool IsConfigured
        {
            get
            {
                // Null and empty both count as configured, so any non-empty image name marks the
                // item as not configured.
                return String.IsNullOrEmpty(SignalStrengthImageName);
            }
        }

        public string Name { get; set; }

        public string DescriptionLine1 { get; set; }

        public string DescriptionLine2 { get; set; }

        public string ProductName { get; set; }

        public Guid BluetoothDeviceGuid { get; set; }

        public Boolean IsLastDivider { get; set; }
    }
}
