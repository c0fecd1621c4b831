namespace Belnono.BelnonoWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public interface IBelnonoWebServiceChannel : IBelnonoWebService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ValidateTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ValidateTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TestExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TestExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SearchContactsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SearchContactsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SearchOrganizationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SearchOrganizationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GenerateWebAppTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GenerateWebAppTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetActivitiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetActivitiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AddHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BelnonoWebServiceClient : System.ServiceModel.ClientBase<IBelnonoWebService>, IBelnonoWebService {
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginAuthenticateDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndAuthenticateDelegate;
        
        private System.Threading.SendOrPostCallback onAuthenticateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginValidateTokenDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndValidateTokenDelegate;
        
        private System.Threading.SendOrPostCallback onValidateTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginTestDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndTestDelegate;
        
        private System.Threading.SendOrPostCallback onTestCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginTestExceptionDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndTestExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onTestExceptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginSearchDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndSearchDelegate;
        
        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginSearchContactsDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndSearchContactsDelegate;
        
        private System.Threading.SendOrPostCallback onSearchContactsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginSearchOrganizationsDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndSearchOrganizationsDelegate;
        
        private System.Threading.SendOrPostCallback onSearchOrganizationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginGenerateWebAppTokenDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndGenerateWebAppTokenDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateWebAppTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginRegisterForPushNotificationsDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndRegisterForPushNotificationsDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterForPushNotificationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginGetActivitiesDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndGetActivitiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetActivitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginAddHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndAddHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onAddHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginStorePictureDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndStorePictureDelegate;
        
        private System.Threading.SendOrPostCallback onStorePictureCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IBelnonoWebService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public BelnonoWebServiceClient(EndpointConfiguration endpointConfiguration) : 
                base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration)) {
        }
        
        public BelnonoWebServiceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        public BelnonoWebServiceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        }
        
        public BelnonoWebServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<AuthenticateCompletedEventArgs> AuthenticateCompleted;
        
        public event System.EventHandler<ValidateTokenCompletedEventArgs> ValidateTokenCompleted;
        
        public event System.EventHandler<TestCompletedEventArgs> TestCompleted;
        
        public event System.EventHandler<TestExceptionCompletedEventArgs> TestExceptionCompleted;
        
        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted;
        
        public event System.EventHandler<SearchContactsCompletedEventArgs> SearchContactsCompleted;
        
        public event System.EventHandler<SearchOrganizationsCompletedEventArgs> SearchOrganizationsCompleted;
        
        public event System.EventHandler<GenerateWebAppTokenCompletedEventArgs> GenerateWebAppTokenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterForPushNotificationsCompleted;
        
        public event System.EventHandler<GetActivitiesCompletedEventArgs> GetActivitiesCompleted;
        
        public event System.EventHandler<AddHistoryCompletedEventArgs> AddHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StorePictureCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticate(userName, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndAuthenticate(System.IAsyncResult result) {
            return base.Channel.EndAuthenticate(result);
        }
        
        private System.IAsyncResult OnBeginAuthenticate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((IBelnonoWebService)(this)).BeginAuthenticate(userName, password, callback, asyncState);
        }
        
        private object[] OnEndAuthenticate(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndAuthenticate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAuthenticateCompleted(object state) {
            if ((this.AuthenticateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AuthenticateAsync(string userName, string password) {
            this.AuthenticateAsync(userName, password, null);
        }
        
        public void AuthenticateAsync(string userName, string password, object userState) {
            if ((this.onBeginAuthenticateDelegate == null)) {
                this.onBeginAuthenticateDelegate = new BeginOperationDelegate(this.OnBeginAuthenticate);
            }
            if ((this.onEndAuthenticateDelegate == null)) {
                this.onEndAuthenticateDelegate = new EndOperationDelegate(this.OnEndAuthenticate);
            }
            if ((this.onAuthenticateCompletedDelegate == null)) {
                this.onAuthenticateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateCompleted);
            }
            base.InvokeAsync(this.onBeginAuthenticateDelegate, new object[] {
                        userName,
                        password}, this.onEndAuthenticateDelegate, this.onAuthenticateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginValidateToken(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateToken(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IBelnonoWebService.EndValidateToken(System.IAsyncResult result) {
            return base.Channel.EndValidateToken(result);
        }
        
        private System.IAsyncResult OnBeginValidateToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return ((IBelnonoWebService)(this)).BeginValidateToken(token, callback, asyncState);
        }
        
        private object[] OnEndValidateToken(System.IAsyncResult result) {
            bool retVal = ((IBelnonoWebService)(this)).EndValidateToken(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateTokenCompleted(object state) {
            if ((this.ValidateTokenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateTokenCompleted(this, new ValidateTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateTokenAsync(string token) {
            this.ValidateTokenAsync(token, null);
        }
        
        public void ValidateTokenAsync(string token, object userState) {
            if ((this.onBeginValidateTokenDelegate == null)) {
                this.onBeginValidateTokenDelegate = new BeginOperationDelegate(this.OnBeginValidateToken);
            }
            if ((this.onEndValidateTokenDelegate == null)) {
                this.onEndValidateTokenDelegate = new EndOperationDelegate(this.OnEndValidateToken);
            }
            if ((this.onValidateTokenCompletedDelegate == null)) {
                this.onValidateTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateTokenCompleted);
            }
            base.InvokeAsync(this.onBeginValidateTokenDelegate, new object[] {
                        token}, this.onEndValidateTokenDelegate, this.onValidateTokenCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginTest(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTest(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IBelnonoWebService.EndTest(System.IAsyncResult result) {
            return base.Channel.EndTest(result);
        }
        
        private System.IAsyncResult OnBeginTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IBelnonoWebService)(this)).BeginTest(callback, asyncState);
        }
        
        private object[] OnEndTest(System.IAsyncResult result) {
            bool retVal = ((IBelnonoWebService)(this)).EndTest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestCompleted(object state) {
            if ((this.TestCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TestCompleted(this, new TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestAsync() {
            this.TestAsync(null);
        }
        
        public void TestAsync(object userState) {
            if ((this.onBeginTestDelegate == null)) {
                this.onBeginTestDelegate = new BeginOperationDelegate(this.OnBeginTest);
            }
            if ((this.onEndTestDelegate == null)) {
                this.onEndTestDelegate = new EndOperationDelegate(this.OnEndTest);
            }
            if ((this.onTestCompletedDelegate == null)) {
                this.onTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestCompleted);
            }
            base.InvokeAsync(this.onBeginTestDelegate, null, this.onEndTestDelegate, this.onTestCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginTestException(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestException(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndTestException(System.IAsyncResult result) {
            return base.Channel.EndTestException(result);
        }
        
        private System.IAsyncResult OnBeginTestException(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IBelnonoWebService)(this)).BeginTestException(callback, asyncState);
        }
        
        private object[] OnEndTestException(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndTestException(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestExceptionCompleted(object state) {
            if ((this.TestExceptionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TestExceptionCompleted(this, new TestExceptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestExceptionAsync() {
            this.TestExceptionAsync(null);
        }
        
        public void TestExceptionAsync(object userState) {
            if ((this.onBeginTestExceptionDelegate == null)) {
                this.onBeginTestExceptionDelegate = new BeginOperationDelegate(this.OnBeginTestException);
            }
            if ((this.onEndTestExceptionDelegate == null)) {
                this.onEndTestExceptionDelegate = new EndOperationDelegate(this.OnEndTestException);
            }
            if ((this.onTestExceptionCompletedDelegate == null)) {
                this.onTestExceptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestExceptionCompleted);
            }
            base.InvokeAsync(this.onBeginTestExceptionDelegate, null, this.onEndTestExceptionDelegate, this.onTestExceptionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginSearch(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(token, query, maxResults, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndSearch(System.IAsyncResult result) {
            return base.Channel.EndSearch(result);
        }
        
        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string query = ((string)(inValues[1]));
            int maxResults = ((int)(inValues[2]));
            return ((IBelnonoWebService)(this)).BeginSearch(token, query, maxResults, callback, asyncState);
        }
        
        private object[] OnEndSearch(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndSearch(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchCompleted(object state) {
            if ((this.SearchCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchCompleted(this, new SearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchAsync(string token, string query, int maxResults) {
            this.SearchAsync(token, query, maxResults, null);
        }
        
        public void SearchAsync(string token, string query, int maxResults, object userState) {
            if ((this.onBeginSearchDelegate == null)) {
                this.onBeginSearchDelegate = new BeginOperationDelegate(this.OnBeginSearch);
            }
            if ((this.onEndSearchDelegate == null)) {
                this.onEndSearchDelegate = new EndOperationDelegate(this.OnEndSearch);
            }
            if ((this.onSearchCompletedDelegate == null)) {
                this.onSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchCompleted);
            }
            base.InvokeAsync(this.onBeginSearchDelegate, new object[] {
                        token,
                        query,
                        maxResults}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginSearchContacts(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchContacts(token, query, maxResults, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndSearchContacts(System.IAsyncResult result) {
            return base.Channel.EndSearchContacts(result);
        }
        
        private System.IAsyncResult OnBeginSearchContacts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string query = ((string)(inValues[1]));
            int maxResults = ((int)(inValues[2]));
            return ((IBelnonoWebService)(this)).BeginSearchContacts(token, query, maxResults, callback, asyncState);
        }
        
        private object[] OnEndSearchContacts(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndSearchContacts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchContactsCompleted(object state) {
            if ((this.SearchContactsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchContactsCompleted(this, new SearchContactsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchContactsAsync(string token, string query, int maxResults) {
            this.SearchContactsAsync(token, query, maxResults, null);
        }
        
        public void SearchContactsAsync(string token, string query, int maxResults, object userState) {
            if ((this.onBeginSearchContactsDelegate == null)) {
                this.onBeginSearchContactsDelegate = new BeginOperationDelegate(this.OnBeginSearchContacts);
            }
            if ((this.onEndSearchContactsDelegate == null)) {
                this.onEndSearchContactsDelegate = new EndOperationDelegate(this.OnEndSearchContacts);
            }
            if ((this.onSearchContactsCompletedDelegate == null)) {
                this.onSearchContactsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchContactsCompleted);
            }
            base.InvokeAsync(this.onBeginSearchContactsDelegate, new object[] {
                        token,
                        query,
                        maxResults}, this.onEndSearchContactsDelegate, this.onSearchContactsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginSearchOrganizations(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchOrganizations(token, query, maxResults, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndSearchOrganizations(System.IAsyncResult result) {
            return base.Channel.EndSearchOrganizations(result);
        }
        
        private System.IAsyncResult OnBeginSearchOrganizations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string query = ((string)(inValues[1]));
            int maxResults = ((int)(inValues[2]));
            return ((IBelnonoWebService)(this)).BeginSearchOrganizations(token, query, maxResults, callback, asyncState);
        }
        
        private object[] OnEndSearchOrganizations(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndSearchOrganizations(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchOrganizationsCompleted(object state) {
            if ((this.SearchOrganizationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchOrganizationsCompleted(this, new SearchOrganizationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchOrganizationsAsync(string token, string query, int maxResults) {
            this.SearchOrganizationsAsync(token, query, maxResults, null);
        }
        
        public void SearchOrganizationsAsync(string token, string query, int maxResults, object userState) {
            if ((this.onBeginSearchOrganizationsDelegate == null)) {
                this.onBeginSearchOrganizationsDelegate = new BeginOperationDelegate(this.OnBeginSearchOrganizations);
            }
            if ((this.onEndSearchOrganizationsDelegate == null)) {
                this.onEndSearchOrganizationsDelegate = new EndOperationDelegate(this.OnEndSearchOrganizations);
            }
            if ((this.onSearchOrganizationsCompletedDelegate == null)) {
                this.onSearchOrganizationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchOrganizationsCompleted);
            }
            base.InvokeAsync(this.onBeginSearchOrganizationsDelegate, new object[] {
                        token,
                        query,
                        maxResults}, this.onEndSearchOrganizationsDelegate, this.onSearchOrganizationsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateWebAppToken(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndGenerateWebAppToken(System.IAsyncResult result) {
            return base.Channel.EndGenerateWebAppToken(result);
        }
        
        private System.IAsyncResult OnBeginGenerateWebAppToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return ((IBelnonoWebService)(this)).BeginGenerateWebAppToken(token, callback, asyncState);
        }
        
        private object[] OnEndGenerateWebAppToken(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndGenerateWebAppToken(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGenerateWebAppTokenCompleted(object state) {
            if ((this.GenerateWebAppTokenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GenerateWebAppTokenCompleted(this, new GenerateWebAppTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GenerateWebAppTokenAsync(string token) {
            this.GenerateWebAppTokenAsync(token, null);
        }
        
        public void GenerateWebAppTokenAsync(string token, object userState) {
            if ((this.onBeginGenerateWebAppTokenDelegate == null)) {
                this.onBeginGenerateWebAppTokenDelegate = new BeginOperationDelegate(this.OnBeginGenerateWebAppToken);
            }
            if ((this.onEndGenerateWebAppTokenDelegate == null)) {
                this.onEndGenerateWebAppTokenDelegate = new EndOperationDelegate(this.OnEndGenerateWebAppToken);
            }
            if ((this.onGenerateWebAppTokenCompletedDelegate == null)) {
                this.onGenerateWebAppTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateWebAppTokenCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateWebAppTokenDelegate, new object[] {
                        token}, this.onEndGenerateWebAppTokenDelegate, this.onGenerateWebAppTokenCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterForPushNotifications(token, deviceId, messagingProviderName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IBelnonoWebService.EndRegisterForPushNotifications(System.IAsyncResult result) {
            base.Channel.EndRegisterForPushNotifications(result);
        }
        
        private System.IAsyncResult OnBeginRegisterForPushNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string deviceId = ((string)(inValues[1]));
            string messagingProviderName = ((string)(inValues[2]));
            return ((IBelnonoWebService)(this)).BeginRegisterForPushNotifications(token, deviceId, messagingProviderName, callback, asyncState);
        }
        
        private object[] OnEndRegisterForPushNotifications(System.IAsyncResult result) {
            ((IBelnonoWebService)(this)).EndRegisterForPushNotifications(result);
            return null;
        }
        
        private void OnRegisterForPushNotificationsCompleted(object state) {
            if ((this.RegisterForPushNotificationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterForPushNotificationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterForPushNotificationsAsync(string token, string deviceId, string messagingProviderName) {
            this.RegisterForPushNotificationsAsync(token, deviceId, messagingProviderName, null);
        }
        
        public void RegisterForPushNotificationsAsync(string token, string deviceId, string messagingProviderName, object userState) {
            if ((this.onBeginRegisterForPushNotificationsDelegate == null)) {
                this.onBeginRegisterForPushNotificationsDelegate = new BeginOperationDelegate(this.OnBeginRegisterForPushNotifications);
            }
            if ((this.onEndRegisterForPushNotificationsDelegate == null)) {
                this.onEndRegisterForPushNotificationsDelegate = new EndOperationDelegate(this.OnEndRegisterForPushNotifications);
            }
            if ((this.onRegisterForPushNotificationsCompletedDelegate == null)) {
                this.onRegisterForPushNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterForPushNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterForPushNotificationsDelegate, new object[] {
                        token,
                        deviceId,
                        messagingProviderName}, this.onEndRegisterForPushNotificationsDelegate, this.onRegisterForPushNotificationsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActivities(token, start, end, initials, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndGetActivities(System.IAsyncResult result) {
            return base.Channel.EndGetActivities(result);
        }
        
        private System.IAsyncResult OnBeginGetActivities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.DateTime start = ((System.DateTime)(inValues[1]));
            System.DateTime end = ((System.DateTime)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<string> initials = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[3]));
            return ((IBelnonoWebService)(this)).BeginGetActivities(token, start, end, initials, callback, asyncState);
        }
        
        private object[] OnEndGetActivities(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndGetActivities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetActivitiesCompleted(object state) {
            if ((this.GetActivitiesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetActivitiesCompleted(this, new GetActivitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetActivitiesAsync(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials) {
            this.GetActivitiesAsync(token, start, end, initials, null);
        }
        
        public void GetActivitiesAsync(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, object userState) {
            if ((this.onBeginGetActivitiesDelegate == null)) {
                this.onBeginGetActivitiesDelegate = new BeginOperationDelegate(this.OnBeginGetActivities);
            }
            if ((this.onEndGetActivitiesDelegate == null)) {
                this.onEndGetActivitiesDelegate = new EndOperationDelegate(this.OnEndGetActivities);
            }
            if ((this.onGetActivitiesCompletedDelegate == null)) {
                this.onGetActivitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActivitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetActivitiesDelegate, new object[] {
                        token,
                        start,
                        end,
                        initials}, this.onEndGetActivitiesDelegate, this.onGetActivitiesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddHistory(token, lnkConOrgId, content, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IBelnonoWebService.EndAddHistory(System.IAsyncResult result) {
            return base.Channel.EndAddHistory(result);
        }
        
        private System.IAsyncResult OnBeginAddHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string lnkConOrgId = ((string)(inValues[1]));
            string content = ((string)(inValues[2]));
            return ((IBelnonoWebService)(this)).BeginAddHistory(token, lnkConOrgId, content, callback, asyncState);
        }
        
        private object[] OnEndAddHistory(System.IAsyncResult result) {
            string retVal = ((IBelnonoWebService)(this)).EndAddHistory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddHistoryCompleted(object state) {
            if ((this.AddHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddHistoryCompleted(this, new AddHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddHistoryAsync(string token, string lnkConOrgId, string content) {
            this.AddHistoryAsync(token, lnkConOrgId, content, null);
        }
        
        public void AddHistoryAsync(string token, string lnkConOrgId, string content, object userState) {
            if ((this.onBeginAddHistoryDelegate == null)) {
                this.onBeginAddHistoryDelegate = new BeginOperationDelegate(this.OnBeginAddHistory);
            }
            if ((this.onEndAddHistoryDelegate == null)) {
                this.onEndAddHistoryDelegate = new EndOperationDelegate(this.OnEndAddHistory);
            }
            if ((this.onAddHistoryCompletedDelegate == null)) {
                this.onAddHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginAddHistoryDelegate, new object[] {
                        token,
                        lnkConOrgId,
                        content}, this.onEndAddHistoryDelegate, this.onAddHistoryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBelnonoWebService.BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStorePicture(token, contactId, fileName, data, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IBelnonoWebService.EndStorePicture(System.IAsyncResult result) {
            base.Channel.EndStorePicture(result);
        }
        
        private System.IAsyncResult OnBeginStorePicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string contactId = ((string)(inValues[1]));
            string fileName = ((string)(inValues[2]));
            byte[] data = ((byte[])(inValues[3]));
            return ((IBelnonoWebService)(this)).BeginStorePicture(token, contactId, fileName, data, callback, asyncState);
        }
        
        private object[] OnEndStorePicture(System.IAsyncResult result) {
            ((IBelnonoWebService)(this)).EndStorePicture(result);
            return null;
        }
        
        private void OnStorePictureCompleted(object state) {
            if ((this.StorePictureCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StorePictureCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StorePictureAsync(string token, string contactId, string fileName, byte[] data) {
            this.StorePictureAsync(token, contactId, fileName, data, null);
        }
        
        public void StorePictureAsync(string token, string contactId, string fileName, byte[] data, object userState) {
            if ((this.onBeginStorePictureDelegate == null)) {
                this.onBeginStorePictureDelegate = new BeginOperationDelegate(this.OnBeginStorePicture);
            }
            if ((this.onEndStorePictureDelegate == null)) {
                this.onEndStorePictureDelegate = new EndOperationDelegate(this.OnEndStorePicture);
            }
            if ((this.onStorePictureCompletedDelegate == null)) {
                this.onStorePictureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStorePictureCompleted);
            }
            base.InvokeAsync(this.onBeginStorePictureDelegate, new object[] {
                        token,
                        contactId,
                        fileName,
                        data}, this.onEndStorePictureDelegate, this.onStorePictureCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IBelnonoWebService CreateChannel() {
            return new BelnonoWebServiceClientChannel(this);
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.Soap11)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.MaxReceivedMessageSize = int.MaxValue;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.Soap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpTransportBindingElement httpBindingElement = new System.ServiceModel.Channels.HttpTransportBindingElement();
                httpBindingElement.MaxBufferSize = int.MaxValue;
                httpBindingElement.MaxReceivedMessageSize = int.MaxValue;
                result.Elements.Add(httpBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.Soap11)) {
                return new System.ServiceModel.EndpointAddress("http://service.example:81/webservice/BelnonoWebService.svc/Soap11");
            }
            if ((endpointConfiguration == EndpointConfiguration.Soap12)) {
                return new System.ServiceModel.EndpointAddress("http://service.example:81/webservice/BelnonoWebService.svc/Soap12");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            Soap11,
            
            Soap12,
        }
        
        private class BelnonoWebServiceClientChannel : ChannelBase<IBelnonoWebService>, IBelnonoWebService {
            
            public BelnonoWebServiceClientChannel(System.ServiceModel.ClientBase<IBelnonoWebService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = userName;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("Authenticate", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAuthenticate(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Authenticate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginValidateToken(string token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("ValidateToken", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndValidateToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("ValidateToken", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Test", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndTest(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Test", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTestException(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("TestException", _args, callback, asyncState);
                return _result;
            }
            
            public string EndTestException(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("TestException", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSearch(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = query;
                _args[2] = maxResults;
                System.IAsyncResult _result = base.BeginInvoke("Search", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSearch(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Search", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSearchContacts(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = query;
                _args[2] = maxResults;
                System.IAsyncResult _result = base.BeginInvoke("SearchContacts", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSearchContacts(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("SearchContacts", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSearchOrganizations(string token, string query, int maxResults, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = query;
                _args[2] = maxResults;
                System.IAsyncResult _result = base.BeginInvoke("SearchOrganizations", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSearchOrganizations(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("SearchOrganizations", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GenerateWebAppToken", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGenerateWebAppToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GenerateWebAppToken", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = deviceId;
                _args[2] = messagingProviderName;
                System.IAsyncResult _result = base.BeginInvoke("RegisterForPushNotifications", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRegisterForPushNotifications(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterForPushNotifications", _args, result);
            }
            
            public System.IAsyncResult BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = start;
                _args[2] = end;
                _args[3] = initials;
                System.IAsyncResult _result = base.BeginInvoke("GetActivities", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetActivities(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetActivities", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = lnkConOrgId;
                _args[2] = content;
                System.IAsyncResult _result = base.BeginInvoke("AddHistory", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddHistory(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddHistory", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = contactId;
                _args[2] = fileName;
                _args[3] = data;
                System.IAsyncResult _result = base.BeginInvoke("StorePicture", _args, callback, asyncState);
                return _result;
            }
            
            public void EndStorePicture(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("StorePicture", _args, result);
            }
        }
    }
}
