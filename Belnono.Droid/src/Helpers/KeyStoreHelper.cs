/*
 * Keeps an RSA key pair in the AndroidKeyStore under one alias and uses it to encrypt strings with
 * the public key and decrypt them with the private key. Initialize must run first, because it sets
 * the alias, loads the keystore and creates the key pair if it does not exist yet. A failed
 * decryption deletes and recreates the key pair, so everything encrypted earlier becomes
 * unreadable and an empty string is returned. Both directions use GetCipher, which tries two
 * providers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Android.Widget;

using Java.Math;
using Java.Util;
using Javax.Crypto;
using Javax.Security.Auth.X500;
using Java.Security;
using Android.Security.Keystore;
using Android.Content;
using MeldeTo.Logging;

namespace Belnono.Droid.Helpers
{
	public class KeyStoreHelper
	{
		
		private string KeyStoreAlias;
		public Context ApplicationContext { get; set; }
		private KeyStore KeyStore;



		/// <summary>
		/// Tries the default provider first, then AndroidOpenSSL; if both fail it returns null, and
		/// the following Init call throws.
		/// </summary>
		public Cipher GetCipher()
		{
			Cipher cipher = null;
			if (cipher == null)
			{
				try
				{
					cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding");
				}
				catch (Exception exc)
				{
					Logger.Instance.Error("Failed to get cipher using default provider. Will try to foce AndroidOpenSSL.", exc);
				}
			}
			
			if (cipher == null)
			{
				try
				{
					cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding", "AndroidOpenSSL");
				}
				catch (Exception exc)
				{
					Logger.Instance.Error("Failed to get cipher using AndroidOpenSSL provider. Panic.", exc);
				}
			}

			return cipher;
		}

		public string Decrypt(byte[] encryptedValue)
		{
			try
			{
				// With a null password, GetEntry returns the entry that holds the private key and
				// its certificate.
				var privateKey = ((KeyStore.PrivateKeyEntry)KeyStore.GetEntry(KeyStoreAlias, null)).PrivateKey;

				var cipher = GetCipher();
				cipher.Init(CipherMode.DecryptMode, privateKey);

				var cipherInputStream = new CipherInputStream(new MemoryStream(encryptedValue), cipher);
				var values = new List<byte>();
				int nextByte;
				// Reads the decrypted stream byte by byte until end of stream (-1) and then
				// decodes the bytes as UTF-8.
				while ((nextByte = cipherInputStream.Read()) != -1)
				{
					values.Add((byte)nextByte);
				}

				return Encoding.UTF8.GetString(values.ToArray());
			}
			catch(Exception ex)
			{
				Logger.Instance.Error("Failed to decrypt key! Reinitializing keystore.", ex);
				// Recovery replaces the key, so the caller gets "" and must store the value again.
				Reinitialize();
				return "";
			}
		}


		public byte[] Encrypt(string value)
		{
			// The public key is taken from the entry's self-signed certificate.
			var publicKey = ((KeyStore.PrivateKeyEntry)KeyStore.GetEntry(KeyStoreAlias, null)).Certificate.PublicKey;
			var cipher = GetCipher();
			cipher.Init(CipherMode.EncryptMode, publicKey);
			var encryptedStream = new MemoryStream();
			var cipherOutputStream = new CipherOutputStream(encryptedStream, cipher);
			// RSA with PKCS1 padding encrypts a single block when the stream is closed, so the
			// UTF-8 value must fit within the key's block size.
			cipherOutputStream.Write(Encoding.UTF8.GetBytes(value));
			cipherOutputStream.Close();

			return encryptedStream.ToArray();
		}

		public void PrepareKeys()
		{
			try
			{
				// Keys are generated only when the alias is missing, so an existing pair is kept
				// across launches.
				if (!KeyStore.ContainsAlias(KeyStoreAlias))
				{
					var start = Calendar.GetInstance(Java.Util.TimeZone.Default);
					var end = Calendar.GetInstance(Java.Util.TimeZone.Default);
					// The certificate is valid for 30 years from the moment of generation.
					end.Add(CalendarField.Year, 30);

					using (var builder = new Android.Security.KeyPairGeneratorSpec.Builder(ApplicationContext)
								.SetAlias(KeyStoreAlias)
								.SetSubject(new X500Principal("CN=Sample Name, O=Android Authority"))
								.SetSerialNumber(BigInteger.One)
								.SetStartDate(start.Time)
								.SetEndDate(end.Time)
								.Build())
					{
						var generator = KeyPairGenerator.GetInstance("RSA", "AndroidKeyStore");

						generator.Initialize(builder);
						generator.GenerateKeyPair();
					}
				}
			}
			catch (Exception exc)
			{
				// Generation failures only show a toast; nothing is thrown, and later Encrypt or
				// Decrypt calls then fail to find the entry.
				Toast.MakeText(ApplicationContext, "Exception " + exc.Message + " occured", ToastLength.Long).Show();
			}
		}

		public void Reinitialize()
		{
			// Deletes the old pair first so that PrepareKeys sees the alias as missing and
			// generates a new one.
			KeyStore.DeleteEntry(KeyStoreAlias);
			PrepareKeys();
		}

		public void Initialize(string alias)
		{
			KeyStoreAlias = alias;
			KeyStore = KeyStore.GetInstance("AndroidKeyStore");
			// The AndroidKeyStore must be loaded with a null parameter before entries can be read.
			KeyStore.Load(null);
			PrepareKeys();
		}


	}
}
