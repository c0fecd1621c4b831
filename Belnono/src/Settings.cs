/*
 * Persists app settings through the cross-platform settings plugin: each property reads its key
 * with a default and writes straight back, so nothing is cached in this class. Enum settings are
 * stored as their int values. RD and IV create and save random hex the first time they are read
 * empty, and RD together with BelnonoUrl feeds Helpers.GetKey. ResetWebAppLink returns the
 * connection and account settings to their defaults.
 */
using Plugin.Settings.Abstractions;

namespace Belnono
{
	/// <summary>
	/// This is the Settings static class that can be used in your Core solution or in any
	/// of your client applications. All settings are laid out the same exact way with getters
	/// and setters. 
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Evaluated on every access, so each property goes to the plugin's current instance rather
		/// than a reference captured earlier.
		/// </summary>
		private static ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

		/// <summary>
		/// Restores eleven settings to their defaults; RD, IV, UseDeprecatedWebService,
		/// EnableNotifications and GcmRegistrationId keep their values. Clearing BelnonoUrl changes
		/// the key GetKey derives, and EncryptedIdentityToken is cleared in the same call, so no
		/// token encrypted under the old key is left behind.
		/// </summary>
		public static void ResetWebAppLink()
		{

            AuthenticationMethod = AuthenticationMethodDefaultValue;
			EncryptedIdentityToken = EncryptedIdentityTokenDefaultValue;
			AcceptSSLErrorFrom = AcceptSSLErrorFromDefaultValue;
			BelnonoUrl = BelnonoUrlDefaultValue;
			UseBelnonoCloud = UseBelnonoCloudDefaultValue;
			UserName = UserNameDefaultValue;
			WebServiceMethodToUse = WebServiceMethodDefaultValue;
			TextZoom = TextZoomDefaultValue;
            FirebaseTokenHash = FirebaseTokenHashDefaultValue;
            MsalAccessToken = MsalAccessTokenDefaultValue;
            PinnedNavigationApp = PinnedNavigationAppDefaultValue;
        }

		/// <summary>
		/// Stored hex string from which GetKey derives the encryption key together with BelnonoUrl.
		/// </summary>
		private const string rd = "rd";
        /// <summary>
        /// The first read of an empty value creates 256 random bytes, stores them as 512 hex
        /// characters and returns them, so later reads, and the key derived from them, stay the
        /// same until the value is overwritten. Assigning a new RD makes Decrypt return "" for
        /// anything encrypted before.
        /// </summary>
        public static string RD
        {
            get
            {
                var value = AppSettings.GetValueOrDefault(rd, "");
                if (value == "")
                {
                    string result = Helpers.ToHexString(PCLCrypto.WinRTCrypto.CryptographicBuffer.GenerateRandom(256));
                    RD = result;
                    return result;
                }
                return value;
            }
            set
            {
                AppSettings.AddOrUpdateValue(rd, value);
            }
        }

        private const string iv = "iv";
        /// <summary>
        /// Hex-encoded initialization vector kept in the stored settings. Helpers.Encrypt does not
        /// use it: each ciphertext carries its own fresh IV.
        /// </summary>
        public static string IV
        {
            get
            {
                var value = AppSettings.GetValueOrDefault(iv, "");
                // Same lazy creation as RD, but 16 random bytes give 32 hex characters.
                if (value == "")
                {
                    string result = Helpers.ToHexString(PCLCrypto.WinRTCrypto.CryptographicBuffer.GenerateRandom(16));
                    IV = result;
                    return result;
                }
                return value;
            }
            set
            {
                AppSettings.AddOrUpdateValue(iv, value);
            }
        }

        private const string UseBelnonoCloudKey = "using_belnono_cloud";
        private static readonly bool UseBelnonoCloudDefaultValue = false;
        /// <summary>
        /// Defaults to false and is set back to false by ResetWebAppLink.
        /// </summary>
        public static bool UseBelnonoCloud
        {
            get
            {
                return AppSettings.GetValueOrDefault(UseBelnonoCloudKey, UseBelnonoCloudDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(UseBelnonoCloudKey, value);
            }
        }

        private const string UseDeprecatedWebServiceKey = "web_services_key";
        private static readonly bool UseDeprecatedWebServiceDefaultValue = false;

        /// <summary>
        /// This class offers no setter, and ResetWebAppLink leaves the stored value untouched; an
        /// absent key reads as false.
        /// </summary>
        public static bool UseDeprecatedWebService
        {
            get
            {
                return AppSettings.GetValueOrDefault(UseDeprecatedWebServiceKey, UseDeprecatedWebServiceDefaultValue);
            }
        }

        private const string WebServiceMethodKey = "web_service_method";
        private static readonly WebServiceMethod WebServiceMethodDefaultValue = WebServiceMethod.Unset;

        /// <summary>
        /// Stored as an int and cast back, so a stored number with no matching member still comes
        /// back as that number instead of failing; an absent key reads as Unset.
        /// </summary>
        public static WebServiceMethod WebServiceMethodToUse {
            get
            {
                return (WebServiceMethod)AppSettings.GetValueOrDefault(WebServiceMethodKey, (int)WebServiceMethodDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(WebServiceMethodKey, (int)value);
            }
        }

        private const string AuthenticationMethodKey = "authentication_method";
        private static readonly AuthenticationMethod AuthenticationMethodDefaultValue = AuthenticationMethod.Unset;
        /// <summary>
        /// Uses the same int round trip as WebServiceMethodToUse; an absent key reads as Unset.
        /// </summary>
        public static AuthenticationMethod AuthenticationMethod
        {
            get
            {
                return (AuthenticationMethod)AppSettings.GetValueOrDefault(AuthenticationMethodKey, (int)AuthenticationMethodDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AuthenticationMethodKey, (int)value);
            }
        }

        /// <summary>
        /// Every string setting in this class defaults to string.Empty, not null, so callers can
        /// compare with "" without a null check.
        /// </summary>
        private const string EncryptedIdentityTokenKey = "enc_identity_token";
		private static readonly string EncryptedIdentityTokenDefaultValue = string.Empty;

		/// <summary>
		/// Holds the ciphertext of the identity token. GetKey mixes in BelnonoUrl, so changing the
		/// URL without re-encrypting makes Decrypt return "".
		/// </summary>
		public static string EncryptedIdentityToken {
			get
			{
				return AppSettings.GetValueOrDefault(EncryptedIdentityTokenKey, EncryptedIdentityTokenDefaultValue);
			}
			set
			{
				AppSettings.AddOrUpdateValue(EncryptedIdentityTokenKey, value);
			}
		}

		private const string BelnonoUrlKey = "belnono_url";
		private static readonly string BelnonoUrlDefaultValue = string.Empty;

		/// <summary>
		/// Changing this value also changes the key from Helpers.GetKey, so any stored ciphertext
		/// has to be encrypted again after the change.
		/// </summary>
		public static string BelnonoUrl {
			get
			{
				return AppSettings.GetValueOrDefault(BelnonoUrlKey, BelnonoUrlDefaultValue);
			}
			set
			{
				AppSettings.AddOrUpdateValue(BelnonoUrlKey, value);
			}
		}

        private const string FirebaseTokenHashKey = "firebase_token_hash";
        private static readonly string FirebaseTokenHashDefaultValue = string.Empty;
        public static string FirebaseTokenHash
        {
            get
            {
                return AppSettings.GetValueOrDefault(FirebaseTokenHashKey, FirebaseTokenHashDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(FirebaseTokenHashKey, value);
            }
        }

        private const string MsalAccessTokenKey = "msal_access_token";
        private static readonly string MsalAccessTokenDefaultValue = string.Empty;
        public static string MsalAccessToken
        {
            get
            {
                return AppSettings.GetValueOrDefault(MsalAccessTokenKey, MsalAccessTokenDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(MsalAccessTokenKey, value);
            }
        }



        private const string TextZoomKey = "text_zoom";
        private static readonly int TextZoomDefaultValue = 100;

        /// <summary>
        /// Reads as 100 until a value is stored, and ResetWebAppLink writes 100 back.
        /// </summary>
        public static int TextZoom
        {
            get
            {
                return AppSettings.GetValueOrDefault(TextZoomKey, TextZoomDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(TextZoomKey, value);
            }
        }

        private const string UserNameKey = "user_name";
        private static readonly string UserNameDefaultValue = string.Empty;

    public static string UserName {
			get
			{
				return AppSettings.GetValueOrDefault(UserNameKey, UserNameDefaultValue);
			}
			set
			{
				AppSettings.AddOrUpdateValue(UserNameKey, value);
			}
		}

        private const string EnableNotificationsKey = "enable_notifications";
        private static readonly bool EnableNotificationsDefaultValue = true;

        /// <summary>
        /// Defaults to true, the only boolean setting here that starts on, and ResetWebAppLink does
        /// not touch it.
        /// </summary>
        public static bool EnableNotifications
        {
            get
            {
                return AppSettings.GetValueOrDefault(EnableNotificationsKey, EnableNotificationsDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(EnableNotificationsKey, value);
            }
        }

        private const string GcmRegistrationIdKey = "gcm_registration_id";
        private static readonly string GcmRegistrationIdDefaultValue = string.Empty;

        /// <summary>
        /// Not cleared by ResetWebAppLink, so it survives a reset of the web app link.
        /// </summary>
        public static string GcmRegistrationId {
			get
			{
                return AppSettings.GetValueOrDefault(GcmRegistrationIdKey, GcmRegistrationIdDefaultValue);
			}
			set
			{
                AppSettings.AddOrUpdateValue(GcmRegistrationIdKey, value);
			}
        }

        private const string AcceptSSLErrorFromKey = "accept_ssl_error_from";
        private static readonly string AcceptSSLErrorFromDefaultValue = string.Empty;

        /// <summary>
        /// The address and the fingerprint of the certificate the user accepted despite its errors
        /// (BelnonoApp.AcceptedCertificate in the app). Empty means none is recorded.
        /// </summary>
        public static string AcceptSSLErrorFrom
        {
            get
            {
                return AppSettings.GetValueOrDefault(AcceptSSLErrorFromKey, AcceptSSLErrorFromDefaultValue);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AcceptSSLErrorFromKey, value);
            }
        }

		private const string PinnedNavigationAppKey = "pinned_navigation_app";
		private static readonly string PinnedNavigationAppDefaultValue = string.Empty;

		/// <summary>
		/// Cleared to string.Empty by ResetWebAppLink together with the other connection settings.
		/// </summary>
		public static string PinnedNavigationApp
		{
			get
			{
				return AppSettings.GetValueOrDefault(PinnedNavigationAppKey, PinnedNavigationAppDefaultValue);
			}
			set
			{
				AppSettings.AddOrUpdateValue(PinnedNavigationAppKey, value);
			}
		}
	}
}
