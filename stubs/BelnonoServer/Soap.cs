// Stand-in for the CRM server's two WCF SOAP 1.2 services (BelnonoWebServiceV3.svc and the
// deprecated BelnonoWebService.svc), answering as WCF's DataContract operation formatter with
// WS-Addressing 1.0 does, for the operations the app's wrapper calls.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;

namespace BelnonoServer
{
    /// <summary>
    /// Reads the request body as XML and answers a 400 when it does not parse. It then dispatches
    /// the first element of the SOAP body to Invoke, which checks a user name and password, a
    /// request token or an issued token against ServerState before it acts. Write wraps the result,
    /// or a fault for a rejected call, in a SOAP 1.2 envelope carrying WS-Addressing Action and
    /// RelatesTo headers. The operation is picked by the body element's name; the request's
    /// a:Action header is never read, whereas WCF dispatches on that header.
    /// </summary>
    public static class Soap
    {
        private static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace A = "http://www.w3.org/2005/08/addressing";
        private static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        private static readonly string[] Operations = { "Test", "Authenticate", "GetIdentityToken", "ValidateToken", "Search", "GenerateWebAppToken", "GetActivities", "AddHistory", "StorePicture" };

        private class SoapFault : Exception
        {
            public SoapFault(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Answers one request. ns is the contract namespace and actionBase the prefix of its
        /// actions (contract namespace + contract name + "/"); v3 adds GetIdentityToken and
        /// Search's mask and field.
        /// </summary>
        public static async Task Handle(HttpContext context, ServerState state, string ns, string actionBase, bool v3)
        {
            XDocument request;
            try
            {
                request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            }
            catch (XmlException)
            {
                context.Response.StatusCode = 400;
                return;
            }

            string messageId = request.Root?.Element(S + "Header")?.Element(A + "MessageID")?.Value;
            var call = request.Root?.Element(S + "Body")?.Elements().FirstOrDefault();
            try
            {
                string operation = call?.Name.LocalName;
                if (call == null || call.Name.Namespace != ns || !Operations.Contains(operation) || (operation == "GetIdentityToken" && !v3))
                    throw new SoapFault("The operation " + call?.Name + " is not supported.");

                object result = Invoke(operation, name => call.Element(XName.Get(name, ns)), state, v3);
                var response = new XElement(XName.Get(operation + "Response", ns));
                if (result != null)
                    response.Add(new XElement(XName.Get(operation + "Result", ns), result is bool b ? XmlConvert.ToString(b) : result));
                await Write(context, 200, actionBase + operation + "Response", messageId, response);
            }
            catch (Exception exception) when (exception is SoapFault || exception is FormatException || exception is ArgumentException || exception is IOException)
            {
                string code = exception is IOException ? "s:Receiver" : "s:Sender";
                var fault = new XElement(S + "Fault",
                    new XElement(S + "Code", new XElement(S + "Value", code)),
                    new XElement(S + "Reason", new XElement(S + "Text", new XAttribute(XNamespace.Xml + "lang", "en-US"), exception.Message)));
                await Write(context, 500, "http://www.w3.org/2005/08/addressing/soap/fault", messageId, fault);
            }
        }

        private static object Invoke(string operation, Func<string, XElement> argument, ServerState state, bool v3)
        {
            string Text(string name) => argument(name)?.Value;

            switch (operation)
            {
                case "Test":
                    return true;
                case "Authenticate":
                    var user = state.Find(Text("userName"), Text("password")) ?? throw new SoapFault("Invalid user name or password.");
                    return state.Issue(user.Name);
                case "GetIdentityToken":
                    return state.Redeem(Text("requestTokenId")) ?? throw new SoapFault("The request token is unknown or has been used.");
            }

            string userName = state.UserOf(Text("token")) ?? throw new SoapFault("Invalid token");
            switch (operation)
            {
                case "ValidateToken":
                    return true;
                case "GenerateWebAppToken":
                    return state.Issue(userName);
                case "Search":
                    // mask and field (V3) pick the CRM's record types and fields; only notes are kept here, so they do not narrow the search.
                    string query = Text("query") ?? "";
                    return ToJson(state.SelectNotes(n => n.Content.Contains(query, StringComparison.OrdinalIgnoreCase), XmlConvert.ToInt32(Text("maxResults"))));
                case "GetActivities":
                    var start = XmlConvert.ToDateTime(Text("start"), XmlDateTimeSerializationMode.RoundtripKind).ToUniversalTime();
                    var end = XmlConvert.ToDateTime(Text("end"), XmlDateTimeSerializationMode.RoundtripKind).ToUniversalTime();
                    var authors = argument("initials")?.Elements(Arrays + "string").Select(e => e.Value).ToList();
                    return ToJson(state.SelectNotes(n => n.Added >= start && n.Added <= end &&
                        (authors == null || authors.Count == 0 || authors.Contains(n.Author, StringComparer.OrdinalIgnoreCase))));
                case "AddHistory":
                    return state.AddNote(userName, Text("lnkConOrgId"), Text("content")).Id.ToString();
                default:
                    // StorePicture: the bytes go into the files folder under fileName.
                    string path = state.FilePath(Text("fileName")) ?? throw new SoapFault("A file name is required.");
                    File.WriteAllBytes(path, Convert.FromBase64String(Text("data") ?? ""));
                    return null;
            }
        }

        private static string ToJson(object value)
        {
            return JsonSerializer.Serialize(value, new JsonSerializerOptions(JsonSerializerDefaults.Web));
        }

        private static async Task Write(HttpContext context, int status, string action, string relatesTo, XElement body)
        {
            var header = new XElement(S + "Header", new XElement(A + "Action", new XAttribute(S + "mustUnderstand", "1"), action));
            if (relatesTo != null)
                header.Add(new XElement(A + "RelatesTo", relatesTo));
            var envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XAttribute(XNamespace.Xmlns + "a", A), header, new XElement(S + "Body", body));

            context.Response.StatusCode = status;
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            await context.Response.WriteAsync(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
        }
    }
}
