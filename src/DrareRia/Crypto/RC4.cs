/*
 * Implements the RC4 stream cipher: the constructor runs the key schedule over s, and XORKeyStream
 * XORs a buffer with the keystream into a new array, leaving the input unchanged.
 */
namespace DrareRia.Crypto
{
    public class RC4
    {
        /// <summary>
        /// m, n and s persist across calls, so successive calls continue one keystream; byte
        /// arithmetic wraps at 256.
        /// </summary>
        public byte m, n;
        public byte[] s = new byte[256];

        public RC4(byte[] key)
        {
            var length = key.Length;
            for (var i = 0; i <= 255; i++)
            {
                s[i] = (byte)i;
            }

            var j = (byte)0;
            for (var i = 0; i <= 255; i++)
            {
                j += (byte)(s[i] + key[i % length]);
                var t = s[i];
                s[i] = s[j];
                s[j] = t;
            }
        }

        public byte[] XORKeyStream(byte[] buff)
        {
            var result = new byte[buff.Length];

            for (var i = 0; i < buff.Length; i++)
            {
                this.m += 1;
                var tmp = s[this.m];
                n += tmp;
                var t = s[n];
                s[this.m] = t;
                s[n] = tmp;

                result[i] = (byte)(buff[i] ^ s[(byte)(tmp + t)]);
            }

            return result;
        }
    }
}
