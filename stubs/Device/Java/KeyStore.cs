// Stand-in for the Android key store and the Java crypto the app uses on it (Java.Security,
// Javax.Crypto, Javax.Security.Auth.X500, Android.Security.KeyPairGeneratorSpec): RSA key pairs with
// self-signed certificates, kept as PKCS#12 files in the device's app data, and RSA/ECB/PKCS1Padding,
// all through System.Security.Cryptography.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Stubs;

namespace Java.Security
{
    public interface IKey
    {
    }

    public interface IPrivateKey : IKey
    {
    }

    public interface IPublicKey : IKey
    {
    }

    /// <summary>One half of an RSA key pair.</summary>
    internal sealed class RsaKey : Java.Lang.Object, IPrivateKey, IPublicKey
    {
        public RsaKey(RSA rsa)
        {
            Rsa = rsa;
        }

        public RSA Rsa { get; }
    }

    public sealed class KeyStore : Java.Lang.Object
    {
        KeyStore()
        {
        }

        public static KeyStore GetInstance(string type) => type == "AndroidKeyStore" ? new KeyStore() : throw new KeyStoreException(type + " not found");

        /// <summary>The AndroidKeyStore takes no loading parameter: its entries are the files.</summary>
        public void Load(object parameter)
        {
        }

        public bool ContainsAlias(string alias) => File.Exists(FileOf(alias));

        public IEntry GetEntry(string alias, object protection) => ContainsAlias(alias) ? new PrivateKeyEntry(X509CertificateLoader.LoadPkcs12FromFile(FileOf(alias), null)) : null;

        public void DeleteEntry(string alias) => File.Delete(FileOf(alias));

        internal static string FileOf(string alias) => Path.Combine(Stubs.Phone.DataDirectory, "keystore", alias + ".p12");

        public interface IEntry
        {
        }

        public sealed class PrivateKeyEntry : Java.Lang.Object, IEntry
        {
            internal PrivateKeyEntry(X509Certificate2 certificate)
            {
                Certificate = new Cert.X509Certificate(certificate);
                PrivateKey = new RsaKey(certificate.GetRSAPrivateKey());
            }

            public IPrivateKey PrivateKey { get; }

            public Cert.Certificate Certificate { get; }
        }
    }

    public class KeyStoreException : Exception
    {
        public KeyStoreException(string message)
            : base(message)
        {
        }
    }

    public sealed class KeyPairGenerator : Java.Lang.Object
    {
        Android.Security.KeyPairGeneratorSpec spec;

        KeyPairGenerator()
        {
        }

        public static KeyPairGenerator GetInstance(string algorithm, string provider)
        {
            // An unsupported algorithm or provider throws KeyStoreException here. Java throws
            // NoSuchAlgorithmException or NoSuchProviderException instead.
            if (algorithm != Android.Security.Keystore.KeyProperties.KeyAlgorithmRsa || provider != "AndroidKeyStore")
                throw new KeyStoreException(algorithm + " from " + provider + " not available");
            return new KeyPairGenerator();
        }

        public void Initialize(Android.Security.KeyPairGeneratorSpec spec)
        {
            this.spec = spec;
        }

        /// <summary>Makes a 2048-bit pair with a certificate as the spec says and stores it under the alias.</summary>
        public void GenerateKeyPair()
        {
            var rsa = RSA.Create(2048);
            var request = new CertificateRequest(spec.Subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var serial = spec.SerialNumber.ToByteArray(isUnsigned: true, isBigEndian: true);
            using (var certificate = request.Create(spec.Subject, X509SignatureGenerator.CreateForRSA(rsa, RSASignaturePadding.Pkcs1), spec.StartDate, spec.EndDate, serial))
            using (var withKey = certificate.CopyWithPrivateKey(rsa))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(KeyStore.FileOf(spec.Alias)));
                // The key pair, private key included, is written out as an exportable PKCS#12
                // file. Android's key store keeps key material inside the system store and does
                // not hand it out.
                File.WriteAllBytes(KeyStore.FileOf(spec.Alias), withKey.Export(X509ContentType.Pkcs12));
            }
        }
    }
}

namespace Java.Security.Cert
{
    public abstract class Certificate : Java.Lang.Object
    {
        internal X509Certificate2 Value { get; set; }

        public IPublicKey PublicKey => new RsaKey(Value.GetRSAPublicKey());
    }

    public class X509Certificate : Certificate
    {
        internal X509Certificate(X509Certificate2 value)
        {
            Value = value;
        }
    }

    public sealed class CertificateFactory : Java.Lang.Object
    {
        public static CertificateFactory GetInstance(string type) => type == "X.509" ? new CertificateFactory() : throw new CertificateException(type + " not found");

        public Certificate GenerateCertificate(Stream stream)
        {
            try
            {
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    return new X509Certificate(X509CertificateLoader.LoadCertificate(buffer.ToArray()));
                }
            }
            catch (CryptographicException exception)
            {
                throw new CertificateException(exception.Message);
            }
        }
    }

    public class CertificateException : Exception
    {
        public CertificateException(string message)
            : base(message)
        {
        }
    }
}

namespace Javax.Security.Auth.X500
{
    public sealed class X500Principal : Java.Lang.Object
    {
        public X500Principal(string name)
        {
            Name = new X500DistinguishedName(name);
        }

        internal X500DistinguishedName Name { get; }
    }
}

namespace Javax.Crypto
{
    public enum CipherMode
    {
        EncryptMode = 1,
        DecryptMode = 2
    }

    public sealed class Cipher : Java.Lang.Object
    {
        CipherMode mode;
        RSA rsa;

        Cipher()
        {
        }

        /// <summary>
        /// Any other transformation throws CryptographicException here. Java throws
        /// NoSuchAlgorithmException for an unknown transformation.
        /// </summary>
        public static Cipher GetInstance(string transformation) => transformation == "RSA/ECB/PKCS1Padding" ? new Cipher() : throw new CryptographicException("No such algorithm: " + transformation);

        /// <summary>
        /// The provider argument is ignored. Java looks up that provider and throws
        /// NoSuchProviderException when it is missing.
        /// </summary>
        public static Cipher GetInstance(string transformation, string provider) => GetInstance(transformation);

        public void Init(CipherMode mode, Java.Security.IKey key)
        {
            this.mode = mode;
            // A key that is not an RsaKey fails with InvalidCastException here. Java's Cipher.init
            // throws InvalidKeyException instead.
            rsa = ((Java.Security.RsaKey)key).Rsa;
        }

        internal byte[] DoFinal(byte[] input) => mode == CipherMode.EncryptMode
            ? rsa.Encrypt(input, RSAEncryptionPadding.Pkcs1)
            : rsa.Decrypt(input, RSAEncryptionPadding.Pkcs1);
    }

    /// <summary>Reads the whole source and deciphers it on the first read.</summary>
    public sealed class CipherInputStream : Java.Lang.Object
    {
        readonly Stream source;
        readonly Cipher cipher;
        Queue<byte> plain;

        public CipherInputStream(Stream source, Cipher cipher)
        {
            this.source = source;
            this.cipher = cipher;
        }

        public int Read()
        {
            if (plain == null)
            {
                using (var buffer = new MemoryStream())
                {
                    source.CopyTo(buffer);
                    plain = new Queue<byte>(cipher.DoFinal(buffer.ToArray()));
                }
            }
            return plain.Count == 0 ? -1 : plain.Dequeue();
        }
    }

    /// <summary>Collects what is written and enciphers it into the target on Close.</summary>
    public sealed class CipherOutputStream : Java.Lang.Object
    {
        readonly Stream target;
        readonly Cipher cipher;
        readonly MemoryStream buffer = new MemoryStream();

        public CipherOutputStream(Stream target, Cipher cipher)
        {
            this.target = target;
            this.cipher = cipher;
        }

        public void Write(byte[] data) => buffer.Write(data, 0, data.Length);

        public void Close()
        {
            var sealedData = cipher.DoFinal(buffer.ToArray());
            target.Write(sealedData, 0, sealedData.Length);
            target.Close();
        }
    }
}

namespace Android.Security
{
    public sealed class KeyPairGeneratorSpec : Java.Lang.Object
    {
        internal string Alias { get; private set; }
        internal X500DistinguishedName Subject { get; private set; }
        internal System.Numerics.BigInteger SerialNumber { get; private set; }
        internal DateTimeOffset StartDate { get; private set; }
        internal DateTimeOffset EndDate { get; private set; }

        public sealed class Builder : Java.Lang.Object
        {
            readonly KeyPairGeneratorSpec spec = new KeyPairGeneratorSpec();

            public Builder(Android.Content.Context context)
            {
            }

            public Builder SetAlias(string alias) => this.With(() => spec.Alias = alias);

            public Builder SetSubject(Javax.Security.Auth.X500.X500Principal subject) => this.With(() => spec.Subject = subject.Name);

            public Builder SetSerialNumber(Java.Math.BigInteger serialNumber) => this.With(() => spec.SerialNumber = serialNumber.Value);

            public Builder SetStartDate(Java.Util.Date startDate) => this.With(() => spec.StartDate = startDate.Value);

            public Builder SetEndDate(Java.Util.Date endDate) => this.With(() => spec.EndDate = endDate.Value);

            /// <summary>
            /// Build checks nothing here. On Android, a missing alias, subject, serial number or
            /// date throws IllegalArgumentException, and so does an end date before the start date.
            /// </summary>
            public KeyPairGeneratorSpec Build() => spec;
        }
    }
}

namespace Android.Security.Keystore
{
    public static class KeyProperties
    {
        public const string KeyAlgorithmRsa = "RSA";
    }
}
