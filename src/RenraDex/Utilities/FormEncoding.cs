/*
 * Turns a string into form-style URL-encoded bytes or text. The string becomes UTF-8 bytes, and a
 * first pass counts the spaces and the bytes that need escaping to size the output. A second pass
 * then copies each byte, writes a space as '+', or writes '%' and two uppercase hex digits.
 */
namespace WelsaRio.RenraDex.Utilities
{
    using System.Text;

    internal static class FormEncoding
    {
        /// <summary>
        /// Maps a nibble from 0 to 15 to its uppercase hex digit, e.g. 12 gives 'A' + 2 = 'C'.
        /// </summary>
        private static byte byteToHex(byte n)
        {
            return (byte)(n <= 9 ? (n + '0') : (n - 10 + 'A'));
        }

        private static bool requiresEncoding(char ch)
        {
            switch (ch)
            {
                case ',':
                case '+':
                    return true;
                default:
                    // Only ASCII letters, digits and * - . _ pass through, so space and any byte
                    // of 128 or more also need encoding.
                    return !((ch >= 'a' && ch <= 'z') ||
                        (ch >= 'A' && ch <= 'Z') ||
                        (ch >= '0' && ch <= '9') ||
                        (ch == '*' || ch == '-' || ch == '.' || ch == '_'));
            }
        }

        public static byte[] EncodeToBytes(string message)
        {
            if (message == null)
            {
                return null;
            }

            int spaceCount = 0;
            int encodeCount = 0;
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            foreach (byte value in bytes)
            {
                // Each UTF-8 byte is tested on its own, so every byte of a multi-byte character is
                // escaped separately.
                char ch = (char)value;
                if (ch == ' ')
                {
                    spaceCount++;
                }
                else if (requiresEncoding(ch))
                {
                    encodeCount++;
                }
            }

            if (spaceCount + encodeCount == 0)
            {
                return bytes;
            }

            int index = 0;
            int length = bytes.Length;
            // Each escaped byte grows from one to three bytes, while a space stays one byte, e.g.
            // "a b,c" (5 bytes, one escape) fills 7 bytes as "a+b%2Cc".
            byte[] buffer = new byte[length + (encodeCount * 2)];
            foreach (byte value in bytes)
            {
                char ch = (char)value;
                if (!requiresEncoding(ch))
                {
                    buffer[index++] = value;
                }
                else if (ch == ' ')
                {
                    buffer[index++] = (byte)'+';
                }
                else
                {
                    buffer[index++] = (byte)'%';
                    buffer[index++] = byteToHex((byte)((value >> 4) & 15));
                    buffer[index++] = byteToHex((byte)(value & 15));
                }
            }

            return buffer;
        }


        public static string Encode(string message)
        {
            return Encoding.UTF8.GetString(EncodeToBytes(message));
        }
    }
}
