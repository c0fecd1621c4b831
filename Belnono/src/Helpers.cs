/*
 * Shared utilities: a version list whose last two entries give the current and previous version, a
 * query-string parser, hex conversion, and AES-CBC encryption of strings. Encrypt and Decrypt both
 * call GetKey, which reads Settings.RD and Settings.BelnonoUrl, so a value can only be decrypted
 * while both settings still hold what they held when it was encrypted. Strings cross the
 * encryption boundary as UTF-16 bytes on both sides, so the two methods must keep the same
 * encoding.
 */
using PCLCrypto;
using System;
using System.Collections.Generic;
using System.Text;
using static PCLCrypto.WinRTCrypto;

namespace Belnono
{
    public static class Helpers
    {
        /// <summary>
        /// Order matters: the last entry becomes CurrentVersion and the one before it
        /// PreviousVersion, so new versions go at the end; with this list they are "59" and "58".
        /// </summary>
        public static readonly string[] Versions = { "1.6", "1.7", "1.71", "1.72", "1.8.36", "1.8.41", "45", "46", "47", "48", "49", "50", "51", "53", "54", "55", "56", "57", "58", "59" };

        public static string CurrentVersion
        {
            get
            {
                return Versions[Versions.Length - 1];
            }
        }

        public static string PreviousVersion
        {
            get
            {
                if (Versions.Length > 1)
                {
                    return Versions[Versions.Length - 2];
                }

                return null;
            }
        }

        public static bool IsTablet { get; set; }

        /// <summary>
        /// Splits on '&amp;' and then on the first '=' only, so "a=1&amp;b=x=y" gives a→"1" and
        /// b→"x=y". Each pair needs an '=' or the [1] index throws, a repeated key makes Add throw,
        /// and values are returned as they appear, without URL decoding.
        /// </summary>
        public static Dictionary<string, string> ParseQueryString(string queryString)
        {
            var pairs = queryString.Split('&');
            var result = new Dictionary<string, string>(pairs.Length);

            foreach (var pair in pairs)
            {
                var splittedPair = pair.Split('=', 2);

                result.Add(splittedPair[0], splittedPair[1]);
            }

            return result;
        }

        /// <summary>
        /// Writes two lowercase digits per byte, so {0x0A, 0xFF} becomes "0aff" and the output is
        /// always twice the input length.
        /// </summary>
        public static string ToHexString(byte[] input)
        {
            var sb = new StringBuilder (input.Length * 2);

            foreach (byte b in input)
                sb.AppendFormat("{0:x2}", b);

            return sb.ToString();
        }

        /// <summary>
        /// Reverses ToHexString and accepts either letter case, so "0aff" gives {10, 255}. Length /
        /// 2 rounds down, so a trailing odd character is ignored.
        /// </summary>
        public static byte[] FromHexString(string hexString)
        {
            var result = new byte[hexString.Length / 2];

            for (int i = 0; i < hexString.Length / 2; i++)
                result[i] = Convert.ToByte(hexString.Substring(i*2, 2), 16);

            return result;
        }

        /// <summary>
        /// Derives a 16-byte (AES-128) key over 2000 iterations from RD and BelnonoUrl, so the key
        /// changes whenever either value changes.
        /// </summary>
        private static byte[] GetKey()
        {
            // This string is passed as the first, password argument and the fixed bytes below as
            // the salt, so the per-install randomness of the key comes from RD.
            string salt = Settings.RD + Settings.BelnonoUrl;
            var saltBytes = System.Text.Encoding.Unicode.GetBytes("SALT_PLACEHOLDER");
            int iterationCount = 2000;
            int length = 16;
            return PCLCrypto.NetFxCrypto.DeriveBytes.GetBytes(salt, saltBytes, iterationCount, length);
        }

        public static byte[] Encrypt(string data)
        {
            var key = GetKey();
            var dataBytes = System.Text.Encoding.Unicode.GetBytes(data);

            var algorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);

            ICryptographicKey symmetricKey = algorithm.CreateSymmetricKey(key);

            // A fresh IV for each encryption, kept in front of the ciphertext for Decrypt.
            var iv = PCLCrypto.WinRTCrypto.CryptographicBuffer.GenerateRandom(16);
            var encrypted = PCLCrypto.WinRTCrypto.CryptographicEngine.Encrypt(symmetricKey, dataBytes, iv);
            // The result is the 16-byte IV followed by the ciphertext. PKCS7 pads to whole 16-byte
            // blocks, so "ab" (4 UTF-16 bytes) yields 16 + 16 = 32 bytes.
            return [.. iv, .. encrypted];
        }

        /// <summary>
        /// Any failure, such as a changed key, corrupt or short data or a padding error, returns ""
        /// rather than throwing.
        /// </summary>
        public static string Decrypt(byte[] data)
        {
            try
            {
                var key = GetKey();

                var algorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);

                ICryptographicKey symmetricKey = algorithm.CreateSymmetricKey(key);
                
                // Splits the layout Encrypt produced: the first 16 bytes are the IV and the rest
                // is the ciphertext; the range operators copy each part into a new array.
                var iv = data[..16];
                var decryptedBytes = PCLCrypto.WinRTCrypto.CryptographicEngine.Decrypt(symmetricKey, data[16..], iv);
                return System.Text.Encoding.Unicode.GetString(decryptedBytes, 0, decryptedBytes.Length);
            }
            catch(Exception ex)
            {
                return "";
            }
        }
    }
}
