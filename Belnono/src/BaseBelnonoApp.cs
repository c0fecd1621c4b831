/*
 * Runs the app's start-up and login flows, and leaves device work (assets, QR scanning, the
 * embedded browser, file storage, cookies, logging output) to platform subclasses through abstract
 * and virtual members. Start must run first, because it initializes WebServiceWrapper and creates
 * BelnonoWebBrowser, which every later flow uses. Address-based logins (typed address, download
 * code, QR code) probe a server with WebServiceWrapper.TestWebServiceAvailability. On success they
 * call TestWebServiceAvailabilitySucceeded, which stores the address and method in Settings,
 * registers any identity token and tells the page to start the app. Feedback reaches the page
 * through ExecuteScript calls whose text arguments are Base64 encoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace Belnono
{
    public abstract class BaseBelnonoApp
    {
        /// <summary>
        /// When true, GetBelnonoRedirectUrl adds neither the "/app/?v=" nor the "/mobile" segment,
        /// so the bare server address (or address plus page) is used.
        /// </summary>
        protected bool IsTabletDevice = false;

        protected BaseBelnonoWebBrowser BelnonoWebBrowser;

        /// <summary>
        /// Address and query parameters of the attempt in progress. RedeemIdentityToken reads
        /// currentUrl back inside its callbacks rather than a captured local, so starting another
        /// attempt before they fire changes the address they use.
        /// </summary>
        protected string currentUrl;
        protected string currentParameters;
        protected string currentRequestToken;

        /// <summary>
        /// Supplied by the subclass. IdentityToken invokes these directly, so they must be assigned
        /// before the token is first read or written.
        /// </summary>
        protected StoreValueEncryptedDelegate StoreValueEncrypted;
        protected RetrieveValueEncryptedDelegate RetrieveValueEncrypted;

        public Language Language { get; protected set; }

        public bool UsingForcedDefaultSettings { get; set; } = false;

        /// <summary>
        /// Reset to false at the start of every address test and token redemption.
        /// </summary>
        public bool certificateIssue { get; protected set; } = false;

        /// <summary>
        /// When true, every read of IdentityToken goes back to the encrypted store instead of the
        /// cached copy.
        /// </summary>
        public bool DisableCachedSettings { get; set; } = false;

        public abstract void PrepareCookies(Action completionHandler);

        /// <summary>
        /// Drives both the strings file chosen in InitializeLanguage and the language code computed
        /// in GetBelnonoRedirectUrl; subclasses can override it to use another culture.
        /// </summary>
        protected virtual System.Globalization.CultureInfo GetCultureInfo()
        {
            return System.Globalization.CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Only a two-letter code of "nl" selects i18n-nl.json; any other culture, for example
        /// de-DE giving "de", falls back to i18n-en.json.
        /// </summary>
        protected void InitializeLanguage()
        {
            // Only Dutch and English are supported in the App at this time. Dutch is supported when it's selected.
            string filePart = "en";
            if (GetCultureInfo().TwoLetterISOLanguageName.ToLower() == "nl")
            {
                filePart = "nl";
            }
            Language = Language.LoadStrings(OpenAsset("html/i18n/i18n-" + filePart + ".json"));
        }

        private string _cachedIdentityToken;
        /// <summary>
        /// Read-through cache over the encrypted store. A null cache triggers a load on each read,
        /// so a store that returns null is queried every time. The setter writes the store first
        /// and then the cache, keeping both equal.
        /// </summary>
        public string IdentityToken
        {
            get
            {
                if (_cachedIdentityToken == null || DisableCachedSettings)
                {
                    _cachedIdentityToken = RetrieveValueEncrypted.Invoke("IdentityToken");
                }

                return _cachedIdentityToken;
            }
            set
            {
                StoreValueEncrypted.Invoke("IdentityToken", value);
                _cachedIdentityToken = value;
            }
        }

        /// <summary>
        /// Picks the token matching Settings.AuthenticationMethod. Unset or any other value yields
        /// null, so callers must handle a missing token.
        /// </summary>
        public string GetBelnonoApiAccessToken()
        {
            switch (Settings.AuthenticationMethod)
            {
                case AuthenticationMethod.Belnono:
                    return IdentityToken;
                case AuthenticationMethod.Microsoft:
                    return Settings.MsalAccessToken;
                default:
                    return null;
            }
        }

        protected BelnonoWebServiceWrapper WebServiceWrapper = new BelnonoWebServiceWrapper();

        /// <summary>
        /// Both tokens must be non-blank. The registration runs on the thread pool and this method
        /// returns at once; the outcome is only logged and never reported back to the caller.
        /// </summary>
        public void RegisterFirebaseToken(string firebaseToken, string belnonoAuthToken)
        {
            if (!String.IsNullOrWhiteSpace(belnonoAuthToken) && !String.IsNullOrWhiteSpace(firebaseToken))
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    LogInfo("Registering firebase token to Belnono.");

                    BelnonoRestWrapper restWrapper = new BelnonoRestWrapper();
                    restWrapper.BaseUrl = Settings.BelnonoUrl;
                    restWrapper.BearerToken = belnonoAuthToken;

                    bool registered = await restWrapper.RegisterFirebaseToken(firebaseToken);
                    if (registered)
                    {
                        firebaseToken = null;
                    }

                    LogInfo(String.Format("Firebase token registration result: {0}", registered));
                });
            }
            else
            {
                LogInfo("Cannot register Firebase token, because there is no token available.");
            }
        }

        /// <summary>
        /// Hook run at the very start of Start, before the stored token is checked and before the
        /// browser exists.
        /// </summary>
        public virtual void Initialize()
        {

        }

        /// <summary>
        /// Used by InitializeLanguage with relative asset paths; the returned stream is handed
        /// straight to Language.LoadStrings.
        /// </summary>
        protected abstract Stream OpenAsset(string filename);

        /// <summary>
        /// The callback gets a success flag and the scanned text as Base64, which ProcessQrLogin
        /// decodes.
        /// </summary>
        protected abstract void ScanQrCode(OnQrCodeScannedCallback callback);

        public abstract BaseBelnonoWebBrowser GetBelnonoWebBrowser();

        public abstract bool IsLocalUrl(string url);

        public abstract void OpenUrlInExternalBrowser(string url);

        public abstract void StoreFile(System.IO.Stream stream, string filename, OnDownloadFileStored onDownloadFileStored);

        public abstract void OpenStoredFile(string filename);

        public abstract void ChangeTextSize(int newSize);

        public abstract void GetPageIntent(out object result);

        public abstract void ChangeActionMode(bool enabled);

        public abstract string GetFullLog();

        public abstract void SendEMail(string content);

        public void LogInfo(string message)
        {
            LogMessage(LogType.Info, message, null);
        }

        public void LogWarning(string message)
        {
            LogMessage(LogType.Warning, message, null);
        }

        public void LogError(string message, Exception exception)
        {
            LogMessage(LogType.Error, message, exception);
        }

        /// <summary>
        /// LogInfo, LogWarning and LogError all route here, so overriding this one method captures
        /// all logging from this class. The default discards everything.
        /// </summary>
        public virtual void LogMessage(LogType logType, string message, Exception exception = null)
        {

        }

        public virtual void FlushCookies()
        {

        }

        public virtual void ShowLoadingOverlay()
        {

        }

        public virtual void HideLoadingOverlay()
        {

        }

        /// <summary>
        /// Encodes text as UTF-8 then Base64, so quotes or line breaks cannot end the single-quoted
        /// script literal it is placed in. For example, "a'b" becomes "YSdi".
        /// </summary>
        private string CreateBase64StringMessage(string message)
        {
            var encodedBytes = UTF8Encoding.UTF8.GetBytes(message);
            return System.Convert.ToBase64String(encodedBytes);
        }

        public abstract void IdentityTokenRegistered(string identityToken);

        /// <summary>
        /// Settings are written before GetBelnonoRedirectUrl is called, so the URL is built from
        /// the new address and method. A blank token clears the stored token and sets
        /// authentication to Unset. Any other token is registered, which also triggers the Firebase
        /// re-registration chain.
        /// </summary>
        public virtual void TestWebServiceAvailabilitySucceeded(string address, string identityToken, WebServiceMethod webServiceMethod)
        {
            Settings.BelnonoUrl = address;
            Settings.WebServiceMethodToUse = webServiceMethod;

            if (String.IsNullOrWhiteSpace(identityToken))
            {
                Settings.AuthenticationMethod = Belnono.AuthenticationMethod.Unset;
                IdentityToken = String.Empty;
            }
            else
            {
                Settings.AuthenticationMethod = Belnono.AuthenticationMethod.Belnono;
                RegisterIdentityToken(identityToken);
            }

            BelnonoWebBrowser.ExecuteScript("showMessage('" + CreateBase64StringMessage("general.startingApp") + "')");

            BelnonoWebBrowser.ClearHistory();

            string url = GetBelnonoRedirectUrl();
            string base64url = CreateBase64StringMessage(url);

            LogInfo("Testing of web service succesful! Web service method: " + webServiceMethod.ToString() + ". Starting app at " + address + " with URL to navigate to: " + url + ".");

            // startBelnonoApp runs only once the subclass reports its cookies are prepared.
            PrepareCookies(() =>
            {
                BelnonoWebBrowser.ExecuteScript("startBelnonoApp('" + base64url + "', false)");
            });
        }

        public abstract void UnregisterFirebaseToken(OnFirebaseTokenUnregisterCompleted onFirebaseTokenUnregisterCompleted);

        /// <summary>
        /// Consumes the caller's list: it tests the first address, removes it, and on failure
        /// recurses with the rest. For example, with two addresses where the first fails, the
        /// second is tried; if that fails too, the invalid-address error is shown. The list must be
        /// non-empty, because indexing [0] throws on an empty list.
        /// </summary>
        public void TestWebServiceAvailability(List<string> addressesLeft)
        {
            string currentAddress = addressesLeft[0];

            currentUrl = currentAddress;
            currentParameters = null;
            certificateIssue = false;

            BelnonoWebBrowser.ExecuteScript("showTestingConnection('" + CreateBase64StringMessage(currentAddress) + "')");

            // Removed before the asynchronous test starts, so the failure callback only sees
            // untried addresses.
            addressesLeft.RemoveAt(0);

            WebServiceWrapper.TestWebServiceAvailability(currentAddress,
                (succeeded, webServiceMethod, errorMessage) =>
                {
                    if (!succeeded)
                    {
                        if (addressesLeft.Count > 0)
                        {
                            TestWebServiceAvailability(addressesLeft);
                        }
                        else
                        {
                            BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.invalidAddress") + "')");
                        }
                        return;
                    }
                    // Success here always passes an empty token, so this path leaves the app with
                    // authentication Unset.
                    TestWebServiceAvailabilitySucceeded(currentAddress, "", webServiceMethod);
                },
                (errorMessage) =>
                {
                    BelnonoWebBrowser.ExecuteScript("showMessage('" + CreateBase64StringMessage("general.testingConnectionDeprecated") + "')");
                });
        }

        /// <summary>
        /// The input fields are disabled for the duration of the request and re-enabled first thing
        /// in the callback, whatever the outcome. Any non-empty Message is shown in the login area,
        /// even when authentication succeeded.
        /// </summary>
        internal void ProcessManualAuthentication(string userName, string password)
        {
            LogInfo("Processing manual authentication.");

            BelnonoWebBrowser.ExecuteScript("$('#pUserName,#pPassword').prop('disabled', true);");

            WebServiceWrapper.Authenticate(userName, password,
            (authenticationResult) =>
            {
                BelnonoWebBrowser.ExecuteScript("$('#pUserName,#pPassword').prop('disabled', false);");

                if (authenticationResult.Success)
                {
                    // The method is set before the token is stored and the URL is built, so
                    // GetBelnonoApiAccessToken returns this token from here on.
                    Settings.AuthenticationMethod = Belnono.AuthenticationMethod.Belnono;
                    IdentityToken = authenticationResult.AuthenticationToken;
                    string url = GetBelnonoRedirectUrl();

                    PrepareCookies(() =>
                    {
                        // The URL travels Base64 encoded and is decoded by atob in the page before
                        // navigating.
                        BelnonoWebBrowser.ExecuteScript("document.location.href = atob('" + System.Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(url)) + "')");
                    });
                }
                else
                {
                    LogInfo("No result to log.");
                }

                if (authenticationResult.Message != "")
                {
                    // Show error message.
                    BelnonoWebBrowser.ExecuteScript("$('#loginMessage').text(atob('" + System.Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(authenticationResult.Message)) + "'));");
                    LogInfo("Failed to authenticate: " + authenticationResult.Message);
                }
                else
                {
                    LogInfo("No error message to log.");
                }
            });
        }

        internal void ProcessManualLogin(string webAddress)
        {
            LogInfo("Processing manual login.");

            byte[] base64EncodedBytes = System.Convert.FromBase64String(webAddress);
            webAddress = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);

            string firstTry = "";

            if (Uri.IsWellFormedUriString(webAddress, UriKind.Absolute))
            {
                // Web address starts with a valid scheme.
                firstTry = webAddress;
            }
            else if (!webAddress.ToLower().StartsWith("http://") && !webAddress.ToLower().StartsWith("https://"))
            {
                // Web address doesn't start with a valid scheme. Adding https:// will probably fix it.
                string secondTry = "https://" + webAddress;

                if (Uri.IsWellFormedUriString(secondTry, UriKind.Absolute))
                {
                    firstTry = secondTry;
                }
            }

            // Only one address is tested on this path, so a failure goes straight to the
            // invalid-address error.
            if (firstTry != "")
            {
                Settings.ResetWebAppLink();
                TestWebServiceAvailability(new List<string>() { firstTry });
            }
            else
            {
                LogInfo("Failed to process manual login. The address is malformed.");
                BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.invalidAddress") + "')");
            }
        }

        /// <summary>
        /// After decoding, the code is lowercased and only its leading run of letters, digits and
        /// '-' is kept. Reading stops at the first other character, so "MyCo 123" yields "myco".
        /// </summary>
        internal void ProcessDownloadCodeLogin(string downloadCode)
        {
            LogInfo("Processing Belnono code login.");

            byte[] base64EncodedBytes = System.Convert.FromBase64String(downloadCode);
            downloadCode = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);

            LogInfo("Download code received: " + downloadCode);

            string code = "";
            foreach (char codeCharacter in downloadCode.ToLower())
            {
                if ("abcdefghijklmnopqrstuvwxyz0123456789-".IndexOf(codeCharacter) == -1)
                {
                    // Stop reading characters.
                    break;
                }

                code = code + codeCharacter.ToString();
            }

            // Empty whenever the very first character is outside the allowed set. Leading spaces
            // are not skipped, so " abc" fails here.
            if (code.Trim() == "")
            {
                LogInfo("Failed to process download code login. The code is malformed (it can only contain valid url characters).");
                BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.invalidAddress") + "')");
                return;
            }

            LogInfo("Belnono code extracted from download code: " + code);

            // Two regional hosts built from the code, tried in this order by
            // TestWebServiceAvailability.
            List<string> addresses = new List<string>(new string[] { "https://" + code + ".workspace-nl.example", "https://" + code + ".workspace-eu.example" });

            LogInfo("Testing the following addresses: " + String.Join(", ", addresses.ToArray()));

            Settings.ResetWebAppLink();
            Settings.UseBelnonoCloud = true;

            TestWebServiceAvailability(addresses);
        }

        /// <summary>
        /// parameters is the query text after '?'. A "login" key takes precedence over "token". The
        /// login path tests the address and then starts the app with an empty token, so
        /// authentication becomes Unset. The token path passes the token on to be registered.
        /// </summary>
        protected void ExecuteTokenValidation(string url, string parameters)
        {
            certificateIssue = false;

            currentUrl = url;
            currentParameters = parameters;

            var parameterCollection = Helpers.ParseQueryString(parameters);

            if (parameterCollection.ContainsKey("login"))
            {
                LogInfo("Logging in using login key.");

                string loginKey = parameterCollection["login"];

                // Only the login path checks that the address is absolute and well formed before
                // testing it; the token path tests the address as given.
                if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                {
                    BelnonoWebBrowser.ExecuteScript("showTestingConnection('" + CreateBase64StringMessage(url) + "')");

                    WebServiceWrapper.TestWebServiceAvailability(url,
                        (succeeded, webServiceMethod, errorMessage) =>
                        {
                            if (!succeeded)
                            {
                                BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showTestingConnectionError('" + CreateBase64StringMessage(errorMessage) + "')");
                                return;
                            }
                            TestWebServiceAvailabilitySucceeded(url, "", webServiceMethod);
                        },
                        (errorMessage) =>
                        {
                            BelnonoWebBrowser.ExecuteScript("showMessage('" + CreateBase64StringMessage("general.testingConnectionDeprecated") + "')");
                        });
                }
                else
                {
                    BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showTestingConnectionError('" + CreateBase64StringMessage("general.invalidAddress") + "')");
                }
            }
            else if (parameterCollection.ContainsKey("token"))
            {
                LogInfo("Logging in using identity token.");

                BelnonoWebBrowser.ExecuteScript("showTestingConnection('" + CreateBase64StringMessage(url) + "')");

                WebServiceWrapper.TestWebServiceAvailability(url,
                    (succeeded, webServiceMethod, errorMessage) =>
                    {
                        if (!succeeded)
                        {
                            BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showTestingConnectionError('" + CreateBase64StringMessage(errorMessage) + "')");
                            return;
                        }
                        TestWebServiceAvailabilitySucceeded(url, parameterCollection["token"], webServiceMethod);
                    },
                    (errorMessage) =>
                    {
                        BelnonoWebBrowser.ExecuteScript("showMessage('" + CreateBase64StringMessage("general.testingConnectionDeprecated") + "')");

                    });
            }
            else
            {
                LogInfo("QR-code incorrect (no token and login parameter), cannot login.");
                BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.incorrectQrCode") + "')");
            }
        }

        /// <summary>
        /// Works in two stages. It first tests the address and stores the detected method in
        /// Settings. It then redeems the request token for an identity token and starts the app
        /// with it. The redeem callback reads the method back from Settings, which is why it is
        /// stored before redeeming.
        /// </summary>
        protected void RedeemIdentityToken(string url, string requestToken, bool allowInsecureCertificates = false)
        {
            Settings.ResetWebAppLink();
            Settings.UseBelnonoCloud = true;

            certificateIssue = false;

            currentUrl = url;
            currentParameters = requestToken;

            WebServiceWrapper.TestWebServiceAvailability(currentUrl,
                (succeeded, webServiceMethod, errorMessage) =>
                {
                    if (!succeeded)
                    {
                        BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.invalidAddress") + "')");
                        return;
                    }

                    Settings.WebServiceMethodToUse = webServiceMethod;
                    LogInfo("Redeeming identity token for " + currentUrl + ".");

                    BelnonoWebBrowser.ExecuteScript("showTestingConnection('" + CreateBase64StringMessage(currentUrl) + "')");

                    WebServiceWrapper.RedeemIdentityToken(currentUrl, requestToken,
                        (redeemSucceeded, token, redeemErrorMessage) =>
                        {
                            if (!redeemSucceeded)
                            {
                                // Attempt to translate message.
                                if (this.Language.GeneralStringExists(redeemErrorMessage))
                                {
                                    redeemErrorMessage = Language.LoadGeneralString(redeemErrorMessage);
                                }

                                BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showTestingConnectionError('" + CreateBase64StringMessage(redeemErrorMessage) + "')");
                                return;
                            }

                            TestWebServiceAvailabilitySucceeded(currentUrl, token, Settings.WebServiceMethodToUse);
                        }
                    );
                },
                (errorMessage) =>
                {
                    BelnonoWebBrowser.ExecuteScript("showMessage('" + CreateBase64StringMessage("general.invalidAddress") + "')");
                });
        }

        /// <summary>
        /// Everything inside the scan callback is wrapped in one try block. Bad Base64, invalid
        /// JSON, a null Code, or an exception thrown before ExecuteTokenValidation or
        /// RedeemIdentityToken goes asynchronous all end in the incorrect-QR-code error.
        /// </summary>
        internal void ProcessQrLogin()
        {
            LogInfo("Processing QR login.");

            ScanQrCode(
                (success, result) =>
                {
                    try
                    {
                        LogInfo("Returned from scanning QR-code.");

                        if (success)
                        {
                            // QR codes come in 2 flavors: A regular URL (with GET arguments). Or a base64 encoded JSON string.
                            // First, determine which kind of QR-code we're dealing with.

                            byte[] base64EncodedBytes = System.Convert.FromBase64String(result);
                            string scannedText = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);

                            // The check is case-insensitive and only looks at the first four
                            // characters, so any text starting with "http" takes the URL route.
                            if (scannedText.ToLower().StartsWith("http"))
                            {
                                // Downloaded data is a URL.

                                string[] urlDecoded = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length).Split('?');

                                LogInfo("Successfully scanned QR-code: " + urlDecoded[0]);

                                // Exactly one '?' is required. A URL with no query, or with a
                                // second '?', splits into a different number of parts and is
                                // rejected.
                                if (urlDecoded.Length == 2)
                                {
                                    ExecuteTokenValidation(urlDecoded[0], urlDecoded[1]);
                                }
                                else
                                {
                                    LogInfo("QR-code incorrect (incorrect number of parameters), cannot login.");
                                    BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.incorrectQrCode") + "')");
                                }
                            }
                            else
                            {
                                // Downloaded data is base64 according to specs. Here, we deserialize the JSON as it contains relevant data for us.
                                var requestToken = Newtonsoft.Json.JsonConvert.DeserializeObject<IdentityTokenRequest>(scannedText);

                                // Filtered like a download code but without lowercasing, so an
                                // uppercase first character stops reading at once and leaves the
                                // host label empty.
                                string firstPart = "";
                                foreach (char codeCharacter in requestToken.Code)
                                {
                                    if ("abcdefghijklmnopqrstuvwxyz0123456789-".IndexOf(codeCharacter) == -1)
                                    {
                                        // Stop reading characters.
                                        break;
                                    }

                                    firstPart = firstPart + codeCharacter.ToString();
                                }

                                // The region text from the request selects which regional host is
                                // used.
                                string url = "https://" + firstPart + ".workspace-" + requestToken.GetIdentityTokenRequestRegionAsString() + ".example";

                                RedeemIdentityToken(url, requestToken.Token);
                            }
                        }
                        else
                        {
                            LogInfo("QR-code incorrect (failed to scan QR-code), cannot login.");
                            BelnonoWebBrowser.ExecuteScript("hideMessages(); restoreLoginMethods();");
                        }
                    }
                    catch (Exception exception)
                    {
                        LogError("Failed to parse QR-code (it's probably malformed). Data: " + result + ", error: " + exception.Message, exception);

                        // Data could not be decrypted, or not deserialized. The scanned QR-code was just not for Belnono.
                        BelnonoWebBrowser.ExecuteScript("restoreLoginMethods(); showError('" + CreateBase64StringMessage("general.incorrectQrCode") + "')");
                    }
                });
        }

        /// <summary>
        /// The order matters. Initialize runs first. A stored non-blank token with authentication
        /// Unset is promoted to Belnono. WebServiceWrapper and the browser are then initialized
        /// before any navigation. Without a configured server address, the local login-choice page
        /// is shown instead.
        /// </summary>
        public void Start(string page)
        {
            LogInfo("--- Starting Belnono App version " + Helpers.CurrentVersion + ".");

            Initialize();

            if (!String.IsNullOrWhiteSpace(IdentityToken))
            {
                if (Settings.AuthenticationMethod == AuthenticationMethod.Unset)
                {
                    Settings.AuthenticationMethod = AuthenticationMethod.Belnono;
                }
            }

            WebServiceWrapper.Initialize(this);

            BelnonoWebBrowser = GetBelnonoWebBrowser();
            BelnonoWebBrowser.Initialize(this);

            if (!String.IsNullOrWhiteSpace(Settings.BelnonoUrl))
            {
                BelnonoWebBrowser.Browse(GetBelnonoRedirectUrl(page));
            }
            else
            {
                BelnonoWebBrowser.BrowseLocal("html/choose_login_method.html");
            }
        }

        /// <summary>
        /// Requires Start to have run, because it uses BelnonoWebBrowser and always goes to the
        /// default page.
        /// </summary>
        public void RetryConnection()
        {
            BelnonoWebBrowser.Browse(GetBelnonoRedirectUrl());
        }

        /// <summary>
        /// Builds the start URL from Settings.BelnonoUrl. For base "X/": the REST method on a phone
        /// gives "X/app/?v=&lt;ticks&gt;" and ignores page; the other method on a phone with page
        /// null gives "X/mobile/activities.awp". Tablets drop the "/app/?v=" or "/mobile" part. The
        /// ticks value changes on every call, so each REST URL differs.
        /// </summary>
        protected string GetBelnonoRedirectUrl(string page = null)
        {
            string language = GetCultureInfo().TwoLetterISOLanguageName.ToUpper();
            if (language != "NL" && language != "EN" && language != "DE" && language != "FR" && language != "HU" && language != "PL")
                language = "EN";

            if (page == null)
            {
                page = "activities.awp";
            }

            // TrimEnd removes every trailing slash, so "X//" and "X/" both become "X" before a
            // path is added.
            string url = Settings.BelnonoUrl.TrimEnd('/');

            if (Settings.WebServiceMethodToUse == WebServiceMethod.Rest)
            {
                url = url + (IsTabletDevice ? "" : "/app/?v=" + DateTime.Now.Ticks);
            }
            else
            {
                // WebService method.
                url = url + (IsTabletDevice ? "" : "/mobile") + "/" + page;
            }

            return url;
        }

        /// <summary>
        /// The token and method are stored first. The subclass then unregisters the Firebase token,
        /// and only in that completion is IdentityTokenRegistered called with the new token.
        /// </summary>
        internal void RegisterIdentityToken(string identityToken)
        {
            IdentityToken = identityToken;
            Settings.AuthenticationMethod = AuthenticationMethod.Belnono;

            // Remove Firebase token from other identity token and then register Firebase token with new Identity Token.
            UnregisterFirebaseToken(() =>
            {
                IdentityTokenRegistered(identityToken);
            });
        }
    }
}
