using System;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Reads bit fields of network (big-endian) headers: Load takes the 32-bit word at a byte
    /// offset, Get returns count bits of it starting at bit offset (bit 0 is the most significant
    /// bit of the first byte). The static helpers test flags and move integers to and from bytes.
    /// </summary>
    public class BitwizeHelper
    {
        private uint word;

        /// <summary>
        /// Loads up to 4 bytes from offset; bytes past the end of the array read as 0.
        /// </summary>
        public void Load(byte[] array, int offset)
        {
            word = 0;
            for (var i = 0; i < 4; i++)
            {
                word <<= 8;
                if (offset + i < array.Length)
                    word |= array[offset + i];
            }
        }

        public void Clear()
        {
            word = 0;
        }

        /// <summary>
        /// count bits (1 to 32) of the loaded word from bit offset; Get(0, 32) is the whole word.
        /// </summary>
        public int Get(int offset, int count)
        {
            if (offset < 0 || count < 1 || offset + count > 32)
                throw new ArgumentOutOfRangeException(nameof(count), $"Bits {offset}..{offset + count - 1} are outside a 32-bit word.");

            var shifted = word >> (32 - offset - count);
            var mask = count == 32 ? uint.MaxValue : (1u << count) - 1;
            return unchecked((int)(shifted & mask));
        }

        /// <summary>
        /// True when every bit of flag is set in value.
        /// </summary>
        public static bool HasFlag(int value, int flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>
        /// The two low bytes of the word swapped (16-bit host to network order and back).
        /// </summary>
        public static int ReverseWord(int word)
        {
            return ((word & 0xFF) << 8) | ((word >> 8) & 0xFF);
        }

        /// <summary>
        /// Writes the 4 bytes of value (little-endian, as BitConverter) at offset and returns 4.
        /// </summary>
        public static int ToBytes(int value, byte[] buffer, int offset)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
            return 4;
        }

        /// <summary>
        /// The integer ToBytes wrote at offset.
        /// </summary>
        public static int ToInt32(byte[] buffer, int offset)
        {
            return buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24);
        }
    }

    /// <summary>
    /// Writes bit fields into a buffer, most significant bit first, one after another from the
    /// start of the buffer given to Load, as network headers are laid out.
    /// </summary>
    public class BitwizeAppender
    {
        private byte[] buffer;
        private int bitPosition;

        public void Load(byte[] target)
        {
            buffer = target;
            bitPosition = 0;
            Array.Clear(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Appends the low count bits (up to 64) of value.
        /// </summary>
        public void Append(int count, long value)
        {
            if (count < 1 || count > 64)
                throw new ArgumentOutOfRangeException(nameof(count));
            if (bitPosition + count > buffer.Length * 8)
                throw new InvalidOperationException("BitwizeAppender - the buffer is full.");

            for (var i = count - 1; i >= 0; i--)
            {
                if (((value >> i) & 1) != 0)
                    buffer[bitPosition / 8] |= (byte)(0x80 >> (bitPosition % 8));
                bitPosition++;
            }
        }

        public void Append<T>(int count, T value) where T : struct, IConvertible
        {
            Append(count, value.ToInt64(null));
        }
    }
}
