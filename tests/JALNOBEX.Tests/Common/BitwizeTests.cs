/*
 * Checks that BitwizeHelper reads bit fields most significant bit first, that BitwizeAppender's
 * fields read back at the same offsets, and the integer and byte-swap helpers.
 */
using JALNOBEX.Common;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class BitwizeTests
    {
        [Fact]
        public void BitFieldsAreReadMostSignificantBitFirst()
        {
            // RTP header: version 2, marker set, payload type 96, sequence 0x1234.
            var header = new byte[] { 0x80, 0xE0, 0x12, 0x34 };
            var bw = new BitwizeHelper();
            bw.Load(header, 0);

            // 0x80 is 10000000, so the top two bits read 10, which is 2; 0xE0 is 11100000, giving
            // bit 8 as 1 and bits 9 to 15 as 1100000, which is 96.
            Assert.Equal(2, bw.Get(0, 2));
            Assert.Equal(1, bw.Get(8, 1));
            Assert.Equal(96, bw.Get(9, 7));
            Assert.Equal(0x1234, bw.Get(16, 16));
        }

        [Fact]
        public void AppendedFieldsReadBackTheSame()
        {
            var buffer = new byte[8];
            var appender = new BitwizeAppender();
            appender.Load(buffer);
            // The width comes first: 2, 1 and 5 bits fill the first byte as 10 0 00001, then the 8
            // and 16 bit fields fill the next three bytes.
            appender.Append(2, 2);
            appender.Append(1, 0);
            appender.Append(5, 1);
            appender.Append(8, 201);
            appender.Append(16, 0x0102);

            var bw = new BitwizeHelper();
            bw.Load(buffer, 0);
            Assert.Equal(2, bw.Get(0, 2));
            Assert.Equal(1, bw.Get(3, 5));
            Assert.Equal(201, bw.Get(8, 8));
            Assert.Equal(0x0102, bw.Get(16, 16));
        }

        [Fact]
        public void IntegersWrittenToBytesReadBack()
        {
            var buffer = new byte[6];

            // ToBytes returns the count written, 4, which fills bytes 2 to 5 of the six-byte
            // buffer exactly.
            Assert.Equal(4, BitwizeHelper.ToBytes(-123456, buffer, 2));
            Assert.Equal(-123456, BitwizeHelper.ToInt32(buffer, 2));
            Assert.Equal(0x3412, BitwizeHelper.ReverseWord(0x1234));
        }
    }
}
