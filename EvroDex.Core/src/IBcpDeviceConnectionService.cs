/*
 * Contract for scanning for BCP devices, reporting devices that appear or vanish, finding a
 * discovered device by Guid, and connecting to or disconnecting from it.
 */
using System;
using System.Threading.Tasks;

namespace EvroDex.Core
{
	public interface IBcpDeviceConnectionService
	{
		bool IsScanningForBcpDevices { get; }
		event EventHandler<BcpDeviceDetectedEventArgs> BcpDeviceDetected;
		event EventHandler<BcpDeviceDetectedEventArgs> BcpDeviceDisappeared;

		void StartScanningForBcpDevices();
		void StopScanningForBcpDevices();

		BcpDevice GetDiscoveredDevice(Guid id);
		Task ConnectToDevice(BcpDevice device);
		void DisconnectFromDevice(BcpDevice device);
	}
}
