/*
 * Turns notifications from a Bluetooth characteristic into a read-only Stream. The constructor
 * subscribes to the characteristic's value updates and to the device's connection updates. Each
 * notified value is appended to a byte queue, and Read drains that queue, using ReadTimeout when
 * it is positive. A disconnect notification stops updates, removes both handlers, empties the
 * queue and clears IsConnected, after which Read returns 0. EnableNotificationsOnCharacteristic
 * has to be awaited before values start to arrive.
 */
using System;
using MvvmCross.Platform;
using QuasaDex.Bluetooth.Core;
using System.Threading.Tasks;
using System.IO;

namespace EvroDex.Core
{
	public class BTCharacteristicNotifyStream : Stream
	{
		private const string MvxTraceTag = "BTNotifyStream";
		private readonly ICharacteristic _characteristic;
		private bool _disposed;
		/// <summary>
		/// OnCharacteristicValueUpdated fills this queue, and Read and ClearBuffer drain it, so the
		/// notification callback and the reading thread share it.
		/// </summary>
		private readonly ByteArrayQueue _queue = new ByteArrayQueue();

		public BTCharacteristicNotifyStream(ICharacteristic characteristic)
		{
			_characteristic = characteristic;
			_characteristic.Service.Device.ConnectionUpdated += OnDeviceConnectionUpdated;
			// The flag is seeded from the device's current state so that Read works before any
			// connection event arrives. Without this, a stream created for an already connected
			// device would report itself as disconnected until the next update.
			IsConnected = _characteristic.Service.Device.GetState() == DeviceState.Connected;
			_characteristic.ValueUpdated += OnCharacteristicValueUpdated;
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			// Only an explicit Dispose unsubscribes from the events. The finalizer passes false
			// and leaves the characteristic untouched. A second call returns early because
			// _disposed is already set.
			if (disposing)
				UnsubscribeFromEvents();
			_disposed = true;
			base.Dispose(disposing);
		}

		~BTCharacteristicNotifyStream()
		{
			// Public method Dispose() didn't get called
			// Stream isn't used anymore, hence UnsubscribeFromEvent() is not explicitly called,
			// and garbage Characteristic is garbage collected
			Dispose(false);
		}

		public bool IsConnected { get; private set; }

		public async Task EnableNotificationsOnCharacteristic()
		{
			await _characteristic.StartUpdatesAsync();
		}

		public void ClearBuffer()
		{
			_queue.Clear();
		}

		#region Stream Impelmentation
		public override int ReadTimeout { get; set; }
		public override bool CanRead { get { return true; } }

		public override int Read(byte[] buffer, int offset, int count)
		{
			// While the device is not connected, Read returns 0, which callers see as end of
			// stream, instead of waiting on a queue that is no longer fed.
			if (!IsConnected)
			{
				return 0;
			}
			else if (ReadTimeout > 0)
			{
				return _queue.ReadBytesFromQueue(buffer, offset, count, true, ReadTimeout);
			}
			else
			{
				return _queue.ReadBytesFromQueue(buffer, offset, count, true, null);
			}
		}

		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override void Flush() { throw new NotSupportedException("This stream doesn't support writing, hence doesn't support flushing."); }
		public override long Length { get { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support length."); } }
		public override long Position { get { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support position."); } set { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support setting the position."); } }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException("This stream doesn't support seeking."); }
		public override void SetLength(long value) { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support setting the length."); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException("This stream doesn't support writing."); }
		#endregion

		#region Event Callbacks
		private async Task UnsubscribeFromEvents()
		{
			if (_characteristic != null)
			{
				try
				{
					await _characteristic.StopUpdatesAsync().ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					Mvx.TaggedWarning(MvxTraceTag, "Failed to stop updates {0}", ex.Message);
				}

				_characteristic.ValueUpdated -= OnCharacteristicValueUpdated;

				if (_characteristic.Service != null && _characteristic.Service.Device != null)
				{
					_characteristic.Service.Device.ConnectionUpdated -= OnDeviceConnectionUpdated;
				}
			}
		}

		private void OnCharacteristicValueUpdated(object sender, CharacteristicUpdatedEventArgs e)
		{
			Mvx.TaggedTrace(MvxTraceTag, "Received {0} bytes: {1}", e.Characteristic.Value.Length, BitConverter.ToString(e.Characteristic.Value));
			_queue.AddBytesToQueue(e.Characteristic.Value);
		}

		private async void OnDeviceConnectionUpdated(object sender, DeviceEventArgs e)
		{
			var deviceState = e.Device.GetState();
			if (deviceState == DeviceState.Disconnected)
			{
				Mvx.TaggedTrace(MvxTraceTag, "Device disconnected");
				await UnsubscribeFromEvents().ConfigureAwait(false);
				_queue.Clear();
			}
			// The flag is cleared for every state other than Connected, not only for Disconnected.
			// On a disconnect, the queue is emptied only after the handlers have been removed.
			IsConnected = deviceState == DeviceState.Connected;
		}
		#endregion
	}
}
