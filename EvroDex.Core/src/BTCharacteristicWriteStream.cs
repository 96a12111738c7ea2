/*
 * Exposes a writable Bluetooth characteristic as a write-only Stream. Each Write call sends one
 * packet of at most MtuSize bytes and waits for the characteristic write to finish before it
 * returns. Callers must split larger data themselves, and BcpDevice does this by wrapping the
 * stream in a ChunkedStream sized to MtuSize.
 */
using System;
using System.IO;
using MvvmCross.Platform;
using System.Threading.Tasks;
using QuasaDex.Bluetooth.Core;

namespace EvroDex.Core
{
    public class BTCharacteristicWriteStream : Stream
    {
		private readonly ICharacteristic _characteristic;

        /// <summary>
        /// mtuSize defaults to 18 bytes and is the upper limit that Write enforces for each call.
        /// </summary>
        public BTCharacteristicWriteStream(ICharacteristic characteristic, int mtuSize = 18)
        {
			_characteristic = characteristic;
	        MtuSize = mtuSize;
        }

        public int MtuSize { get; private set; }
        /// <summary>
        /// Reading CanRead or CanSeek throws NotSupportedException rather than returning false.
        /// </summary>
        public override bool CanRead { get { throw new NotSupportedException("This stream doesn't support reading."); } }
        public override bool CanSeek { get { throw new NotSupportedException("This stream doesn't support seeking."); } }
        public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support length."); } }
        public override long Position { get { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support position."); } set { throw new NotSupportedException("This stream doesn't support seeking, hence doesn't support setting the position."); } }
        public override void Flush() { /* Since the packets are immediately transmitted, we don't have to do anything here */ }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException("This stream doesn't support reading."); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException("This stream doesn't support seeking."); }
        public override void SetLength(long value) { throw new NotSupportedException("This stream doesn't support seeking."); }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // For example, with an MtuSize of 18, a 20-byte write throws
            // ArgumentOutOfRangeException, while an 18-byte write is sent as a single packet.
            if (count > MtuSize)
            {
                var exceptionMessage = String.Format("Packetsize {0} exceeds characteristic's MTU-size of {1}", count, MtuSize);
                throw new ArgumentOutOfRangeException(nameof(count), count, exceptionMessage);
            }

            // The slice is copied into a new array so that the sent packet holds exactly count
            // bytes starting at offset, however long the caller's buffer is.
            var packet = new byte[count];
            Buffer.BlockCopy(buffer, offset, packet, 0, count);

			// The write blocks until the characteristic write completes, keeping packets in order.
			// Failures surface as AggregateException, or as IOException when the write reports false.
			var written = Task.Run<bool>(async () =>
			{
				return await _characteristic.WriteAsync(packet).ConfigureAwait(false);
			}).Result;
			if (!written)
				throw new IOException("The characteristic write did not succeed.");
        }
    }
}
