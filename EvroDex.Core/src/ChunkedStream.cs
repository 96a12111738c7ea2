/*
 * A write-only Stream wrapper that splits each Write into writes of at most _chunkSize bytes on
 * the inner stream. Reading, seeking and length are not supported and throw, and Flush goes to the
 * inner stream.
 */
using System;
using System.IO;

namespace EvroDex.Core
{
    public class ChunkedStream : Stream
    {
        private readonly int _chunkSize;
        private readonly Stream _stream;

        public ChunkedStream(int chunkSize, Stream stream)
        {
            _chunkSize = chunkSize;
            _stream = stream;
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { throw new NotSupportedException("Seeking is not supported"); }
        }

        public override long Position
        {
            get { throw new NotSupportedException("Seeking is not supported"); }
            set { throw new NotSupportedException("Seeking is not supported"); }
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("Reading is not supported");
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException("Seeking is not supported");
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("Seeking is not supported");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var o = offset;
            // The end is capped at the buffer length, so a count that runs past the array is cut
            // short and does not throw. Example: chunk size 20, offset 0, count 50 gives inner
            // writes of 20, 20 and 10 bytes.
            var outerEnd = Math.Min(buffer.Length, offset + count);
            while (o < outerEnd)
            {
                var chunkSize = Math.Min(_chunkSize, outerEnd - o);
                _stream.Write(buffer, o, chunkSize);
                o += _chunkSize;
            }
        }
    }
}
