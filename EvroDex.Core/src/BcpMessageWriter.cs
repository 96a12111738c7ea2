/*
 * Serialises a message and writes it to the stream in one Write call after tracing its bytes as
 * hex.
 */
using System;
using System.IO;
using System.Linq;
using MvvmCross.Platform;

namespace EvroDex.Core
{
    public class BcpMessageWriter
    {
        private const string LogTag = "BcpMessageWriter";
        private readonly Stream _stream;

        public BcpMessageWriter(Stream stream)
        {
            _stream = stream;
        }

        public void WriteBcpMessage(BcpMessage bcpMessage)
        {
            if (bcpMessage == null)
            {
                throw new ArgumentNullException("bcpMessage");
            }
            // A null message throws before anything is logged or written.
            var bytes = bcpMessage.ToBytes(false);

            Mvx.TaggedTrace(LogTag, "Sending message: {0}", bytes.ToSingleByteHexStringList().Aggregate(
                (x, y) => x + " " + y));

            _stream.Write(bytes, 0, bytes.Length);
        }
    }
}
