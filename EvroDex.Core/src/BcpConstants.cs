/*
 * Shared constants for the BCP Bluetooth link: service and stream characteristic identifiers,
 * response timeouts and send delays in milliseconds, a time-unit conversion factor and the company
 * identifier bytes.
 */
using System;
using System.Collections.Generic;

namespace EvroDex.Core
{
    public static class BcpConstants
    {
        public const string AppName = "RenteLin";

        public const string BcpServiceUuid = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E";
        /// <summary>
        /// ParseExact with "D" accepts only the hyphenated 32-digit form. A malformed string throws
        /// during type initialization, which makes every member of this class unusable.
        /// </summary>
        public static readonly Guid BcpServiceGuid = Guid.ParseExact(BcpServiceUuid, "D");

        public const string BcpCharacteristicInputStreamUuid = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E";
        public static readonly Guid BcpCharacteristicInputStreamGuid =
            Guid.ParseExact(BcpCharacteristicInputStreamUuid, "D");

        public const string BcpCharacteristicOutputStreamUuid = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";
        public static readonly Guid BcpCharacteristicOutputStreamGuid =
            Guid.ParseExact(BcpCharacteristicOutputStreamUuid, "D");

        public const int BcpResponseDataTimeoutInMilliSecondsTbm_ra = 40; // ms

        // Tsrd_mt in ms
        public const int BcpResponsePacketTimeoutInMilliSecondsTsrd_mt = 500;

        // Tsm_mt in ms
        public const int BcpResponseMessageTimeoutInMilliSecondsTsm_mt = 1000;

        public const int BcpAcyclicMinDelayInMilliSecondsTbm_ar = 10;

        /// <summary>
        /// Minimum and maximum are both 1000, so the cyclic delay has no range to vary over.
        /// </summary>
        public const int BcpCyclicMinDelayInMilliSecondsTbm_rr = 1000;
        public const int BcpCyclicMaxDelayInMilliSecondsTbM_rr = 1000;

        public const int BcpCyclicUploadFromDeviceIntervalInMilliseconds = 5000;

        private static readonly decimal TwoToThePowerOf32 = 4294967296.0m;
        private static readonly decimal OneTickInSeconds = 0.0000001m;
        /// <summary>
        /// Roughly TwoToThePowerOf32 × OneTickInSeconds: 4294967296 × 0.0000001 ≈ 429.4967296.
        /// Multiplying a count of 0.1 µs ticks by it gives units of 1/2^32 second.
        /// </summary>
        public static readonly decimal OneTickInBcpFractions = 429.49672960000000001152921505m;



        // BT-SIG company identifier, little-endian: 3 * 256 + 206 = 974
        private static readonly IList<byte> _fennobexBluetoothCompanyIdentifier = new List<byte>{ 206, 3 };
        /// <summary>
        /// Each read wraps the private list in a new ReadOnlyCollection, which is a read-only view
        /// rather than a copy, so callers cannot change the bytes.
        /// </summary>
        public static IReadOnlyList<byte> FennobexBluetoothCompanyIdentifier => new System.Collections.ObjectModel.ReadOnlyCollection<byte>(_fennobexBluetoothCompanyIdentifier);
    }
}
