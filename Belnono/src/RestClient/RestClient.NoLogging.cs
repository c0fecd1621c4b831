using Belnono.RestClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Belnono.RestClient {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
	public class SmartSearchResult {
		[Newtonsoft.Json.JsonPropertyAttribute("query", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Query { get; set; }
		
		[Newtonsoft.Json.JsonPropertyAttribute("rawQuery", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RawQuery { get; set; }
		
		[Newtonsoft.Json.JsonPropertyAttribute("fuzzy", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? Fuzzy { get; set; }
		
		[Newtonsoft.Json.JsonPropertyAttribute("hits", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<SmartSearchHit> Hits { get; set; }
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
	public class SmartSearchHit {
		[Newtonsoft.Json.JsonPropertyAttribute("boost", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Boost { get; set; }
		
		[Newtonsoft.Json.JsonPropertyAttribute("type", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Type { get; set; }
		
		[Newtonsoft.Json.JsonPropertyAttribute("deleted", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? Deleted { get; set; }
	}
}
namespace Belnono
{
    public enum BelnonoApiAuthenticationResultCode
    {
        Success = 0,
        Fail = 1,
        TotpRequired = 2,
        TotpInvalid = 3,
        BearerTokenInvalid = 4,
        InvalidSession = 5,
        TooManySessions = 6,
        Failed = 7,
        CertificateValidationFailed = 8
    }

    public enum AuthenticationMethod
    {
        Unset = 0,
        Belnono = 1,
        Microsoft = 2
    }

    public enum IdentityTokenRequestRegion
    {
        Netherlands, Europe
    }

    public enum LogType { Info, Warning, Error };

    public delegate void OnAddHistoryCompleted(string result, string errorMessage);

    public delegate void OnAuthenticateCompleted(BelnonoApiAuthenticationResult authenticationResult);

    public delegate void OnDownloadFileCompleted(bool result, Stream fileData, string filename, string errorMessage);

    public delegate void OnDownloadFileStored(bool result, string filename, string errorMessage);

    public delegate void OnFirebaseTokenUnregisterCompleted();

    public delegate void OnGenerateWebAppTokenCompleted(string token, string errorMessage);

    public delegate void OnGetActivitiesCompleted(string result, string errorMessage);

    public delegate void OnQrCodeScannedCallback(bool success, string result);

    public delegate void OnRedeemIdentityTokenCompleted(bool result, string identityToken, string errorMessage);

    public delegate void OnSearchCompleted(string result, string errorMessage);

    public delegate void OnStorePictureCompleted(string errorMessage);

    public delegate void OnTestWebServiceCompleted(bool succeeded, WebServiceMethod webServicemethod, string errorMessage);

    public delegate void OnTestWebServiceDeprecatedMethod(string errorMessage);

    public delegate void OnValidateTokenCompleted(bool result, string errorMessage);

    public delegate string RetrieveValueEncryptedDelegate(string key);

    public delegate void StoreValueEncryptedDelegate(string key, string value);

    public enum WebServiceMethod
    {
        Unset = 0,
        SoapV1 = 1,
        SoapV3 = 2,
        Rest = 3
    }

    /// <summary>
    /// Error typen voor redelijk afvangen van de Belnono Fout.
    /// </summary>
    public enum WebViewLoadErrorType
    {
        BadUrl,
        NoInternet,
        Timeout,
        Unspecified
    }
}
namespace Belnono.BelnonoWebService {
    ///<summary>
    ///Represents a BelnonoWebService.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BelnonoWebService.IBelnonoWebService")]
    public interface IBelnonoWebService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/Authenticate", ReplyAction="http://tempuri.org/IBelnonoWebService/AuthenticateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/AuthenticateWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState);
        
        string EndAuthenticate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/ValidateToken", ReplyAction="http://tempuri.org/IBelnonoWebService/ValidateTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/ValidateTokenWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService" +
            "")]
        System.IAsyncResult BeginValidateToken(string token, System.AsyncCallback callback, object asyncState);
        
        bool EndValidateToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/Test", ReplyAction="http://tempuri.org/IBelnonoWebService/TestResponse")]
        System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState);
        
        bool EndTest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/TestException", ReplyAction="http://tempuri.org/IBelnonoWebService/TestExceptionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/TestExceptionWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService" +
            "")]
        System.IAsyncResult BeginTestException(System.AsyncCallback callback, object asyncState);
        
        string EndTestException(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/Search", ReplyAction="http://tempuri.org/IBelnonoWebService/SearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/SearchWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginSearch(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState);
        
        string EndSearch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/SearchContacts", ReplyAction="http://tempuri.org/IBelnonoWebService/SearchContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/SearchContactsWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginSearchContacts(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState);
        
        string EndSearchContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/SearchOrganizations", ReplyAction="http://tempuri.org/IBelnonoWebService/SearchOrganizationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/SearchOrganizationsWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginSearchOrganizations(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState);
        
        string EndSearchOrganizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/GenerateWebAppToken", ReplyAction="http://tempuri.org/IBelnonoWebService/GenerateWebAppTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/GenerateWebAppTokenWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState);
        
        string EndGenerateWebAppToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/RegisterForPushNotifications", ReplyAction="http://tempuri.org/IBelnonoWebService/RegisterForPushNotificationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/RegisterForPushNotificationsWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterForPushNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/GetActivities", ReplyAction="http://tempuri.org/IBelnonoWebService/GetActivitiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/GetActivitiesWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState);
        
        string EndGetActivities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/AddHistory", ReplyAction="http://tempuri.org/IBelnonoWebService/AddHistoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/AddHistoryWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState);
        
        string EndAddHistory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBelnonoWebService/StorePicture", ReplyAction="http://tempuri.org/IBelnonoWebService/StorePictureResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebService.WebServiceFault), Action="http://tempuri.org/IBelnonoWebService/StorePictureWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState);
        
        void EndStorePicture(System.IAsyncResult result);
    }
}
namespace Belnono.BelnonoWebServiceV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://belnono.example/webservices/", ConfigurationName="BelnonoWebServiceV3.BelnonoWebServiceV3")]
    public interface BelnonoWebServiceV3 {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/GetIdentityToken", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/GetIdentityTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/GetIdentityTokenWebServiceFaultFau" +
            "lt", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginGetIdentityToken(string requestTokenId, System.AsyncCallback callback, object asyncState);
        
        string EndGetIdentityToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/Authenticate", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/AuthenticateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/AuthenticateWebServiceFaultFault" +
            "", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState);
        
        string EndAuthenticate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/ValidateToken", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/ValidateTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/ValidateTokenWebServiceFaultFaul" +
            "t", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginValidateToken(string token, System.AsyncCallback callback, object asyncState);
        
        bool EndValidateToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/Test", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/TestResponse")]
        System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState);
        
        bool EndTest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/TestException", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/TestExceptionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/TestExceptionWebServiceFaultFaul" +
            "t", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginTestException(System.AsyncCallback callback, object asyncState);
        
        string EndTestException(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/Search", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/SearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/SearchWebServiceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService" +
            "")]
        System.IAsyncResult BeginSearch(string token, string query, int mask, int field, int maxResults, System.AsyncCallback callback, object asyncState);
        
        string EndSearch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/GenerateWebAppToken", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/GenerateWebAppTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/GenerateWebAppTokenWebServiceFault" +
            "Fault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState);
        
        string EndGenerateWebAppToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/RegisterForPushNotifications", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/RegisterForPushNotificationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/RegisterForPushNotificationsWebSer" +
            "viceFaultFault", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterForPushNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/GetActivities", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/GetActivitiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/GetActivitiesWebServiceFaultFault" +
            "", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState);
        
        string EndGetActivities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/AddHistory", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/AddHistoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/AddHistoryWebServiceFaultFault" +
            "", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState);
        
        string EndAddHistory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://belnono.example/webservices/BelnonoWebServiceV3/StorePicture", ReplyAction="http://belnono.example/webservices/BelnonoWebServiceV3/StorePictureResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnono.BelnonoWebServiceV3.WebServiceFault), Action="http://belnono.example/webservices/BelnonoWebServiceV3/StorePictureWebServiceFaultFa" +
            "ult", Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
        System.IAsyncResult BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState);
        
        void EndStorePicture(System.IAsyncResult result);
    }
}
