/*
 * Wraps the server's REST API, which sits at BaseUrl plus "/api/"; BaseUrl must be set before any
 * call. Each request builds a fresh HttpClient with JSON accept, application and device headers
 * and, when present, a bearer token. The callback-style methods run on the thread pool, block on
 * .Result, and report through their delegate on that background thread; exceptions raised inside
 * are turned into a failed callback. The Firebase methods are async and return only a success
 * flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;

namespace Belnono
{
    public class BelnonoRestWrapper
    {
        public string BaseUrl { get; set; }

        /// <summary>
        /// Added as an Authorization header only when non-blank; otherwise requests go out without
        /// one.
        /// </summary>
        public string BearerToken { get; set; }

        /// <summary>
        /// For example, BaseUrl "X/" gives "X/api/"; all trailing slashes are removed first.
        /// </summary>
        private string GetApiAddress()
        {
            return BaseUrl.TrimEnd('/') + "/api/";
        }

        /// <summary>
        /// Converts from UTF-8 to ASCII with an empty replacement fallback, so every non-ASCII
        /// character is dropped rather than replaced. For example, "Café" becomes "Caf", which
        /// keeps the header value plain ASCII.
        /// </summary>
        private string SanitizeToASCII(string source)
        {
            return Encoding.ASCII.GetString(Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(Encoding.ASCII.EncodingName, new System.Text.EncoderReplacementFallback(String.Empty), new System.Text.DecoderExceptionFallback()), Encoding.UTF8.GetBytes(source)));
        }

        private HttpClient GetHttpClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("X-Belnono-Application", "Belnono App " + Helpers.CurrentVersion);
            // Device text is "idiom;platform;name", HTML-encoded and then stripped to ASCII.
            client.DefaultRequestHeaders.Add("X-Belnono-Device", SanitizeToASCII(HttpUtility.HtmlEncode(String.Format("{0};{1};{2}", DeviceInfo.Idiom, DeviceInfo.Platform, DeviceInfo.Name))));
            if (!String.IsNullOrWhiteSpace(BearerToken))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", BearerToken);
            }
            return client;
        }


        /// <summary>
        /// Success needs a 2xx status and a JSON body with a non-blank "buildVersion" property. A
        /// non-JSON body makes the inner parse throw, which leaves validResponse false. A failure
        /// message reads like "NotFound - &lt;body&gt;". The reported method is always Rest.
        /// </summary>
        public void Test(OnTestWebServiceCompleted testWebServiceCompleted)
        {
            Task.Run(() =>
            {
                try
                {
                    var client = GetHttpClient();

                    string requestUrl = GetApiAddress() + "test";

                    var response = client.GetAsync(requestUrl).Result;
                    var json = response.Content.ReadAsStringAsync().Result;

                    bool validResponse = false;
                    try
                    {
                        validResponse = !String.IsNullOrWhiteSpace(JObject.Parse(response.Content.ReadAsStringAsync().Result).Property("buildVersion")?.Value.ToString());
                    }
                    catch (Exception exception)
                    {

                    }

                    if (response.IsSuccessStatusCode && validResponse)
                    {
                        testWebServiceCompleted(true, WebServiceMethod.Rest, String.Empty);
                    }
                    else
                    {
                        testWebServiceCompleted(false, WebServiceMethod.Rest, response.StatusCode.ToString() + " - " + json);
                    }
                }
                catch (Exception exception)
                {
                    testWebServiceCompleted(false, WebServiceMethod.Rest, exception.Message);
                }
            });
        }

        /// <summary>
        /// Posts an empty body to "token/redeem/" followed by the URL-encoded token. On success the
        /// body has its quotes stripped, so "\"abc\"" yields abc. On failure the error text is the
        /// "message" property of the JSON body, or null if that property is absent.
        /// </summary>
        public void RedeemIdentityToken(string token, OnRedeemIdentityTokenCompleted redeemIdentityTokenCompleted)
        {
            Task.Run(() =>
            {
                try
                {
                    var client = GetHttpClient();

                    string requestUrl = GetApiAddress() + "token/redeem/" + WebUtility.UrlEncode(token);

                    var response = client.PostAsync(requestUrl, new StringContent("")).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        redeemIdentityTokenCompleted(true, response.Content.ReadAsStringAsync().Result.Replace("\"", ""), String.Empty);
                    }
                    else
                    {
                        string dutchMessage = JObject.Parse(response.Content.ReadAsStringAsync().Result).Property("message")?.Value.ToString();

                        redeemIdentityTokenCompleted(false, null, dutchMessage);
                    }
                }
                catch (Exception exception)
                {
                    redeemIdentityTokenCompleted(false, null, exception.Message + "\r\n" + exception.StackTrace);
                }
            });
        }

        public void Authenticate(BelnonoApiCredentialsModel credentialsModel, OnAuthenticateCompleted authenticateCompleted)
        {
            // Version 3 sends the credentials as a JSON body. Any other version uses a Basic
            // header and, when the server answers 405, retries with a GET that carries the
            // credentials in the query.
            if (credentialsModel.Version == 3)
            {
                Task.Run(() =>
                {
                    try
                    {
                        var client = GetHttpClient();

                        string requestUrl = GetApiAddress() + "authenticate";

                        var response = client.PostAsync(requestUrl, new StringContent(JsonConvert.SerializeObject(credentialsModel), Encoding.UTF8, "application/json")).Result;

                        string responseContent = response.Content.ReadAsStringAsync().Result;

                        BelnonoApiAuthenticationResult apiAuthResult;

                        // A body starting with a quote is a bare JSON string and is treated as a
                        // plain token. Any other body is deserialized as a full result object.
                        if (responseContent.StartsWith("\""))
                        {
                            // Request does not contain 2FA requirements.
                            apiAuthResult = new BelnonoApiAuthenticationResult()
                            {
                                Success = true,
                                Code = BelnonoApiAuthenticationResultCode.Success,
                                AuthenticationToken = response.Content.ReadAsStringAsync().Result
                            };
                        }
                        else
                        {
                            // Request does contain 2FA requirements.
                            apiAuthResult = JsonConvert.DeserializeObject<BelnonoApiAuthenticationResult>(responseContent);
                        }

                        authenticateCompleted(apiAuthResult);
                    }
                    catch (Exception exception)
                    {
                        authenticateCompleted(new BelnonoApiAuthenticationResult()
                        {
                            Success = false,
                            Message = exception.Message + "\r\n" + exception.StackTrace
                        });
                    }
                });
            }
            else
            {
                Task.Run(() =>
                {
                    // The flag is set inside the first try and acted on after it, so the GET retry
                    // runs outside the first catch. Exactly one callback fires on each path.
                    bool fallback = false;

                    try
                    {
                        var client = GetHttpClient();

                        string requestUrl = GetApiAddress() + "authenticate";

                        // Basic credentials are Base64 of "username:password".
                        var plainTextBytes = Encoding.UTF8.GetBytes(credentialsModel.Username + ":" + credentialsModel.Password);
                        string authorization = Convert.ToBase64String(plainTextBytes);
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authorization);

                        var response = client.PostAsync(requestUrl, new StringContent("")).Result;

                        if (response.StatusCode == HttpStatusCode.MethodNotAllowed)
                        {
                            fallback = true;
                        }
                        else if (response.IsSuccessStatusCode)
                        {
                            authenticateCompleted(new BelnonoApiAuthenticationResult()
                            {
                                Success = true,
                                AuthenticationToken = response.Content.ReadAsStringAsync().Result
                            });
                        }
                        else
                        {
                            authenticateCompleted(new BelnonoApiAuthenticationResult()
                            {
                                Success = false,
                                Message = response.ReasonPhrase
                            });
                        }
                    }
                    catch (Exception exception)
                    {
                        authenticateCompleted(new BelnonoApiAuthenticationResult()
                        {
                            Success = false,
                            Message = exception.Message + "\r\n" + exception.StackTrace
                        });
                    }

                    if (fallback)
                    {
                        // Old API does not support POST, try to use GET.
                        try
                        {
                            var client = GetHttpClient();

                            // Version 2 and above escape user name and password, so "a&b" is sent
                            // as "a%26b". Lower versions put both into the query unchanged.
                            if (credentialsModel.Version >= 2)
                            {
                                credentialsModel.Username = System.Uri.EscapeDataString(credentialsModel.Username);
                                credentialsModel.Password = System.Uri.EscapeDataString(credentialsModel.Password);
                            }

                            string requestUrl = GetApiAddress() + "authenticate?username=" + credentialsModel.Username + "&password=" + credentialsModel.Password;

                            var response = client.GetAsync(requestUrl).Result;

                            if (response.IsSuccessStatusCode)
                            {
                                authenticateCompleted(new BelnonoApiAuthenticationResult()
                                {
                                    Success = true,
                                    AuthenticationToken = response.Content.ReadAsStringAsync().Result
                                });
                            }
                            else
                            {
                                authenticateCompleted(new BelnonoApiAuthenticationResult()
                                {
                                    Success = false,
                                    Message = response.ReasonPhrase
                                });
                            }
                        }
                        catch (Exception exception)
                        {
                            authenticateCompleted(new BelnonoApiAuthenticationResult()
                            {
                                Success = false,
                                Message = exception.Message + "\r\n" + exception.StackTrace
                            });
                        }
                    }
                });
            }
        }

        /// <summary>
        /// url is relative to the API address. The file name comes from Content-Disposition with
        /// its quotes removed; a response without that header throws, and the failure is reported
        /// through the catch. On success the content stream is handed to the callback.
        /// </summary>
        protected void DownloadFile(string url, OnDownloadFileCompleted downloadFileCompleted)
        {
            Task.Run(() =>
            {
                try
                {
                    var client = GetHttpClient();

                    var response = client.GetAsync(GetApiAddress() + url).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        downloadFileCompleted(true, response.Content.ReadAsStreamAsync().Result, response.Content.Headers.ContentDisposition.FileName.Replace("\"", ""), "");
                    }
                    else
                    {
                        downloadFileCompleted(false, null, null, response.ReasonPhrase);
                    }
                }
                catch (Exception exception)
                {
                    downloadFileCompleted(false, null, null, exception.Message + "\r\n" + exception.StackTrace);
                }
            });
        }

        /// <summary>
        /// Posts {"FirebaseToken": token} as JSON. A non-2xx status or any exception yields false,
        /// so callers cannot tell these two cases apart.
        /// </summary>
        public async Task<bool> RegisterFirebaseToken(string token)
        {
            try
            {
                var client = GetHttpClient();

                string requestUrl = GetApiAddress() + "push-notification/register-firebase-token";

                string content = JsonConvert.SerializeObject(new { FirebaseToken = token });

                var response = await client.PostAsync(requestUrl, new StringContent(content, Encoding.UTF8, "application/json"));

                return response.IsSuccessStatusCode;
            }
            catch (Exception exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Carries no token in the body; the request holds only the headers from GetHttpClient,
        /// including the bearer token when one is set.
        /// </summary>
        public async Task<bool> UnregisterFirebaseToken()
        {
            try
            {
                var client = GetHttpClient();

                string requestUrl = GetApiAddress() + "push-notification/unregister-firebase-token";

                var response = await client.PostAsync(requestUrl, new StringContent(string.Empty, Encoding.UTF8, "application/json"));

                return response.IsSuccessStatusCode;
            }
            catch (Exception exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The id is URL-encoded into a single path segment after "file/appointment-attachment/".
        /// </summary>
        public void DownloadActivityAttachment(string attachmentId, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/appointment-attachment/" + WebUtility.UrlEncode(attachmentId), downloadFileCompleted);
        }

        public void DownloadContactAttachment(string attachmentId, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/contact-attachment/" + WebUtility.UrlEncode(attachmentId), downloadFileCompleted);
        }

        public void DownloadCorrespondenceAttachment(string correspondenceId, string fileName, OnDownloadFileCompleted downloadFileCompleted)
        {
            // The id goes in the path and the file name in the "fileName" query parameter, each
            // encoded on its own.
            DownloadFile("file/correspondence-attachment/" + WebUtility.UrlEncode(correspondenceId) + "?fileName=" + WebUtility.UrlEncode(fileName), downloadFileCompleted);
        }

        public void DownloadMpmAttachment(string fileName, OnDownloadFileCompleted downloadFileCompleted)
        {
            // Only a file name is sent, as a URL-encoded query parameter; there is no id segment.
            DownloadFile("file/mpm-attachment?fileName=" + WebUtility.UrlEncode(fileName), downloadFileCompleted);
        }

        public void DownloadObjectAttachment(string attachmentId, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/object-attachment/" + WebUtility.UrlEncode(attachmentId), downloadFileCompleted);
        }

        public void DownloadOrganizationAttachment(string attachmentId, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/organization-attachment/" + WebUtility.UrlEncode(attachmentId), downloadFileCompleted);
        }

        public void DownloadSalesAttachment(string attachmentId, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/sales-attachment/" + WebUtility.UrlEncode(attachmentId), downloadFileCompleted);
        }

        /// <summary>
        /// The whole customUrl is encoded as one segment, so any '/' or '?' inside it becomes %2F
        /// or %3F rather than adding path parts or a query.
        /// </summary>
        public void DownloadCustomAttachment(string customUrl, OnDownloadFileCompleted downloadFileCompleted)
        {
            DownloadFile("file/" + WebUtility.UrlEncode(customUrl), downloadFileCompleted);
        }
    }
}
