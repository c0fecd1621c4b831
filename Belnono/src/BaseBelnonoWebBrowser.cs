using Belnono.NativeComms;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Xamarin.Essentials;

namespace Belnono
{

    /// <summary>
    /// Shared logic for the embedded web view. Subclasses supply page loading, script injection and
    /// history clearing. This class rewrites known pages after they finish loading and decides, for
    /// each navigation request passed to OnCanNavigateTo, whether the web view loads it or the app
    /// handles it natively.
    /// </summary>
    public abstract class BaseBelnonoWebBrowser
    {
        /// <summary>
        /// Set only by Initialize. Nearly every handler below dereferences it, so Initialize must
        /// run before any navigation callback reaches this class.
        /// </summary>
        protected BaseBelnonoApp BelnonoApp;

        /// <summary>
        /// Loads pages packaged with the app. OnLoadError uses it for html/error.html, and the
        /// belnono:browseLocal command uses it for a decoded relative path.
        /// </summary>
        public abstract void BrowseLocal(string url);
        public abstract void Browse(string url);

        /// <summary>
        /// Reached only through the public ExecuteScript wrapper. Each platform decides how the
        /// JavaScript string runs in the current page.
        /// </summary>
        protected abstract void InjectScript(string script);

        public abstract void ClearHistory();

        /// <summary>
        /// Overrides should call this base method, because BelnonoApp is assigned nowhere else in
        /// this class.
        /// </summary>
        public virtual void Initialize(BaseBelnonoApp belnonoApp)
        {
            this.BelnonoApp = belnonoApp;
        }

        /// <summary>
        /// Each block tests a substring of the lowercased URL, so matching ignores case and a query
        /// string does not stop a match. For example, ".../Login.awp?x=1" triggers the login block.
        /// The blocks are independent ifs, so one URL can inject more than one script. The injected
        /// scripts assume the page already defines jQuery's $.
        /// </summary>
        public virtual void OnNavigationCompleted(string url)
        {
            // On the packaged error page the logout button is hidden only when the app runs with
            // forced default settings.
            if (url.ToLower().Contains("error.html"))
            {
                if (this.BelnonoApp.UsingForcedDefaultSettings)
                {
                    // Hide the logout button
                    ExecuteScript(@"
                        $('#btnLogout').hide();
                    ");
                }
            }

            if (url.ToLower().Contains("organizations.awp") || url.ToLower().Contains("contact.awp"))
            {
                // Inject download functions: we overwrite the functions that the html calls to open the download url.
                ExecuteScript(@"
                    downloadAttachment = function(filename) {
                      var url = ""download_file.awp?filename="" + filename + ""&mode=MFCP"";
                      document.location.href = url;
                    };
                    downloadMimeAttachment = function(filename) {
                      var url = ""http://belnono:downloadFile:download_file.awp?filename="" + filename + ""&correspondenceId="" + correspondenceId + ""&mode=CORRESP"";
                      document.location.href = url;
                    };
                ");
            }

            // After a 50 ms delay, the login form's submit is redirected to
            // belnono:authenticate:<base64 user>:<base64 password>. Base64 output never contains
            // ':', so the split in OnCanNavigateTo yields exactly four parts. The cancel button
            // navigates to belnono:logout, and the auto-login box is forced on and its row hidden.
            // The stored user name is escaped backslashes first, then quotes, so O'Neil becomes
            // O\'Neil inside the single-quoted JS string without the added backslash being
            // doubled. A null user name interpolates as empty, which leaves the field blank and
            // the password unfocused.
            if (url.ToLower().Contains("login.awp"))
            {
                ExecuteScript($@"
                    setTimeout(function() {{ 
                        $('#FormLogin')
		                    .removeAttr('onsubmit')
		                    .submit(function(event) {{
			                    event.preventDefault();
			                    if (!checkLocalStorage())
				                    return;
                                document.location.href = 'belnono:authenticate:' + btoa($('#pUsername').val()) + ':' + btoa($('#pPassword').val());
                            }});

                        $('#btnCancel').remove();
                        $('input[type=submit]')
                            .after('<input type=""button"" class=""button"" id=""btnCancel"" value=""Annuleren"" onclick=""document.location.href = \'belnono:logout\'"" style=""position: relative; top: 1px;"">');

                        $('#btnCancel').val('{BelnonoApp.Language.LoadGeneralString("cancel")}');
                        $('#pUsername').val('{Settings.UserName?.Replace("\\", "\\\\").Replace("'", "\\'")}');
                        if ($('#pUsername').val() != """")
                            $('#pPassword').focus();
                        $('#chkAutoLogin').prop('checked', true).closest('tr').hide();
                    }}, 50);
                ");
            }

            // Redefines the cookie helpers. eraseCookie passes days = -1, which is truthy, so
            // createCookie sets an expiry one day in the past and the browser drops the cookie.
            // logoutFromBelnono posts logout.ajax, erases three cookies, then navigates to
            // belnono:logout. The row edits depend on order: both earlier selectors find their
            // rows through the removePersonalData link, so removing that row has to come last.
            if (url.ToLower().Contains("settings.awp"))
            {
                ExecuteScript($@"
                    createCookie = function(name, value, days) {{
                        if (days) {{
		                    var date = new Date();
		                    date.setTime(date.getTime() + (days * 24 * 60 * 60 * 1000));
		                    var expires = ""; expires="" + date.toGMTString();
	                    }}
	                    else
                            var expires = """";

                        document.cookie = name + ""="" + value + expires + ""; path=/"";
                    }};
                    eraseCookie = function(cookieName) {{
                        createCookie(cookieName,"""",-1);
                    }};
                    logoutFromBelnono = function () {{
                        $.post(""logout.ajax"", function() {{
                            console.log(""Erasing local cookies."");
                            eraseCookie(""language"");
                            eraseCookie(""ASP.NET_SessionId"");
                            eraseCookie(""securityToken"");
                            console.log(""Erased cookies, logging out."");
                            document.location.href = ""belnono:logout"";
                        }});
                    }};
                    setTimeout(function() {{ 
                        enableNotifications = function() {{
                            $('#disableNotifications').removeClass('selected');
                            $('#enableNotifications').addClass('selected');
                            document.location.href = 'belnono:enableNotifications';
                        }};
                        disableNotifications = function() {{
                            $('#disableNotifications').addClass('selected');
                            $('#enableNotifications').removeClass('selected');
                            document.location.href = 'belnono:disableNotifications';
                        }};
                        showLog = function() {{
                            document.location.href = 'belnono:browseLocal:' + btoa('html/show_log.html');
                        }}


                        $('a[href=""javascript:removePersonalData();""]')
                            .closest('tr')
                            .next()
                            .find('a')
                            .attr('href', 'javascript:logoutFromBelnono()');

                        $('a[href=""javascript:removePersonalData();""]')
                            .closest('tr')
                            .after('<tr><td style=""width: 100px;"">Log</td><td><a id=""showLog"" class=""link-as-button"" href=""javascript:showLog();"">{BelnonoApp.Language.LoadGeneralString("showLogFile")}</a></td></tr>');

                        /*
                        $('a[href=""javascript:removePersonalData();""]')
                            .closest('tr')
                            .after('<tr><td style=""width: 100px;"">Notificaties</td><td><a id=""enableNotifications"" class=""font-size link-as-button {(Settings.EnableNotifications ? "selected" : "")} "" data-value=""medium"" href=""javascript:enableNotifications();"">Aan</a><a id=""disableNotifications"" class=""font-size link-as-button {(!Settings.EnableNotifications ? "selected" : "")}"" data-value=""large"" href=""javascript:disableNotifications();"">Uit</a></td></tr>');
                        */

                        $('a[href=""javascript:removePersonalData();""]')
                            .closest('tr')
                            .remove();
                    }}, 50);

                ");
            }

            if (url.ToLower().Contains("view_correspondence.awp"))
            {
                ExecuteScript(@"
                    setTimeout(function() { 
                        $('a[target=""_blank""]').each(function() {
                            $(this)
                                .removeAttr('target')
                                .attr('href', 'http://belnono:downloadFile:' + $(this).attr('href'));
                        });
                        $('a[href=""javascript:window.close()""]')
                            .attr('href', 'javascript:window.history.back();');
                    });
                ");
            }
        }

        /// <summary>
        /// Logs the failure and shows the packaged error page. Once that page loads,
        /// OnNavigationCompleted sees "error.html" and may hide the logout button.
        /// </summary>
        public virtual void OnLoadError(int code, WebViewLoadErrorType loadErrorType)
        {
            BelnonoApp.LogInfo($"Failed to navigate. Showing error screen. Code: {code}, Type: {loadErrorType}");

            this.BrowseLocal(@"html/error.html");
        }

        public virtual bool OnCanNavigateTo(string url)
        {
            BelnonoApp.LogInfo($"Navigating to: {url}");

            // A fresh helper is created per request. Resolve and Reject on this same instance
            // answer the command the page sent.
            var nativeCommsHelper = new NativeCommsHelper(BelnonoApp);
            // Every branch inside this block returns false, so a recognised native command is
            // never loaded as a page, including unknown commands.
            if (nativeCommsHelper.IsNativeCommsCommand(url))
            {
                var command = nativeCommsHelper.GetCommand(url);

                if (command == "getPageIntent")
                {
                    // GetPageIntent fills pageIntent through an out parameter, and the result is
                    // sent back unchanged to the page.
                    var getPageIntentCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsGetPageIntentRequest>(url);

                    BelnonoApp.GetPageIntent(out var pageIntent);
                    nativeCommsHelper.Resolve(getPageIntentCommand, pageIntent);

                    return false;
                }

                if (command == "changeSetting")
                {
                    // Each setting name is compared after lowercasing both sides, so "textzoom"
                    // and "TEXTZOOM" both select the text zoom branch.
                    var changeSettingsCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsChangeSettingRequest>(url);

                    // CHANGE TEXT ZOOM
                    if (changeSettingsCommand.ChangeSettingData.Name.ToLower() == "TextZoom".ToLower())
                    {
                        // Only whole integers parse. "120" is stored, applied to the view and
                        // resolved, while "1.5" or "abc" is rejected with the raw value in the
                        // error text.
                        if (Int32.TryParse(changeSettingsCommand.ChangeSettingData.Value, out var textZoom))
                        {
                            Settings.TextZoom = textZoom;
                            BelnonoApp.ChangeTextSize(textZoom);
                            nativeCommsHelper.Resolve(changeSettingsCommand, null);
                        }
                        else
                        {
                            nativeCommsHelper.Reject(changeSettingsCommand, new { Error = $"Failed to parse value: {changeSettingsCommand.ChangeSettingData.Value}" });
                        }
                    }

                    // CHANGE NOTIFICATIONS
                    if (changeSettingsCommand.ChangeSettingData.Name.ToLower() == "PushNotifications".ToLower())
                    {
                        // Boolean.TryParse accepts "true" or "False" in any case. "1" or "yes"
                        // fails and is rejected with the raw value.
                        if (Boolean.TryParse(changeSettingsCommand.ChangeSettingData.Value, out var enabled))
                        {
                            // Disabling runs the REST call on the thread pool with the current API
                            // token. A successful result is resolved back on the main thread.
                            if (!enabled)
                            {
                                Task.Run(async () =>
                                {
                                    BelnonoApp.LogInfo("Unregistering firebase token.");
                                    var unregisterResult = await new BelnonoRestWrapper()
                                    {
                                        BaseUrl = Settings.BelnonoUrl,
                                        BearerToken = BelnonoApp.GetBelnonoApiAccessToken()
                                    }.UnregisterFirebaseToken();

                                    if (unregisterResult)
                                    {
                                        BelnonoApp.LogInfo($"Firebase token registration result: {unregisterResult}");
                                        MainThread.BeginInvokeOnMainThread(() =>
                                        {
                                            nativeCommsHelper.Resolve(changeSettingsCommand, null);
                                        });
                                    }
                                    else
                                    {
                                        nativeCommsHelper.Reject(changeSettingsCommand, null);
                                    }
                                });
                            }
                            else
                            {
                                // Completion callback handed to the app call below. When invoked,
                                // it reports the current access token to the app, then resolves
                                // the command on the main thread.
                                void OnRegistrationSuccess()
                                {
                                    BelnonoApp.IdentityTokenRegistered(BelnonoApp.GetBelnonoApiAccessToken());
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        nativeCommsHelper.Resolve(changeSettingsCommand, null);
                                    });
                                }

                                // Runs the app call on the thread pool instead of the thread that
                                // delivered the navigation callback.
                                Task.Run(() =>
                                {
                                    BelnonoApp.UnregisterFirebaseToken(OnRegistrationSuccess);
                                });
                            }
                        }
                        else
                        {
                            nativeCommsHelper.Reject(changeSettingsCommand, new { Error = $"Failed to parse value: {changeSettingsCommand.ChangeSettingData.Value}" });
                        }
                    }

                    // CHANGE NAVIGATION APP
                    if (changeSettingsCommand.ChangeSettingData.Name.ToLower() == "PinnedNavigationApp".ToLower())
                    {
                        // The value is stored verbatim with no validation and resolved at once.
                        Settings.PinnedNavigationApp = changeSettingsCommand.ChangeSettingData.Value;
                        nativeCommsHelper.Resolve(changeSettingsCommand, null);
                    }

                    return false;
                }

                if (command == "changeActionMode")
                {
                    var changeActionModeCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsChangeActionModeRequest>(url);
                    // The enabled flag from the request is passed straight to the app before the
                    // command is resolved.
                    BelnonoApp.ChangeActionMode(changeActionModeCommand.ChangeActionModeData.Enabled);
                    nativeCommsHelper.Resolve(changeActionModeCommand, null);

                    return false;
                }

                if (command == "getAppSettings")
                {
                    var getAppSettingsCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsGetAppSettingsRequest>(url);
                    // Snapshot of current settings. Version goes through Int32.Parse, so
                    // CurrentVersion must be a plain integer string. WebServiceMethodToUse is sent
                    // as its name, and the full log text is included in the reply.
                    nativeCommsHelper.Resolve(getAppSettingsCommand, new
                    {
                        Version = Int32.Parse(Helpers.CurrentVersion),
                        PinnedNavigationApp = Settings.PinnedNavigationApp,
                        TextZoom = Settings.TextZoom,
                        BelnonoUrl = Settings.BelnonoUrl,
                        CloudEnabled = Settings.UseBelnonoCloud,
                        WebServiceMethodToUse = Settings.WebServiceMethodToUse.ToString(),
                        UseDeprecatedWebService = Settings.UseDeprecatedWebService,
                        Log = BelnonoApp.GetFullLog()
                    });

                    return false;
                }

                if (command == "downloadAttachment")
                {
                    // The attachment type in the request chooses which REST download to start. All
                    // of them report back through DownloadCompleted.
                    var downloadFileCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsDownloadFileRequest>(url);

                    var restWrapper = new BelnonoRestWrapper
                    {
                        BaseUrl = Settings.BelnonoUrl,
                        BearerToken = BelnonoApp.GetBelnonoApiAccessToken()
                    };

                    // The bearer token itself is never logged, only whether one is present.
                    BelnonoApp.LogInfo($"Base url: {restWrapper.BaseUrl}");
                    BelnonoApp.LogInfo($"Bearer token: {(string.IsNullOrEmpty(restWrapper.BearerToken) ? "none" : "present")}");

                    BelnonoApp.LogInfo($"Downloading attachment with type: {downloadFileCommand.DownloadFileData.AttachmentType}, " +
                                      $"Filename: {downloadFileCommand.DownloadFileData.Filename}, " +
                                      $"Id: {downloadFileCommand.DownloadFileData.Id}, " +
                                      $"Url: {downloadFileCommand.DownloadFileData.Url}.");


                    // Shared completion for every attachment type. On success the stream is stored
                    // and the reply carries the full path, its directory and its file name. For
                    // example, "/files/a.pdf" gives Directory "/files" and RelativeFilename
                    // "a.pdf". The try/catch covers exceptions thrown synchronously by StoreFile.
                    // A failed download rejects with the wrapper's error message.
                    void DownloadCompleted(bool result, System.IO.Stream fileData, string filename, string errorMessage)
                    {
                        if (result)
                        {
                            try
                            {
                                BelnonoApp.LogInfo("Downloading succeeded, storing file.");
                                BelnonoApp.StoreFile(fileData, filename, (storeResult, storeFilename, storeErrorMessage) =>
                                {
                                    if (storeResult)
                                    {
                                        BelnonoApp.LogInfo($"File successfully stored at '{storeFilename}'.");
                                        nativeCommsHelper.Resolve(downloadFileCommand, new
                                        {
                                            Filename = storeFilename,
                                            Directory = System.IO.Path.GetDirectoryName(storeFilename),
                                            RelativeFilename = System.IO.Path.GetFileName(storeFilename)
                                        });
                                    }
                                    else
                                    {
                                        BelnonoApp.LogInfo($"Failed to store file! Error: {storeErrorMessage}.");
                                        nativeCommsHelper.Reject(downloadFileCommand, new { Error = storeErrorMessage });
                                    }
                                });
                            }
                            catch (Exception e)
                            {
                                BelnonoApp.LogInfo($"Failed to download attachment (with exception), message: {e.Message}.");
                                nativeCommsHelper.Reject(downloadFileCommand, new { Error = e.Message });
                            }
                        }
                        else
                        {
                            BelnonoApp.LogInfo($"Failed to download attachment (no exception), message: {errorMessage}.");
                            nativeCommsHelper.Reject(downloadFileCommand, new { Error = errorMessage });
                        }
                    }

                    // Each type sends different request fields. correspondence uses both Id and
                    // Filename, mpm uses only Filename, custom uses only Url, and the rest use Id.
                    // A type not listed here matches no case, so no download starts.
                    switch (downloadFileCommand.DownloadFileData.AttachmentType)
                    {
                        case "correspondence":
                            restWrapper.DownloadCorrespondenceAttachment(downloadFileCommand.DownloadFileData.Id, downloadFileCommand.DownloadFileData.Filename, DownloadCompleted);
                            break;
                        case "organization":
                            restWrapper.DownloadOrganizationAttachment(downloadFileCommand.DownloadFileData.Id, DownloadCompleted);
                            break;
                        case "contact":
                            restWrapper.DownloadContactAttachment(downloadFileCommand.DownloadFileData.Id, DownloadCompleted);
                            break;
                        case "object":
                            restWrapper.DownloadObjectAttachment(downloadFileCommand.DownloadFileData.Id, DownloadCompleted);
                            break;
                        case "activity":
                            restWrapper.DownloadActivityAttachment(downloadFileCommand.DownloadFileData.Id, DownloadCompleted);
                            break;
                        case "sales":
                            restWrapper.DownloadSalesAttachment(downloadFileCommand.DownloadFileData.Id, DownloadCompleted);
                            break;
                        case "mpm":
                            restWrapper.DownloadMpmAttachment(downloadFileCommand.DownloadFileData.Filename, DownloadCompleted);
                            break;
                        case "custom":
                            restWrapper.DownloadCustomAttachment(downloadFileCommand.DownloadFileData.Url, DownloadCompleted);
                            break;
                    }

                    return false;
                }

                if (command == "login")
                {
                    // Builds credentials from the page's login data, including the TOTP code and
                    // version, and authenticates against the configured base URL without a bearer
                    // token.
                    var loginCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsLoginRequest>(url);

                    var restWrapper = new BelnonoRestWrapper();
                    restWrapper.BaseUrl = Settings.BelnonoUrl;
                    var credentials = new BelnonoApiCredentialsModel()
                    {
                        Password = loginCommand.LoginData.Password,
                        Totp = loginCommand.LoginData.Totp,
                        Username = loginCommand.LoginData.Username,
                        Version = loginCommand.LoginData.Version
                    };
                    restWrapper.Authenticate(credentials, (authenticationResult) =>
                    {
                        if (!authenticationResult.Success)
                        {
                            // On failure the page receives the whole authentication result object
                            // as the rejection payload.
                            nativeCommsHelper.Reject(loginCommand, authenticationResult);
                        }
                        else
                        {
                            // Double quotes are stripped from the token, so a JSON-quoted value
                            // like "abc" becomes abc before it is registered.
                            var accessToken = authenticationResult.AuthenticationToken.Replace("\"", "");
                            BelnonoApp.RegisterIdentityToken(accessToken);
                            // The command is resolved only after PrepareCookies calls back and the
                            // cookies have been flushed.
                            BelnonoApp.PrepareCookies(() =>
                            {
                                BelnonoApp.FlushCookies();
                                nativeCommsHelper.Resolve(loginCommand, null);
                            });
                        }
                    });

                    return false;
                }

                if (command == "openStoredFile")
                {
                    var openStoredFileCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsOpenStoredFileRequest>(url);

                    // The file name comes from the request's DownloadFileData field. The command
                    // is resolved as soon as OpenStoredFile returns.
                    BelnonoApp.OpenStoredFile(openStoredFileCommand.DownloadFileData.Filename);
                    nativeCommsHelper.Resolve(openStoredFileCommand, null);

                    return false;
                }

                if (command == "getNavAppSupport")
                {
                    // The request is parsed on the thread pool, but the scheme probes run on the
                    // main thread through BeginInvokeOnMainThread.
                    Task.Run(() =>
                    {
                        var getSupportedNavAppsCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsGetSupportedNavAppsRequest>(url);

                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            var possibleApps = new Dictionary<string, string>()
                            {
                                {"apple-maps", "maps://"},
                                {"waze", "waze://"},
                                {"google-maps", "comgooglemaps://"}
                            };

                            var supportedApps = new List<string>();
                            // Each navigation app counts as supported when the launcher reports
                            // its URL scheme can be opened. If a probe throws, the loop stops, but
                            // apps found before the exception are still returned.
                            try
                            {
                                foreach (var navApp in possibleApps)
                                {
                                    if (await Launcher.CanOpenAsync(navApp.Value))
                                        supportedApps.Add(navApp.Key);
                                }
                            }
                            catch (Exception e)
                            {
                                BelnonoApp.LogError($"Opening navigation app failed: {e.Message}", e);
                            }

                            nativeCommsHelper.Resolve(getSupportedNavAppsCommand, new
                            {
                                SupportedApps = supportedApps
                            });
                        });
                    });

                    return false;
                }

                if (command == "openMap")
                {
                    var openMapCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsOpenMapRequest>(url);
                    // A ready-made URL takes priority and goes to the external browser. Without
                    // one, the map is opened from the structured fields on the main thread.
                    if (!string.IsNullOrEmpty(openMapCommand.OpenMapData.URL))
                    {
                        if (DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            //iOS 13 doesn't accept the use of maps.google.com as a URL to handle, so it has to be changed to maps.apple.com so iOS handles the URL and creates the correct direction route, which is the same as in android when using google maps as default maps app
                            openMapCommand.OpenMapData.URL = openMapCommand.OpenMapData.URL.Replace("maps.google.com", "maps.apple.com");
                        }
                        BelnonoApp.OpenUrlInExternalBrowser(openMapCommand.OpenMapData.URL);
                    }
                    else
                    {
                        Task.Run(() =>
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    var options = new MapLaunchOptions { Name = openMapCommand.OpenMapData.Name };
                                    // Requests with Version 2 or higher use the navigation app or
                                    // structured address fields. Version 1 or lower passes only
                                    // Destination as the street.
                                    if (openMapCommand.OpenMapData.Version > 1)
                                    {
                                        if (!String.IsNullOrWhiteSpace(openMapCommand.OpenMapData.NavigationApp))
                                        {
                                            var destination = Uri.EscapeDataString(openMapCommand.OpenMapData.Destination);
                                            string navAppurl = null;
                                            if (openMapCommand.OpenMapData.NavigationApp == "apple-maps")
                                            {
                                                navAppurl = "maps://http://maps.apple.com/?daddr=" + destination;
                                            }
                                            else if (openMapCommand.OpenMapData.NavigationApp == "google-maps")
                                            {
                                                navAppurl = "comgooglemaps://?daddr=" + destination;
                                            }
                                            else if (openMapCommand.OpenMapData.NavigationApp == "waze")
                                            {
                                                navAppurl = "waze://?navigate=yes&q=" + destination;
                                            }
                                            await Launcher.OpenAsync(navAppurl);
                                        }
                                        else
                                        {
                                            Location location = null;
                                            // A location is attached only when both coordinates
                                            // are present. One coordinate alone leaves the
                                            // placemark with address fields only.
                                            if (openMapCommand.OpenMapData.Latitude != null && openMapCommand.OpenMapData.Longitude != null)
                                            {
                                                location = new Location
                                                {
                                                    Latitude = openMapCommand.OpenMapData.Latitude.Value,
                                                    Longitude = openMapCommand.OpenMapData.Longitude.Value
                                                };
                                            }

                                            var placemark = new Placemark
                                            {
                                                CountryCode = openMapCommand.OpenMapData.Country,
                                                Locality = openMapCommand.OpenMapData.City,
                                                Thoroughfare = openMapCommand.OpenMapData.Street,
                                                Location = location,
                                            };

                                            await Map.OpenAsync(placemark, options);
                                        }
                                    }
                                    else
                                    {
                                        var placemark = new Placemark
                                        {
                                            Thoroughfare = openMapCommand.OpenMapData.Destination
                                        };

                                        await Map.OpenAsync(placemark, options);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any failure while building or launching the map is only
                                    // logged here.
                                    BelnonoApp.LogError($"Opening navigation app failed: {e.Message}", e);
                                }
                            });
                        });
                    }
                    
                    return false;
                }

                if (command == "updateAccessToken")
                {
                    var updateAccessTokenCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsUpdateAccessTokenRequest>(url);
                    // Only MSAL updates change settings. The encrypted identity token is cleared
                    // before the MSAL token is stored and the new API token is reported. Other
                    // methods are resolved with nothing changed.
                    if (updateAccessTokenCommand.UpdateAccessTokenData.AuthenticationMethod == "MSAL")
                    {
                        Settings.AuthenticationMethod = AuthenticationMethod.Microsoft;
                        Settings.EncryptedIdentityToken = string.Empty;
                        Settings.MsalAccessToken = updateAccessTokenCommand.UpdateAccessTokenData.AccessToken;
                        BelnonoApp.IdentityTokenRegistered(BelnonoApp.GetBelnonoApiAccessToken());
                    }
                    nativeCommsHelper.Resolve(updateAccessTokenCommand, null);

                    return false;
                }

                if (command == "getDeviceName")
                {
                    var getDeviceNameCommand = nativeCommsHelper.CreateNativeCommand<NativeCommsGetDeviceNameRequest>(url);
                    // Platform, model and device name are joined with single spaces into one
                    // string.
                    nativeCommsHelper.Resolve(getDeviceNameCommand, DeviceInfo.Platform + " " + DeviceInfo.Model + " " + DeviceInfo.Name);

                    return false;
                }

                // Fallback for unknown command names. It still parses the request so the rejection
                // reaches the right caller, and it reports the command name back.
                var cmd = nativeCommsHelper.CreateNativeCommand<NativeCommsDummyRequest>(url);
                nativeCommsHelper.Reject(cmd, new { Error = "COMMAND_NOT_FOUND", Command = command });

                return false;
            }

            // Diagnostics run on the thread pool, so the blocking Wait calls below do not block
            // the navigation callback. When they finish, the script calls the page's showLog() to
            // display the results.
            if (url.StartsWith("belnono:diagnostics"))
            {
                Task.Run(() =>
                {
                    HttpClient client = new HttpClient();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    BelnonoApp.LogInfo("Diagnostics:");

                    // Network access state is logged first, before any host is contacted.
                    var networkState = Connectivity.NetworkAccess;
                    BelnonoApp.LogInfo("  - Network state: " + networkState);

                    var testUrls = new List<String>();
                    testUrls.Add(Settings.BelnonoUrl);
                    testUrls.Add("https://www.google.com");
                    testUrls.Add("https://status.example");

                    foreach (var testUrl in testUrls)
                    {
                        BelnonoApp.LogInfo("  - Testing Belnono url: " + testUrl);

                        try
                        {
                            // A DNS lookup comes first. A failure, or a URL the Uri constructor
                            // cannot parse, jumps to the outer catch, skips the API test and logs
                            // the stack trace.
                            var hostEntry = Dns.GetHostEntry(new Uri(testUrl).Host);
                            BelnonoApp.LogInfo("  - Test successful, DNS is available.");

                            // TrimEnd avoids a double slash, so a base URL ending in "/" still
                            // yields ".../api/test".
                            var apiTestUrl = testUrl.TrimEnd('/') + "/api/test";
                            BelnonoApp.LogInfo("  - Testing rest api on " + apiTestUrl);

                            try
                            {
                                var task = client.GetAsync(apiTestUrl);
                                task.Wait();
                                // Only 200 OK logs the response body. Any other status logs just
                                // the status code.
                                if (task.Result.StatusCode == HttpStatusCode.OK)
                                {
                                    var readStringTask = task.Result.Content.ReadAsStringAsync();
                                    readStringTask.Wait();
                                    BelnonoApp.LogInfo("  - Rest api test successful. Content: " + readStringTask.Result);
                                }
                                else
                                {
                                    BelnonoApp.LogInfo("  - Rest api failed with http status: " + task.Result.StatusCode);
                                }
                            }
                            catch (Exception e)
                            {
                                BelnonoApp.LogInfo("  - Test failed: " + e.Message);
                            }
                        }
                        catch (Exception e)
                        {
                            BelnonoApp.LogInfo("  - Test failed: " + e.Message);
                            BelnonoApp.LogInfo("  - Stack: " + e.StackTrace);
                        }
                    }

                    BelnonoApp.LogInfo("Diagnostics completed.");

                    ExecuteScript(@"
                        showLog();
                    ");
                });

                return false;
            }

            // Expects exactly four colon-separated parts. For example,
            // "belnono:authenticate:YWI=:Yw==" splits into the scheme, the command, then the
            // base64 user and password.
            if (url.StartsWith("belnono:authenticate:"))
            {
                var split = url.Split(':');
                var encodedUserName = split[2];
                var encodedPassword = split[3];

                // The login page's btoa encodes each character as one Latin-1 byte.
                var data = Convert.FromBase64String(encodedUserName);
                var decodedUserName = Encoding.Latin1.GetString(data, 0, data.Length);
                data = Convert.FromBase64String(encodedPassword);
                var decodedPassword = Encoding.Latin1.GetString(data, 0, data.Length);

                BelnonoApp.ProcessManualAuthentication(decodedUserName, decodedPassword);

                return false;
            }

            if (url.StartsWith("belnono:logMessage"))
            {
                // The third segment is base64 of UTF-8 text, unlike the Latin-1 encoding used for
                // the credentials above.
                var encodedMessage = url.Split(':')[2];

                var data = Convert.FromBase64String(encodedMessage);
                var decodedMessage = Encoding.UTF8.GetString(data, 0, data.Length);

                BelnonoApp.LogInfo(decodedMessage);

                return false;
            }

            if (url.StartsWith("belnono:browseLocal"))
            {
                // The settings page's showLog sends btoa('html/show_log.html') here, which decodes
                // to that relative path.
                var encodedMessage = url.Split(':')[2];

                var data = Convert.FromBase64String(encodedMessage);
                var decodedMessage = Encoding.UTF8.GetString(data, 0, data.Length);

                // The page is loaded through the app's current browser instance rather than
                // calling BrowseLocal on this object directly.
                BelnonoApp.GetBelnonoWebBrowser().BrowseLocal(decodedMessage);

                return false;
            }

            if (url == "belnono:getLogContent")
            {
                var logContent = BelnonoApp.GetFullLog();
                // The log is base64-encoded so quotes or newlines in it cannot break the
                // single-quoted JS literal. The page decodes it with atob before passing it to
                // updateLogContent.
                ExecuteScript($"updateLogContent(atob('{Convert.ToBase64String(Encoding.UTF8.GetBytes(logContent))}'))");

                return false;
            }

            if (url == "belnono:sendLogAsMail")
            {
                var logContent = BelnonoApp.GetFullLog();
                BelnonoApp.SendEMail(logContent);

                return false;
            }

            // Sent by the enableNotifications function injected on the settings page. It only
            // updates the stored flag.
            if (url == "belnono:enableNotifications")
            {
                Settings.EnableNotifications = true;

                return false;
            }

            if (url == "belnono:disableNotifications")
            {
                Settings.EnableNotifications = false;

                return false;
            }

            if (url == "belnono:retryConnection")
            {
                BelnonoApp.RetryConnection();

                return false;
            }

            // Reached from the login cancel button and from logoutFromBelnono. The web app link is
            // reset before the app restarts.
            if (url == "belnono:logout")
            {
                Settings.ResetWebAppLink();
                BelnonoApp.Start(null);

                return false;
            }

            if (url == "belnono:loginWithQr")
            {
                BelnonoApp.ProcessQrLogin();
                return false;
            }

            // The code is the third colon-separated segment, so "belnono:loginWithCode:1234"
            // passes "1234". Anything after a further colon is dropped.
            if (url.StartsWith("belnono:loginWithCode"))
            {
                var split = url.Split(':');
                BelnonoApp.ProcessDownloadCodeLogin(split[2]);
                return false;
            }

            if (url.StartsWith("belnono:loginManually"))
            {
                var split = url.Split(':');
                BelnonoApp.ProcessManualLogin(split[2]);
                return false;
            }

            if (url.Contains("belnono:downloadFile"))
            {
                var split = url.Split(':');
                BelnonoApp.OpenUrlInExternalBrowser(Settings.BelnonoUrl + "/" + split[3]);
                return false;
            }

            if (url.Contains("belnono:hideLoadingOverlay"))
            {
                BelnonoApp.HideLoadingOverlay();
                return false;
            }

            if (url.Contains("belnono:flushCookies"))
            {
                BelnonoApp.FlushCookies();
                return false;
            }

            
            // Files under the server's /temp path open in the external browser. The prefix test is
            // case-sensitive.
            if (url.StartsWith(Settings.BelnonoUrl + "/temp"))
            {
                BelnonoApp.OpenUrlInExternalBrowser(url);
                return false;
            }
            
            if (BelnonoApp.IsLocalUrl(url))
            {
                return true;
            }

            // Sign-in hosts must load inside the web view. They start with "http" and lack the
            // base URL, so without this check the last rule would send them to the external
            // browser.
            if (url.ToLower().Contains("https://enterpriseregistration.windows.net") || 
                url.ToLower().Contains("https://login.microsoftonline.com") || 
                url.ToLower().Contains("https://device.login.microsoftonline.com") ||
                url.ToLower().Contains("https://autologon.microsoftazuread-sso.com"))
            {
                return true;
            }

            // The whole lowercased base URL is used, not just its host, and it is matched anywhere
            // in the lowercased target URL.
            var baseHost = Settings.BelnonoUrl.ToLower();

            // Opens externally any http(s) URL, or any other scheme such as mailto:, whose text
            // does not contain the base URL. URLs without a colon, such as relative links, stay in
            // the view.
            if ((url.StartsWith("http") || (!url.StartsWith("belnono:") && url.Contains(":"))) && !url.ToLower().Contains(baseHost))
            {
                BelnonoApp.LogInfo($"Opening in external browser: {url} our base url is {baseHost}");
                BelnonoApp.OpenUrlInExternalBrowser(url);
                return false;
            }

            // Everything not handled above, including same-site pages, loads normally.
            return true;
        }

        /// <summary>
        /// Public entry point used both inside this class and by other callers. It forwards the
        /// script unchanged to the platform's InjectScript.
        /// </summary>
        public void ExecuteScript(string bareScript)
        {
            InjectScript(bareScript);
        }
    }
}
