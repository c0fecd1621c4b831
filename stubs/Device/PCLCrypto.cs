// Stand-in for PCLCrypto (not served): AES-CBC with PKCS#7 padding, random bytes and PBKDF2 key
// derivation, done by System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public interface ICryptographicKey
    {
    }

    public interface ISymmetricKeyAlgorithmProvider
    {
        ICryptographicKey CreateSymmetricKey(byte[] keyMaterial);
    }

    public static class WinRTCrypto
    {
        public static class SymmetricKeyAlgorithmProvider
        {
            public static ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm)
            {
                // The algorithm argument is ignored and every request gets the AES-CBC-PKCS7
                // provider, unlike PCLCrypto, which opens a provider for the algorithm it is
                // given.
                return new AesProvider();
            }
        }

        public static class CryptographicEngine
        {
            public static byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv)
            {
                using (var aes = ((AesKey)key).Create())
                {
                    return aes.EncryptCbc(data, iv, PaddingMode.PKCS7);
                }
            }

            /// <summary>A wrong key or IV, or corrupt data, throws CryptographicException.</summary>
            public static byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv)
            {
                using (var aes = ((AesKey)key).Create())
                {
                    return aes.DecryptCbc(data, iv, PaddingMode.PKCS7);
                }
            }
        }

        public static class CryptographicBuffer
        {
            public static byte[] GenerateRandom(int length)
            {
                return RandomNumberGenerator.GetBytes(length);
            }
        }

        private class AesProvider : ISymmetricKeyAlgorithmProvider
        {
            public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial)
            {
                return new AesKey { Key = keyMaterial };
            }
        }

        private class AesKey : ICryptographicKey
        {
            public byte[] Key;

            public Aes Create()
            {
                var aes = Aes.Create();
                aes.Key = Key;
                return aes;
            }
        }
    }

    public static class NetFxCrypto
    {
        public static class DeriveBytes
        {
            /// <summary>PBKDF2 with HMAC-SHA1, as Rfc2898DeriveBytes does by default.</summary>
            public static byte[] GetBytes(string password, byte[] salt, int iterations, int countBytes)
            {
                return Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA1, countBytes);
            }
        }
    }
}
