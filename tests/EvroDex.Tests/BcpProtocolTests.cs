/*
 * Checks the BCP wire format and value encodings end to end. A GetIndex request is written by
 * BcpMessageWriter and compared byte for byte. A response frame is read back by BcpMessageReader,
 * turned into a typed response by BcpResponseFactory, and its data decoded by
 * BcpValueMappingService. Frames with a broken CRC or size byte must be refused, and four data
 * bytes in a GetIndex response mark a device error. A table of datatype cases encodes each value
 * and decodes the bytes back, so both directions are checked. The mapping relies on services of
 * the started app, so the app must be up before any test here runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvroDex.Core;
using MvvmCross.Platform;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Shared;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The BCP frames and value encodings as BcpDevice and BcpCommunicationService use them.
    /// </summary>
    public class BcpProtocolTests
    {
        private readonly BcpValueMappingService _mapping = new BcpValueMappingService();

        /// <summary>
        /// A static constructor runs once before the first test of the class, so the app is started
        /// by the time any mapping call needs its registered services.
        /// </summary>
        static BcpProtocolTests()
        {
            // The value mapping resolves the app's encoding and datatype services, registered by its start.
            Assert.NotNull(StartedApp.Phone);
        }

        [Fact]
        public async Task GetIndexRequestIsFramedAndItsResponseDecodesToTheValue()
        {
            var sent = new MemoryStream();
            // The request for index 81 is turned into a frame addressed to the device and written
            // whole, so the stream holds exactly this one frame.
            new BcpMessageWriter(sent).WriteBcpMessage(BcpGetIndexRequest.CreateRequest(81).ConvertToBcpMessageToBcpDevice());
            // SOF, size 6+2, app 01 -> device 02, control 0x29 (GetIndex request), index 81, CRC-16/CCITT 0x16E8, EOF
            Assert.Equal(new byte[] { 0x0F, 0x08, 0x01, 0x02, 0x29, 0x00, 0x51, 0x16, 0xE8, 0xF0 }, sent.ToArray());

            // Response1 0x2A: index 81, 16 bits, value 500; led by a stray byte the reader skips.
            var received = new MemoryStream(new byte[] { 0x55, 0x0F, 0x0C, 0x02, 0x01, 0x2A, 0x00, 0x51, 0x00, 0x10, 0x01, 0xF4, 0x7A, 0xE1, 0xF0 });
            // The 0x55 comes before the 0x0F start byte, and the read succeeding shows it is
            // passed over. Size 0x0C is 12: the six fixed bytes plus six data bytes, which are
            // index 00 51, bit length 00 10 (16) and value 01 F4.
            BcpMessage message = await new BcpMessageReader(received).ReadBcpMessage(CancellationToken.None);
            // The factory picks the response type from control byte 0x2A. IsType fails the test
            // for any other type and returns the cast response.
            var response = Assert.IsType<BcpGetIndexResponse>(BcpResponseFactory.CreateResponseWithMessage(message));

            Assert.True(response.Success);
            Assert.Equal(81, response.Index);
            // Decoding the response data as a 16-bit unsigned variable yields 0x01F4 = 500, typed
            // as ushort.
            Assert.Equal((ushort)500, _mapping.CreateNativeValue(response.Data, Variable(new UIntegerT { bitLength = 16 })));
        }

        [Fact]
        public void FrameWithBadCrcOrWrongSizeIsRefused()
        {
            // Same frame as the valid response except the last CRC byte, 0xE2 instead of 0xE1.
            var badCrc = new byte[] { 0x0F, 0x0C, 0x02, 0x01, 0x2A, 0x00, 0x51, 0x00, 0x10, 0x01, 0xF4, 0x7A, 0xE2, 0xF0 };
            // Same bytes as the valid frame, but size 0x0D claims 13 where the content fills 12,
            // with the CRC left unchanged.
            var wrongSize = new byte[] { 0x0F, 0x0D, 0x02, 0x01, 0x2A, 0x00, 0x51, 0x00, 0x10, 0x01, 0xF4, 0x7A, 0xE1, 0xF0 };

            Assert.False(BcpMessage.CheckCrcOfMessageBytes(badCrc));
            // CreateMessageWithBytes checks the CRC as well, and throws instead of returning a
            // message.
            Assert.Throws<BcpMessageMalformedException>(() => BcpMessage.CreateMessageWithBytes(badCrc));
            // A size byte that disagrees with the frame content is also a malformed frame.
            Assert.Throws<BcpMessageMalformedException>(() => BcpMessage.CreateMessageWithBytes(wrongSize));
        }

        [Fact]
        public void ErrorResponseCarriesTheDeviceErrorCode()
        {
            // GetIndex(0x40) answered with code 0x8011: four data bytes make it an error.
            var message = BcpMessage.CreateMessageWithBytes(new byte[] { 0x0F, 0x0A, 0x02, 0x01, 0x2A, 0x00, 0x40, 0x80, 0x11, 0xCF, 0x3E, 0xF0 });
            // Size 0x0A is the six fixed bytes plus four data bytes: index 00 40 and code 80 11.
            // The same control byte 0x2A still gives a BcpGetIndexResponse.
            var response = Assert.IsType<BcpGetIndexResponse>(BcpResponseFactory.CreateResponseWithMessage(message));

            Assert.False(response.Success);
            Assert.Equal(new BcpError(0x8011), response.Error);
            // The 16-bit code splits into its high byte 0x80 as CodeBase and its low byte 0x11 as
            // AdditionalCode.
            Assert.Equal(0x80, response.Error.CodeBase);
            Assert.Equal(0x11, response.Error.AdditionalCode);
        }

        [Fact]
        public void EachDatatypeRoundTripsThroughTheValueMapping()
        {
            // A leap day in UTC, so the TimeT case checks both the seconds count and that the
            // decoded DateTime compares equal.
            var time = new DateTime(2020, 2, 29, 12, 30, 15, DateTimeKind.Utc);
            // Each case holds the definition, the value in the CLR type the mapping returns, and
            // the expected bytes, most significant first. Examples: -70000 is 0xFFFEEE90 in two's
            // complement and 70000 is 0x00011170. 1.5f is 0x3FC00000. A span of 1.5 s is whole
            // second 1, then 0x80000000, half of 2^32, as the fraction.
            var cases = new List<Tuple<IValueDefinition, object, byte[]>>
            {
                Case(Variable(new IntegerT { bitLength = 8 }), (sbyte)-2, 0xFE),
                Case(Variable(new IntegerT { bitLength = 16 }), (short)-2, 0xFF, 0xFE),
                Case(Variable(new IntegerT { bitLength = 32 }), -70000, 0xFF, 0xFE, 0xEE, 0x90),
                Case(Variable(new IntegerT { bitLength = 64 }), -2L, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFE),
                Case(Variable(new UIntegerT { bitLength = 8 }), (byte)200, 0xC8),
                Case(Variable(new UIntegerT { bitLength = 16 }), (ushort)500, 0x01, 0xF4),
                Case(Variable(new UIntegerT { bitLength = 32 }), 70000u, 0x00, 0x01, 0x11, 0x70),
                Case(Variable(new UIntegerT { bitLength = 64 }), 1ul << 40, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00),
                Case(Variable(new Float32T()), 1.5f, 0x3F, 0xC0, 0x00, 0x00),
                Case(Variable(new StringT { fixedLength = 4 }), "ab", 0x61, 0x62, 0x00, 0x00),
                Case(Variable(new OctetStringT { fixedLength = 2 }), new List<string> { "0A", "FF" }, 0x0A, 0xFF),
                // 2020-02-29T12:30:15Z is 3791968215 s after 1900 (NTP style), no fraction.
                Case(Variable(new TimeT()), time, 0xE2, 0x04, 0xD7, 0xD7, 0x00, 0x00, 0x00, 0x00),
                Case(Variable(new TimeSpanT()), TimeSpan.FromSeconds(1.5), 0x00, 0x00, 0x00, 0x01, 0x80, 0x00, 0x00, 0x00),
                Case(Variable(new BooleanT()), true, 0x01),
                // 3 elements of 5 bits fill 15 of 16 bits: one padding bit first, element 1 leftmost.
                Case(ArrayVariable(new UIntegerT { bitLength = 5 }, 3), new Dictionary<byte, object> { { 1, (byte)1 }, { 2, (byte)2 }, { 3, (byte)3 } }, 0x04, 0x43),
                // A 12-bit record: item 1 (4 bits) at offset 8, item 2 (8 bits) at offset 0, counted from the last bit.
                Case(RecordVariable(12, Item(1, 8, new UIntegerT { bitLength = 4 }), Item(2, 0, new UIntegerT { bitLength = 8 })),
                    new Dictionary<byte, object> { { 1, (byte)9 }, { 2, (byte)0x3C } }, 0x09, 0x3C),
            };

            // Both directions are checked per case, so an encoder and decoder that agree with each
            // other but not with the expected bytes still fail.
            foreach (var c in cases)
            {
                byte[] bytes = _mapping.GetBcpMessageDataConvertibleFromValue(c.Item1, c.Item2).ConvertToBcpMessageData();
                Assert.Equal(c.Item3, bytes);
                // Decoding must give back the same CLR type as well as the value. An 8-bit integer
                // comes back as sbyte, and the 4-byte StringT comes back as "ab" without its two
                // zero bytes of padding.
                Assert.Equal(c.Item2, _mapping.CreateNativeValue(bytes, c.Item1));
            }
        }

        private static Tuple<IValueDefinition, object, byte[]> Case(IValueDefinition definition, object value, params byte[] bytes)
        {
            return Tuple.Create(definition, value, bytes);
        }

        /// <summary>
        /// Every helper builds variable V_Test at index 81 with read-write access; only the
        /// datatype differs.
        /// </summary>
        private static IValueDefinition Variable(IDatatypeT datatype)
        {
            return new VariableDefinition("V_Test", 81, AccessRightsT.rw, false, new DatatypeDefinition(null, datatype), null, "Test");
        }

        /// <summary>
        /// The item datatype and count are given twice, inside ArrayT and again as separate
        /// arguments to the definition.
        /// </summary>
        private static IValueDefinition ArrayVariable(SimpleDatatypeT item, byte count)
        {
            return new VariableDefinition("V_Test", 81, AccessRightsT.rw, false, new DatatypeDefinition(null, new ArrayT { Item = item, count = count }), null, "Test",
                true, new DatatypeDefinition(null, item), count);
        }

        /// <summary>
        /// The record datatype only carries the total bit length; the items are passed as separate
        /// definitions.
        /// </summary>
        private static IValueDefinition RecordVariable(ushort bitLength, params IRecordItemValueDefinition[] items)
        {
            return new VariableDefinition("V_Test", 81, AccessRightsT.rw, false, new DatatypeDefinition(null, new RecordT { bitLength = bitLength }), null, "Test",
                true, items);
        }

        /// <summary>
        /// Each item refers to V_Test(81) by nesting that reference with the item's subindex.
        /// Worked case: 9 in bits 8..11 and 0x3C in bits 0..7 of 12 bits gives 0x093C.
        /// </summary>
        private static IRecordItemValueDefinition Item(byte subIndex, int bitOffset, SimpleDatatypeT datatype)
        {
            return new RecordItemValueDefinition(new VariableValueReference(new VariableValueReference("V_Test", 81), subIndex), AccessRightsT.rw, null,
                new DatatypeDefinition(null, datatype), bitOffset, "Item", null);
        }
    }
}
