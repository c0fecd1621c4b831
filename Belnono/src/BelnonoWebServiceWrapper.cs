/*
 * Wraps calls to the remote service in one class that reports each outcome through a
 * caller-supplied delegate rather than a return value. Initialize must run first, because it
 * stores the app that the client factories and the test and redeem methods log through. From
 * Authenticate through StorePicture, each operation first checks Settings.BelnonoUrl. It then
 * builds a new SOAP client for the deprecated or the V3 endpoint, as
 * Settings.UseDeprecatedWebService selects, attaches a completion handler that turns Error or
 * Result into the delegate's arguments, and starts the async call. TestWebServiceAvailability
 * instead tries REST, then V3, then the deprecated service, and RedeemIdentityToken picks its
 * route by Settings.WebServiceMethodToUse.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Belnono
{
    // Web service wrapper for using different web service implementations
    public class BelnonoWebServiceWrapper
    {
        /// <summary>
        /// App used for logging and for the certificateIssue flag read during the availability
        /// test; assigned only in Initialize, so both client factories depend on that call having
        /// happened.
        /// </summary>
        private BaseBelnonoApp BelnonoApp;

        /// <summary>
        /// Builds a client for the deprecated service: a custom binding of text encoding plus HTTP
        /// or HTTPS transport, aimed at the Soap12 endpoint under the given base URL. A new client
        /// is returned on every call; nothing is cached.
        /// </summary>
        public BelnonoWebService.BelnonoWebServiceClient GetDeprecatedBelnonoWebServiceClient(string endpointBaseUrl)
        {
            // create the web service client
            var binding = new CustomBinding();

            // WCF requires the transport element to be the last in a custom binding, so the
            // encoding element is added before it.
            var encoding = new TextMessageEncodingBindingElement();
            binding.Elements.Add(encoding);

            HttpTransportBindingElement http;

            if (endpointBaseUrl.ToLower().StartsWith("https"))
                http = new HttpsTransportBindingElement();
            else
                http = new HttpTransportBindingElement();

            // Lifts the size limits from the WCF default of 64 KB to int.MaxValue so large
            // replies, such as search results or activity lists, are not rejected.
            http.MaxBufferSize = int.MaxValue;
            http.MaxReceivedMessageSize = int.MaxValue;
            binding.Elements.Add(http);

            var endpoint = new EndpointAddress(endpointBaseUrl.TrimEnd('/') + "/webservice/BelnonoWebService.svc/Soap12");

            // Needs Initialize to have run first; otherwise BelnonoApp is null and this throws.
            BelnonoApp.LogInfo("Created new DEPRECATED web service client: " + endpoint.ToString());

            return new BelnonoWebService.BelnonoWebServiceClient(binding, endpoint);
        }

        /// <summary>
        /// Builds the V3 client with the same binding and size limits as the deprecated factory;
        /// only the service path differs. It logs through BelnonoApp in the same way.
        /// </summary>
        public BelnonoWebServiceV3.BelnonoWebServiceV3Client GetNewBelnonoWebServiceClient(string endpointBaseUrl)
        {
            // create the web service client
            var binding = new CustomBinding();

            var encoding = new TextMessageEncodingBindingElement();
            binding.Elements.Add(encoding);

            HttpTransportBindingElement http;

            if (endpointBaseUrl.ToLower().StartsWith("https"))
                http = new HttpsTransportBindingElement();
            else
                http = new HttpTransportBindingElement();

            http.MaxBufferSize = int.MaxValue;
            http.MaxReceivedMessageSize = int.MaxValue;
            binding.Elements.Add(http);

            var endpoint = new EndpointAddress(endpointBaseUrl.TrimEnd('/') + "/webservice/BelnonoWebServiceV3.svc/Soap12");

            BelnonoApp.LogInfo("Created new web service client: " + endpoint.ToString());

            return new BelnonoWebServiceV3.BelnonoWebServiceV3Client(binding, endpoint);
        }


        /// <summary>
        /// Stores the app before checking the settings, so the wrapper can log even when this
        /// returns false. It returns false while the URL or the authentication method is unset, and
        /// true otherwise.
        /// </summary>
        public bool Initialize(BaseBelnonoApp belnonoApp)
        {
            BelnonoApp = belnonoApp;

            // A URL made only of spaces counts as unset here. The operation methods check only
            // IsNullOrEmpty, so such a URL passes their guard.
            if (String.IsNullOrWhiteSpace(Settings.BelnonoUrl) ||
                Settings.AuthenticationMethod == AuthenticationMethod.Unset)
            {
                belnonoApp.LogInfo("The app is currently uninitialized.");
                return false;
            }

            // This branch changes only the log text; each operation reads UseDeprecatedWebService
            // again when it runs.
            if (Settings.UseDeprecatedWebService)
            {
                belnonoApp.LogInfo("The app is initialized (using deprecated web service) at " + Settings.BelnonoUrl);
            }
            else
            {
                belnonoApp.LogInfo("The app is initialized at " + Settings.BelnonoUrl);
            }

            return true;
        }

        /// <summary>
        /// Tests the given address rather than Settings.BelnonoUrl, so a URL can be checked before
        /// it is saved. It returns at once. completedEvent is then called once, with the first
        /// method that answers: Rest, SoapV3 or SoapV1. When everything fails it reports SoapV1
        /// with the collected error text.
        /// </summary>
        public void TestWebServiceAvailability(string address, OnTestWebServiceCompleted completedEvent, OnTestWebServiceDeprecatedMethod testDeprecatedMethodEvent)
        {
            // Captured by the nested handlers so error text builds up across stages. For example,
            // "Web service availability failed: A\r\nDeprecated web service availability test
            // failed: B".
            string testResult = "";

            BelnonoApp.LogInfo("About to test the web service availability at " + address);

            // Do the rest test first:
            var restApi = new BelnonoRestWrapper();
            restApi.BaseUrl = address;

            BelnonoApp.LogInfo("Testing rest service at " + address);

            // The callback's webServiceMethod argument is not used; a REST success is reported as
            // WebServiceMethod.Rest.
            restApi.Test((succeeded, webServiceMethod, errorMessage) => {

                BelnonoApp.LogInfo("Rest result: " + succeeded);

                if (!succeeded)
                {
                    BelnonoApp.LogInfo("Rest failed. Message: " + errorMessage);

                    // Continue- our next port of call is the SOAP services test

                    BelnonoApp.LogInfo("Reverting to SOAP services.");

                    // Built from the tested address, not from the settings.
                    var newBelnonoWebServiceV3Client = GetNewBelnonoWebServiceClient(address);

                    // Event handler - for the web service test once it returns
                    newBelnonoWebServiceV3Client.TestCompleted +=
                        (sender, eventArgs) =>
                        {
                            // A non-null Error means the V3 test failed and the fallback logic
                            // below runs.
                            if (eventArgs.Error != null)
                            {
                                BelnonoApp.LogInfo("Web service availability failed: " + eventArgs.Error.Message);
                                testResult += "Web service availability failed: " + eventArgs.Error.Message + "\r\n";

                                // This optional callback receives the V3 error text before any
                                // deprecated test starts. It fires whether or not that test then
                                // runs.
                                if (testDeprecatedMethodEvent != null)
                                {
                                    testDeprecatedMethodEvent(testResult);
                                }

                                // When the app reports a certificate problem, the deprecated test
                                // is skipped and failure is reported at once with only the V3
                                // error text.
                                if (!BelnonoApp.certificateIssue)
                                {
                                    BelnonoApp.LogInfo("Now going to try to test the DEPRECATED web service availability at " + address);

                                    newBelnonoWebServiceV3Client = null;

                                    // The deprecated client is also built from the tested address.
                                    var oldBelnonoWebServiceClient = GetDeprecatedBelnonoWebServiceClient(address);

                                    oldBelnonoWebServiceClient.TestCompleted +=
                                        (senderDepr, eventArgsDepr) =>
                                        {
                                            if (eventArgsDepr.Error != null)
                                            {
                                                BelnonoApp.LogInfo("Deprecated web service availability test failed: " + eventArgsDepr.Error.Message);
                                                testResult += "Deprecated web service availability test failed: " + eventArgsDepr.Error.Message;
                                                // The failure message holds both the V3 and the
                                                // deprecated error text.
                                                completedEvent(false, WebServiceMethod.SoapV1, testResult);
                                            }
                                            else
                                            {
                                                BelnonoApp.LogInfo("Deprecated web service availability test succeeded!");
                                                // On success the message is null, as on every
                                                // success path here.
                                                completedEvent(true, WebServiceMethod.SoapV1, null);
                                            }
                                        };

                                    // The handler is attached before the call starts, as
                                    // everywhere in this class, so the completion event has a
                                    // subscriber by the time the call is running.
                                    oldBelnonoWebServiceClient.TestAsync();
                                }
                                else
                                {
                                    completedEvent(false, WebServiceMethod.SoapV1, testResult);
                                }
                            }
                            else
                            {
                                BelnonoApp.LogInfo("Web service availability test succeeded!");
                                // V3 answered, so the deprecated service is never tried.
                                completedEvent(true, WebServiceMethod.SoapV3, null);
                            }
                        };

                    newBelnonoWebServiceV3Client.TestAsync();
                }
                else
                {
                    // REST success ends the test; no SOAP client is created.
                    completedEvent(true, WebServiceMethod.Rest, null);
                }
            });
        }

        /// <summary>
        /// Chooses the deprecated or the V3 client by the settings flag. A failure gives Success =
        /// false with the error message; success gives Success = true with the token from Result.
        /// Code is set on neither path, so it keeps its Fail default.
        /// </summary>
        public void Authenticate(string userName, string password, OnAuthenticateCompleted completedEvent)
        {
            // Throws synchronously, before any client exists, so callers see an exception here
            // rather than a callback.
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.AuthenticateCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(new BelnonoApiAuthenticationResult() { Success = false, Message = eventArgs.Error.Message });
                        else
                            completedEvent(new BelnonoApiAuthenticationResult() { Success = true, AuthenticationToken = eventArgs.Result });
                    };

                client.AuthenticateAsync(userName, password);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.AuthenticateCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(new BelnonoApiAuthenticationResult() { Success = false, Message = eventArgs.Error.Message });
                        else
                            completedEvent(new BelnonoApiAuthenticationResult() { Success = true, AuthenticationToken = eventArgs.Result });
                    };

                client.AuthenticateAsync(userName, password);
            }
        }

        /// <summary>
        /// Checks a token. The V3 path guards its read of Result with a try block.
        /// </summary>
        public void ValidateToken(string token, OnValidateTokenCompleted completedEvent)
        {
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            // On the deprecated path an error passes the default result value along with the error
            // message.
            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.ValidateTokenCompleted +=
                   (senderArgs, eventArgs) =>
                   {
                       if (eventArgs.Error != null)
                           completedEvent(default, eventArgs.Error.Message);
                       else
                           completedEvent(eventArgs.Result, null);
                   };

                client.ValidateTokenAsync(token);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.ValidateTokenCompleted +=
                   (senderArgs, eventArgs) =>
                   {
                       // On the V3 path the result stays false unless Result can be read.
                       bool result = false;
                       string errorMessage = "";

                       // Reading Result on completion args that carry an Error throws a
                       // TargetInvocationException that wraps that error, so the catch usually
                       // takes the inner exception's message.
                       try
                       {
                           result = eventArgs.Result;
                       }
                       catch (Exception ex)
                       {
                           // This is probably an 'invalid token'- the service threw an error
                           // We'll pick off the exceptions message
                           if (ex.InnerException != null)
                               errorMessage = ex.InnerException.Message;
                           else
                               errorMessage = ex.Message + Environment.NewLine + ex.StackTrace;
                       }

                       // A message from the catch takes priority; Error.Message is used only when
                       // the catch set nothing. If Result threw while Error is null, as on a
                       // cancelled call, false is passed with a null message.
                       if (eventArgs.Error != null)
                       {
                           if (errorMessage == "")
                               errorMessage = eventArgs.Error.Message;

                           completedEvent(result, errorMessage);
                       }
                       else
                           completedEvent(result, null);
                   };

                client.ValidateTokenAsync(token);
            }
        }

        /// <summary>
        /// Uses the url argument and has no URL guard. For Rest it calls the REST wrapper and for
        /// SoapV3 the V3 client; for any other value of WebServiceMethodToUse neither branch runs
        /// and completedEvent is not called.
        /// </summary>
        public void RedeemIdentityToken(string url, string token, OnRedeemIdentityTokenCompleted completedEvent)
        {
            if (Settings.WebServiceMethodToUse == WebServiceMethod.Rest)
            {
                var restApi = new BelnonoRestWrapper();
                restApi.BaseUrl = url;

                BelnonoApp.LogInfo("Redeeming identity token at " + url);

                // The REST callback becomes (false, null, message) on failure or (true, token,
                // null) on success.
                restApi.RedeemIdentityToken(token, (succeeded, identityToken, errorMessage) => {

                    BelnonoApp.LogInfo("Redeem identity token result: " + succeeded);

                    if (!succeeded)
                    {
                        BelnonoApp.LogInfo("  - Message: " + errorMessage);
                        completedEvent(false, null, errorMessage);
                    }
                    else
                    {
                        BelnonoApp.LogInfo("  - Identity token received.");
                        completedEvent(true, identityToken, null);
                    }
                });
            }
            else if (Settings.WebServiceMethodToUse == WebServiceMethod.SoapV3)
            {
                // The V3 client is built from the passed url, not from Settings.BelnonoUrl.
                var client = GetNewBelnonoWebServiceClient(url);

                client.GetIdentityTokenCompleted +=
                   (senderArgs, eventArgs) =>
                   {
                       bool succeeded = false;
                       string errorMessage = "";

                       // errorMessage is still empty at this point, so a failure passes
                       // Error.Message, false and a null token.
                       if (eventArgs.Error != null)
                       {
                           if (errorMessage == "")
                               errorMessage = eventArgs.Error.Message;

                           completedEvent(succeeded, null, errorMessage);
                       }
                       else
                       {
                           succeeded = true;
                           completedEvent(succeeded, eventArgs.Result, null);
                       }
                   };

                client.GetIdentityTokenAsync(token);
            }
        }

        /// <summary>
        /// Convenience overload that asks for at most 10 results.
        /// </summary>
        public void Search(string token, string query, int mask, int field, OnSearchCompleted completedEvent)
        {
            Search(token, query, mask, field, 10, completedEvent);
        }

        public void Search(string token, string query, int mask, int field, int maxResults, OnSearchCompleted completedEvent)
        {
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            // Both branches pass the same shape to completedEvent: the default result value and
            // the error message on failure, or the result and null on success.
            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.SearchCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(default, eventArgs.Error.Message);
                        else
                            completedEvent(eventArgs.Result, null);
                    };

                // The deprecated service takes only token, query and maxResults; mask and field
                // are sent only on the V3 path.
                client.SearchAsync(token, query, maxResults);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.SearchCompleted +=
                (senderArgs, eventArgs) =>
                {
                    if (eventArgs.Error != null)
                        completedEvent(default, eventArgs.Error.Message);
                    else
                        completedEvent(eventArgs.Result, null);
                };

                client.SearchAsync(token, query, mask, field, maxResults);
            }
        }

        /// <summary>
        /// Same pattern as Search. Failure gives the default result value and the error message;
        /// success gives the result and null.
        /// </summary>
        public void GenerateWebAppToken(string token, OnGenerateWebAppTokenCompleted completedEvent)
        {
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.GenerateWebAppTokenCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(default, eventArgs.Error.Message);
                        else
                            completedEvent(eventArgs.Result, null);
                    };

                client.GenerateWebAppTokenAsync(token);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.GenerateWebAppTokenCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(default, eventArgs.Error.Message);
                        else
                            completedEvent(eventArgs.Result, null);
                    };

                client.GenerateWebAppTokenAsync(token);
            }
        }

        /// <summary>
        /// Passes null initials, which the full overload turns into an empty list.
        /// </summary>
        public void GetActivities(string token, DateTime start, DateTime end, OnGetActivitiesCompleted completedEvent)
        {
            GetActivities(token, start, end, null, completedEvent);
        }

        public void GetActivities(string token, DateTime start, DateTime end, string[] initials, OnGetActivitiesCompleted completedEvent)
        {
            // A null array becomes empty, because the ObservableCollection constructor throws
            // ArgumentNullException on a null sequence.
            if (initials == null)
                initials = new string[] { };

            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.GetActivitiesCompleted +=
                (senderArgs, eventArgs) =>
                {
                    if (eventArgs.Error != null)
                        completedEvent(default, eventArgs.Error.Message);
                    else
                        completedEvent(eventArgs.Result, null);
                };

                // The client takes an ObservableCollection<string>, so the array's items are
                // copied into one; both branches send the same arguments.
                client.GetActivitiesAsync(token, start, end, new System.Collections.ObjectModel.ObservableCollection<string>(initials));
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.GetActivitiesCompleted +=
                (senderArgs, eventArgs) =>
                {
                    if (eventArgs.Error != null)
                        completedEvent(default, eventArgs.Error.Message);
                    else
                        completedEvent(eventArgs.Result, null);
                };

                client.GetActivitiesAsync(token, start, end, new System.Collections.ObjectModel.ObservableCollection<string>(initials));
            }
        }

        /// <summary>
        /// Same pattern as the other operations; lnkOrgId and content are passed through unchanged
        /// to either service.
        /// </summary>
        public void AddHistory(string token, string lnkOrgId, string content, OnAddHistoryCompleted completedEvent)
        {
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.AddHistoryCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(default, eventArgs.Error.Message);
                        else
                            completedEvent(eventArgs.Result, null);
                    };

                client.AddHistoryAsync(token, lnkOrgId, content);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.AddHistoryCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(default, eventArgs.Error.Message);
                        else
                            completedEvent(eventArgs.Result, null);
                    };

                client.AddHistoryAsync(token, lnkOrgId, content);
            }
        }

        /// <summary>
        /// The callback receives only an error string: null means the picture was stored, and
        /// otherwise it holds the service's error message.
        /// </summary>
        public void StorePicture(string token, string contactId, string fileName, byte[] data, OnStorePictureCompleted completedEvent)
        {
            if (String.IsNullOrEmpty(Settings.BelnonoUrl))
                throw new Exception("Failed to execute web service request. Web service not initialized.");

            if (Settings.UseDeprecatedWebService)
            {
                var client = GetDeprecatedBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.StorePictureCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(eventArgs.Error.Message);
                        else
                            completedEvent(null);
                    };

                client.StorePictureAsync(token, contactId, fileName, data);
            }
            else
            {
                var client = GetNewBelnonoWebServiceClient(Settings.BelnonoUrl);

                client.StorePictureCompleted +=
                    (senderArgs, eventArgs) =>
                    {
                        if (eventArgs.Error != null)
                            completedEvent(eventArgs.Error.Message);
                        else
                            completedEvent(null);
                    };

                client.StorePictureAsync(token, contactId, fileName, data);
            }
        }

    }
}
