using System;
using System.Threading;
using System.Collections.Generic;
using MvvmCross.Platform;

namespace EvroDex.Core
{
    /// <summary>
    /// A class, which allows storing byte-arrays in a first-in-first-out (FIFO) queue.
    /// </summary>
    public class ByteArrayQueue
    {
        private const string MvxTraceTag = "ByteArrayQueue";

        /// <summary>
        /// Not readonly, because Clear swaps in a new list instead of emptying this one.
        /// </summary>
        private List<byte[]> _queue = new List<byte[]>();
        private readonly ReaderWriterLockSlim _queueModificationLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Starts unset and is set while the queue holds data; blocking reads wait on it.
        /// </summary>
        private readonly ManualResetEvent _signal = new ManualResetEvent(false); 

        /// <summary>
        /// Is this queue empty?
        /// </summary>
        public bool IsEmpty
        {
            // Read without the lock, so the answer can be out of date as soon as another thread
            // adds or reads.
            get { return _queue.Count == 0; }
        }

        /// <summary>
        /// The length of the next byte-array in the queue.
        /// </summary>
        public int NextByteArrayLength
        {
            // Zero means the queue is empty, since empty chunks are not normally added.
            get { return IsEmpty ? 0 : _queue[0].Length; }
        }

        /// <summary>
        /// ByteArrayQueue Constructor
        /// </summary>
        public ByteArrayQueue()
        {
        }

        /// <summary>
        /// Read the given <paramref name="count"/> bytes from the queue and copy them into the given <paramref name="buffer"/> at <paramref name="offset"/>.
        /// </summary>
        /// <param name="buffer">The artifcat, which will be filled with the read bytes from the queue.</param>
        /// <param name="offset">The write-position of the first byte from the queue in the <paramref name="buffer"/>.</param>
        /// <param name="count">The number of bytes to read from the queue.</param>
        /// <param name="blockWhenEmpty">Whether to block this thread until the queue is no longer empty. By default, read operations return immediately when the queue is empty.</param>
        /// <param name="blockTimeoutInMilliSeconds">An optional timeout after which the blocking operation should be cancelled.</param>
        /// <returns>The number of bytes which have been read.</returns>
        /// <exception cref="OperationCanceledException">
        /// Thrown when no bytes can be read into the given arguments. If this is not catched, the <see cref="Thread" /> will crash.
        /// You need to catch this exception within your calling method, before this can happen.
        /// </exception>
        public int ReadBytesFromQueue(byte[] buffer, int offset, int count, 
            bool blockWhenEmpty = false, int? blockTimeoutInMilliSeconds = null)
        {
            Mvx.TaggedTrace(MvxTraceTag, "Request to read {0} bytes to buffer[{1}] at {2}",
                count, buffer.Length, offset);

            // The empty check and the wait happen before the lock is taken, so a reader woken by
            // the signal can still find the data taken by another reader and return 0.
            if (IsEmpty)
            {
                if (blockWhenEmpty)
                {
                    if (blockTimeoutInMilliSeconds.HasValue)
                    {
                        Mvx.TaggedTrace(MvxTraceTag, "Queue is empty, waiting for data for {0}ms.", blockTimeoutInMilliSeconds);
                        // On timeout, the method throws rather than returning 0, so callers can
                        // tell "no data in time" from a non-blocking empty read.
                        if (!_signal.WaitOne(blockTimeoutInMilliSeconds.Value))
                        {
                            var message = string.Format("Waiting for data timed out after {0}ms.", blockTimeoutInMilliSeconds);
                            Mvx.TaggedError(MvxTraceTag, message);
                            throw new OperationCanceledException(message);
                        }
                    }
                    else
                    {
                        Mvx.TaggedTrace(MvxTraceTag, "Queue is empty, waiting for data.");
                        _signal.WaitOne();    
                    }
                    
                    Mvx.TaggedTrace(MvxTraceTag, "Received signal, continuing read.");
                }
                else
                {
                    // A non-blocking read of an empty queue returns 0 without touching the buffer.
                    return 0;
                }
            }

            _queueModificationLock.EnterWriteLock();

            // relativeCount is the number of bytes still wanted; the amount read is count minus
            // whatever is left of it.
            var relativeCount = count;
            var destinationOffset = offset;
            var destinationChunksToRemove = 0;

            // Iterate through the queue-array and transfer up to "count" bytes to the destination.
            // Then, update the queue-array by removing all byte[] which have been read and 
            // by removing the first x bytes from the next chunk in the queue.
            for (int i = 0; i < _queue.Count && relativeCount > 0; i++)
            {
                var chunk = _queue[i];
                // A chunk that fits fully is copied whole and marked for removal; only the first
                // chunk that does not fit gets split.
                if (chunk.Length <= relativeCount)
                {
                    Buffer.BlockCopy(chunk, 0, buffer, destinationOffset, chunk.Length);
                    destinationOffset += chunk.Length;
                    relativeCount -= chunk.Length;
                    destinationChunksToRemove++;
                }
                else
                {
                    // Split example: chunk of 10 bytes with 4 still wanted copies 4 bytes and
                    // keeps the last 6 as a new chunk at the same position.
                    Buffer.BlockCopy(chunk, 0, buffer, destinationOffset, relativeCount);
                    var newChunk = new byte[chunk.Length - relativeCount];
                    Buffer.BlockCopy(chunk, relativeCount, newChunk, 0, newChunk.Length);
                    _queue[i] = newChunk;
                    relativeCount = 0;
                }
            }

            // Fully read chunks are always at the front, so removing a range from index 0 drops
            // exactly those.
            _queue.RemoveRange(0, destinationChunksToRemove);
            if (IsEmpty)
            {
                Mvx.TaggedTrace(MvxTraceTag, "Queue has been emptied while reading, will reset signal.");
                // The signal is reset only when the queue has been drained, so blocked readers
                // keep waiting until new bytes arrive.
                _signal.Reset();   
            }

            _queueModificationLock.ExitWriteLock();

            Mvx.TaggedTrace(MvxTraceTag, "{0} of {1} bytes have been read from the queue.", 
                count - relativeCount, count);

            return count - relativeCount;
        }

        /// <summary>
        /// Add the given <paramref name="bytes"/> to the end of the queue. New elements will be processed after all previous elements have been processed.
        /// </summary>
        /// <param name="bytes">The artifact, which will be added to the end of the queue.</param>
        public void AddBytesToQueue(byte[] bytes)
        {
            _queueModificationLock.EnterWriteLock();

            _queue.Add(bytes);

            Mvx.TaggedTrace(MvxTraceTag, "{0} bytes have been added to the queue. Queue-length is now {1}, will signal.",
                bytes.Length, _queue.Count);
            // The signal is set while the write lock is still held, so a waiting reader wakes up
            // only after the chunk is in the list.
            _signal.Set();
            _queueModificationLock.ExitWriteLock();
        }

        /// <summary>
        /// Push back the given <paramref name="bytes"/> to the beginning of the queue. The artifact will be processed <b>before</b> all previous elements in the queue.
        /// </summary>
        /// <param name="bytes">The artifact, which will be added to the beginning of the queue.</param>
        public void PushBackBytesToQueue(byte[] bytes)
        {
            _queueModificationLock.EnterWriteLock();

            // Enqueue the new element at index 0, so it will be processes first.
            _queue.Insert(0, bytes);   

            Mvx.TaggedTrace(MvxTraceTag, "{0} bytes have been pushed back to the queue. Queue-length is now {1}, will signal.",
                bytes.Length, _queue.Count);
            _signal.Set();
            _queueModificationLock.ExitWriteLock();
        }

        /// <summary>
        /// Clear the queue.
        /// </summary>
        public void Clear()
        {
            _queueModificationLock.EnterWriteLock();

            // A new list replaces the old one, so all chunks are dropped at once.
            _queue = new List<byte[]>();

            Mvx.TaggedTrace(MvxTraceTag, "Queue has been cleared, will reset signal.");
            // Reset so blocking readers wait again instead of waking on a cleared queue.
            _signal.Reset();
            _queueModificationLock.ExitWriteLock();
        }
    }
}
