/*
 * Pulls whole framed messages out of a byte stream. A frame is a start-of-frame byte, a length
 * byte, then that many further bytes, and the last of those must be a valid end-of-frame value
 * with a matching CRC. _queue holds bytes that were read but not used. Every read step looks in
 * _queue before it reads the stream. When a candidate frame is rejected or a read is cancelled,
 * its bytes go into _queue so a later search can look at them again. ReadBcpMessage keeps calling
 * ReadMessageBytes until it gets a frame that passes the checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace EvroDex.Core
{
    public class BcpMessageReader
    {
        private const string LogTag = "BcpMessageReader";
        private readonly Stream _stream;
        /// <summary>
        /// The only state shared between calls. A rejected frame or a cancelled read leaves its
        /// bytes here for the next ReadBcpMessage call.
        /// </summary>
        private readonly ByteArrayQueue _queue = new ByteArrayQueue();

        public BcpMessageReader(Stream stream)
        {
            _stream = stream;
        }

        public async Task<BcpMessage> ReadBcpMessage(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            byte[] rawMessageBytes = null;
            // A null result means a candidate frame was dropped and bytes went into _queue, so the
            // loop searches again. Exceptions and cancellation end the loop.
            do
            {
                rawMessageBytes = await ReadMessageBytes(cancellationToken);
            } while (rawMessageBytes == null);

            Mvx.TaggedTrace(LogTag, "Message read: {0}", rawMessageBytes.ToSingleByteHexStringList().Aggregate(
                (x, y) => x + " " + y));

            return BcpMessage.CreateMessageWithBytes(rawMessageBytes);
        }

        private async Task<byte[]> ReadMessageBytes(CancellationToken cancellationToken)
        {
            // Holds the start-of-frame byte at index 0 and the length byte at index 1.
            var firstTwoBytes = new byte[2];
            await SearchForStartOfFrameValue(firstTwoBytes, 0, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                _queue.PushBackBytesToQueue(new[] {firstTwoBytes[0]});
                cancellationToken.ThrowIfCancellationRequested();
            }
            var bRead = await ReadNextByte(firstTwoBytes, 1, cancellationToken);
            if (!bRead)
            {
                // try again on next loop
                _queue.PushBackBytesToQueue(new[] {firstTwoBytes[0]});
                throw new BcpMessageDataReadingException("Failed to read byte for message-length");
            }
            if (cancellationToken.IsCancellationRequested)
            {
                _queue.PushBackBytesToQueue(firstTwoBytes);
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The length counts the bytes after the two header bytes. Example: a length of 5 gives
            // a 7-byte frame, and its end-of-frame byte is at index 6.
            var messageLength = (int) firstTwoBytes[1];
            if (!BcpMessage.IsValidFrameSize(messageLength))
            {
                // Only the length byte goes into _queue and the start byte is dropped, so the next
                // search starts at the byte that was taken as the length.
                _queue.PushBackBytesToQueue(new[] {firstTwoBytes[1]});
                return null;
            }

            var frameBuffer = new byte[messageLength + 2];
            Buffer.BlockCopy(firstTwoBytes, 0, frameBuffer, 0, firstTwoBytes.Length);
            await ReadRemainingBytes(frameBuffer, 2, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                _queue.PushBackBytesToQueue(frameBuffer);
                cancellationToken.ThrowIfCancellationRequested();
            }

            // check trailing end of message 
            if (!BcpMessage.IsValidEndOfFrameValue(frameBuffer[frameBuffer.Length - 1]) ||
                !BcpMessage.CheckCrcOfMessageBytes(frameBuffer))
            {
                var remainingBytes = new byte[frameBuffer.Length - 1];
                Buffer.BlockCopy(frameBuffer, 1, remainingBytes, 0, remainingBytes.Length);
                _queue.PushBackBytesToQueue(remainingBytes);
                return null;
            }

            return frameBuffer;
        }

        private async Task SearchForStartOfFrameValue(byte[] buffer, int offset, CancellationToken cancellationToken)
        {
            if (!_queue.IsEmpty && SearchForStartOfFrameValueReadingFromQueue(buffer, offset))
            {
                return;
            }

            await SearchForStartOfFrameValueReadingFromStream(buffer, offset, cancellationToken);
        }

        /// <summary>
        /// Drops queued bytes one at a time until one is a start-of-frame value. If none is, it
        /// returns false and the caller goes on to the stream.
        /// </summary>
        private bool SearchForStartOfFrameValueReadingFromQueue(byte[] buffer, int offset)
        {
            while (!_queue.IsEmpty)
            {
                _queue.ReadBytesFromQueue(buffer, 0, 1);

                if (BcpMessage.IsValidStartOfFrameValue(buffer[offset]))
                {
                    return true;
                }
            }
            return false;
        }

        private async Task SearchForStartOfFrameValueReadingFromStream(byte[] buffer, int offset, CancellationToken cancellationToken)
        {
            do
            {
                // Reads one byte at a time so that no bytes after the start-of-frame value are
                // taken from the stream. A result of 0 means the stream has ended.
                var bytesRead = await _stream.ReadAsync(buffer, offset, 1, cancellationToken);
                if (bytesRead == 0)
                {
                    throw new BcpMessageDataReadingException("Failed to read byte for start-of-frame");
                }
            } while (!BcpMessage.IsValidStartOfFrameValue(buffer[offset]));
        }

        private async Task<bool> ReadNextByte(byte[] buffer, int offset, 
            CancellationToken cancellationToken)
        {
            // A queued byte is used before the stream so that bytes from a rejected frame keep
            // their order.
            if (!_queue.IsEmpty)
            {
                // Use the first byte in the queue when queue is not empty
                _queue.ReadBytesFromQueue(buffer, offset, 1);
                return true;
            }
            int bRead = await _stream.ReadAsync(buffer, offset, 1, cancellationToken);
            return bRead == 1;
        }

        private async Task ReadRemainingBytes(byte[] frameBuffer, int offset, 
            CancellationToken cancellationToken)
        {
            var numberOfBytesRead = offset;
            // Fills as much of the frame as it can from _queue first, then reads the rest from the
            // stream.
            numberOfBytesRead += _queue.ReadBytesFromQueue(frameBuffer, numberOfBytesRead,
                frameBuffer.Length - numberOfBytesRead);
            try
            {
                while (numberOfBytesRead < frameBuffer.Length)
                {
                    var startReadAdressOfStreamRead = numberOfBytesRead;
                    // ReadAsync may return fewer bytes than asked for, so the loop goes on until
                    // the buffer is full.
                    var bytesRead = await _stream.ReadAsync(frameBuffer, numberOfBytesRead,
                        frameBuffer.Length - numberOfBytesRead, cancellationToken);
                    if (bytesRead == 0)
                    {
                        throw new BcpMessageDataReadingException("Failed to read remaining message bytes");
                    }
                    numberOfBytesRead = startReadAdressOfStreamRead + bytesRead;
                }
            }
            catch (Exception)
            {
                // undo read operations from queue in case of exception 
                var readFromQueueBuffer = new byte[numberOfBytesRead];
                Buffer.BlockCopy(frameBuffer, 0, readFromQueueBuffer, 0, numberOfBytesRead);
                _queue.PushBackBytesToQueue(readFromQueueBuffer);
                throw;
            }
        }
    }
}
