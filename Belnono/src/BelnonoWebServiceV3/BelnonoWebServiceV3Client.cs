/*
 * Calls a remote SOAP service through WCF and offers each contract operation in two styles:
 * explicit Begin/End pairs, and event-based XxxAsync methods that raise an XxxCompleted event. An
 * XxxAsync call first caches three delegates, then ClientBase.InvokeAsync runs OnBeginXxx, which
 * unpacks the argument array and calls the explicit Begin method. That method forwards to
 * base.Channel, the nested channel built by CreateChannel, which packs the arguments again and
 * invokes the operation by name. On completion OnEndXxx wraps the result in an array, and
 * OnXxxCompleted turns it into typed event args. Constructors pick the binding and address from
 * EndpointConfiguration or take them directly.
 */
#pragma warning disable 1591

namespace Belnono.BelnonoWebServiceV3 {
    
    
    /// <summary>
    /// The debugger steps over the members of this class rather than into them, so stepping through
    /// a call moves straight from the caller to the code that handles the result.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BelnonoWebServiceV3Client : System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>, Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3 {
        
        /// <summary>
        /// Each operation has three delegate fields: begin, end and completion. Its XxxAsync method
        /// creates them on first use and reuses them on later calls, so repeated calls allocate no
        /// new delegates. The fields belong to this client instance and are written without
        /// locking.
        /// </summary>
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginGetIdentityTokenDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndGetIdentityTokenDelegate;
        
        /// <summary>
        /// This callback is handed to InvokeAsync as the completion step. The event-based async
        /// machinery posts it to the synchronization context that was current when the call
        /// started, so in a UI application the Completed event is raised on the UI thread.
        /// </summary>
        private System.Threading.SendOrPostCallback onGetIdentityTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginAuthenticateDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndAuthenticateDelegate;
        
        private System.Threading.SendOrPostCallback onAuthenticateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginValidateTokenDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndValidateTokenDelegate;
        
        private System.Threading.SendOrPostCallback onValidateTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginTestDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndTestDelegate;
        
        private System.Threading.SendOrPostCallback onTestCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginTestExceptionDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndTestExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onTestExceptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginSearchDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndSearchDelegate;
        
        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginGenerateWebAppTokenDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndGenerateWebAppTokenDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateWebAppTokenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginRegisterForPushNotificationsDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndRegisterForPushNotificationsDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterForPushNotificationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginGetActivitiesDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndGetActivitiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetActivitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginAddHistoryDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndAddHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onAddHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginStorePictureDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndStorePictureDelegate;
        
        private System.Threading.SendOrPostCallback onStorePictureCompletedDelegate;
        
        /// <summary>
        /// The Open and Close delegate triples drive the client's own lifecycle, through
        /// ICommunicationObject, rather than a service operation. They follow the same
        /// lazy-creation pattern so OpenAsync and CloseAsync report through events like the
        /// operations do.
        /// </summary>
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        /// <summary>
        /// GetBindingForEndpoint and GetEndpointAddress both run before the base constructor. An
        /// enum value they do not recognise throws InvalidOperationException, so no client object
        /// is built.
        /// </summary>
        public BelnonoWebServiceV3Client(BelnonoWebServiceV3Client.EndpointConfiguration endpointConfiguration) : 
                base(BelnonoWebServiceV3Client.GetBindingForEndpoint(endpointConfiguration), BelnonoWebServiceV3Client.GetEndpointAddress(endpointConfiguration)) {
        }
        
        /// <summary>
        /// Keeps the preset binding but targets a caller-given address. The string must parse as an
        /// absolute URI for EndpointAddress. Every preset binding uses an https transport, so an
        /// http address does not match it.
        /// </summary>
        public BelnonoWebServiceV3Client(BelnonoWebServiceV3Client.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(BelnonoWebServiceV3Client.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        /// <summary>
        /// Same as the string overload but takes a ready EndpointAddress, which can also carry
        /// identity or headers that a bare string cannot.
        /// </summary>
        public BelnonoWebServiceV3Client(BelnonoWebServiceV3Client.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(BelnonoWebServiceV3Client.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        }
        
        /// <summary>
        /// Bypasses the EndpointConfiguration presets entirely. The caller supplies both binding
        /// and address, and neither is checked here.
        /// </summary>
        public BelnonoWebServiceV3Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Exposes the HTTP cookie store of the underlying channel, for example to keep a session
        /// cookie across calls. Whether the channel offers a cookie manager depends on the binding
        /// in use.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                // Reading InnerChannel creates the channel if none exists yet. GetProperty returns
                // null when the channel stack has no cookie manager.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    // Returns null rather than throwing when the binding has no cookie manager, so
                    // callers must check the result before adding cookies.
                    return null;
                }
            }
            set {
                // The setter uses the same lookup as the getter, but it cannot ignore a missing
                // manager because the assignment would be lost without notice.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    // Throws instead of returning silently, so a caller who sets cookies on a
                    // binding without cookie support learns of it at once.
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCo" +
                            "okieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// Each Completed event is raised at most once per XxxAsync call, after the reply, a fault
        /// or a cancellation. If no handler is attached when the call finishes, the result is
        /// dropped. Handlers must check Error before reading any result.
        /// </summary>
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.GetIdentityTokenCompletedEventArgs> GetIdentityTokenCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.AuthenticateCompletedEventArgs> AuthenticateCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.ValidateTokenCompletedEventArgs> ValidateTokenCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.TestCompletedEventArgs> TestCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.TestExceptionCompletedEventArgs> TestExceptionCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.SearchCompletedEventArgs> SearchCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.GenerateWebAppTokenCompletedEventArgs> GenerateWebAppTokenCompleted;
        
        /// <summary>
        /// RegisterForPushNotifications, StorePicture, Open and Close return nothing. Their events
        /// therefore use plain AsyncCompletedEventArgs, which carries only Error, Cancelled and
        /// UserState.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterForPushNotificationsCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.GetActivitiesCompletedEventArgs> GetActivitiesCompleted;
        
        public event System.EventHandler<Belnono.BelnonoWebServiceV3.AddHistoryCompletedEventArgs> AddHistoryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StorePictureCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <summary>
        /// This is an explicit interface member, so it is reachable only through a
        /// BelnonoWebServiceV3-typed reference, and the attribute hides it from IntelliSense. It
        /// forwards to base.Channel, which is the proxy returned by CreateChannel. The IAsyncResult
        /// it returns must later be passed to EndGetIdentityToken on the same client.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginGetIdentityToken(string requestTokenId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIdentityToken(requestTokenId, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndGetIdentityToken(System.IAsyncResult result) {
            // Waits for the reply if it has not arrived yet. A service fault or communication
            // error is thrown from here, not from the Begin call.
            return base.Channel.EndGetIdentityToken(result);
        }
        
        /// <summary>
        /// InvokeAsync passes back the exact array built in GetIdentityTokenAsync, so index 0 holds
        /// requestTokenId. The cast assumes that layout.
        /// </summary>
        private System.IAsyncResult OnBeginGetIdentityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string requestTokenId = ((string)(inValues[0]));
            // The cast to the interface is needed because BeginGetIdentityToken is implemented
            // explicitly and cannot be called through this directly.
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginGetIdentityToken(requestTokenId, callback, asyncState);
        }
        
        /// <summary>
        /// If the End call throws, InvokeAsync catches the exception and reports it as Error on the
        /// completed event instead of letting it escape.
        /// </summary>
        private object[] OnEndGetIdentityToken(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndGetIdentityToken(result);
            // The single return value goes into a one-element array. This array becomes Results in
            // the completed args and is handed to GetIdentityTokenCompletedEventArgs.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the posted callback. state is the InvokeAsyncCompletedEventArgs built by
        /// ClientBase, holding Results, Error, Cancelled and UserState.
        /// </summary>
        private void OnGetIdentityTokenCompleted(object state) {
            // Returns without doing anything if no handler is attached, so no args object is built
            // for an unobserved call.
            if ((this.GetIdentityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIdentityTokenCompleted(this, new Belnono.BelnonoWebServiceV3.GetIdentityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers cannot tell concurrent
        /// GetIdentityToken calls apart by UserState.
        /// </summary>
        public void GetIdentityTokenAsync(string requestTokenId) {
            this.GetIdentityTokenAsync(requestTokenId, null);
        }

        /// <summary>
        /// Starts the call and returns at once. userState comes back as UserState on the completed
        /// args, which lets a handler match replies to requests when several calls overlap.
        /// </summary>
        public void GetIdentityTokenAsync(string requestTokenId, object userState) {
            // The delegates are built only on the first call and kept in fields, so later calls
            // reuse them.
            if ((this.onBeginGetIdentityTokenDelegate == null)) {
                this.onBeginGetIdentityTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginGetIdentityToken);
            }
            if ((this.onEndGetIdentityTokenDelegate == null)) {
                this.onEndGetIdentityTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndGetIdentityToken);
            }
            if ((this.onGetIdentityTokenCompletedDelegate == null)) {
                this.onGetIdentityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIdentityTokenCompleted);
            }
            // The argument array order must match the indices read in OnBeginGetIdentityToken.
            // Adding a parameter means updating both places.
            base.InvokeAsync(this.onBeginGetIdentityTokenDelegate, new object[] {
                        requestTokenId}, this.onEndGetIdentityTokenDelegate, this.onGetIdentityTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The userName and password are forwarded unchanged to the channel and serialised into the
        /// request. The binding decides how the message is protected on the wire.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticate(userName, password, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndAuthenticate(System.IAsyncResult result) {
            // Returns the service's string reply for the login. The string is passed through
            // unchanged, and any fault is thrown here.
            return base.Channel.EndAuthenticate(result);
        }
        
        /// <summary>
        /// Index 0 is userName and index 1 is password, matching the order of the array built in
        /// AuthenticateAsync. Swapping them there would send the arguments to the wrong parameters
        /// without any error.
        /// </summary>
        private System.IAsyncResult OnBeginAuthenticate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginAuthenticate(userName, password, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply as Results[0] for AuthenticateCompletedEventArgs.
        /// </summary>
        private object[] OnEndAuthenticate(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndAuthenticate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AuthenticateCompleted with the string reply, or with Error set when the call
        /// failed.
        /// </summary>
        private void OnAuthenticateCompleted(object state) {
            if ((this.AuthenticateCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateCompleted(this, new Belnono.BelnonoWebServiceV3.AuthenticateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void AuthenticateAsync(string userName, string password) {
            this.AuthenticateAsync(userName, password, null);
        }

        /// <summary>
        /// Both credentials travel in a two-element array through InvokeAsync, and
        /// OnBeginAuthenticate unpacks them.
        /// </summary>
        public void AuthenticateAsync(string userName, string password, object userState) {
            if ((this.onBeginAuthenticateDelegate == null)) {
                this.onBeginAuthenticateDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginAuthenticate);
            }
            if ((this.onEndAuthenticateDelegate == null)) {
                this.onEndAuthenticateDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndAuthenticate);
            }
            if ((this.onAuthenticateCompletedDelegate == null)) {
                this.onAuthenticateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateCompleted);
            }
            // Element order: userName, then password.
            base.InvokeAsync(this.onBeginAuthenticateDelegate, new object[] {
                        userName,
                        password}, this.onEndAuthenticateDelegate, this.onAuthenticateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// ValidateToken returns a bool. On this path it comes back unboxed from EndValidateToken.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginValidateToken(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateToken(token, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndValidateToken(System.IAsyncResult result) {
            // Returns the service's answer for the token, with true or false decided remotely. A
            // transport failure throws here instead of returning false.
            return base.Channel.EndValidateToken(result);
        }
        
        private System.IAsyncResult OnBeginValidateToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginValidateToken(token, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into the result array. ValidateTokenCompletedEventArgs receives it as
        /// Results.
        /// </summary>
        private object[] OnEndValidateToken(System.IAsyncResult result) {
            bool retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndValidateToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// A false result and a failed call are different: a failed call sets Error, while a false
        /// result arrives with Error null.
        /// </summary>
        private void OnValidateTokenCompleted(object state) {
            if ((this.ValidateTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateTokenCompleted(this, new Belnono.BelnonoWebServiceV3.ValidateTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateTokenAsync(string token) {
            this.ValidateTokenAsync(token, null);
        }

        /// <summary>
        /// Same lazy delegate setup as the other operations, with the token as the only argument.
        /// </summary>
        public void ValidateTokenAsync(string token, object userState) {
            if ((this.onBeginValidateTokenDelegate == null)) {
                this.onBeginValidateTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginValidateToken);
            }
            if ((this.onEndValidateTokenDelegate == null)) {
                this.onEndValidateTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndValidateToken);
            }
            if ((this.onValidateTokenCompletedDelegate == null)) {
                this.onValidateTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateTokenCompleted);
            }
            base.InvokeAsync(this.onBeginValidateTokenDelegate, new object[] {
                        token}, this.onEndValidateTokenDelegate, this.onValidateTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Test takes no arguments besides the async plumbing and returns a bool.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginTest(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTest(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndTest(System.IAsyncResult result) {
            return base.Channel.EndTest(result);
        }
        
        /// <summary>
        /// inValues is ignored because TestAsync passes null as the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginTest(callback, asyncState);
        }
        
        /// <summary>
        /// The bool reply is boxed as Results[0].
        /// </summary>
        private object[] OnEndTest(System.IAsyncResult result) {
            bool retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndTest(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TestCompleted with the boxed bool, or with Error set.
        /// </summary>
        private void OnTestCompleted(object state) {
            if ((this.TestCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.TestCompleted(this, new Belnono.BelnonoWebServiceV3.TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestAsync() {
            this.TestAsync(null);
        }

        /// <summary>
        /// Sets up the Test delegates on first use and then starts the call.
        /// </summary>
        public void TestAsync(object userState) {
            if ((this.onBeginTestDelegate == null)) {
                this.onBeginTestDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginTest);
            }
            if ((this.onEndTestDelegate == null)) {
                this.onEndTestDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndTest);
            }
            if ((this.onTestCompletedDelegate == null)) {
                this.onTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestCompleted);
            }
            // null stands in for the argument array because there is nothing to send, and
            // OnBeginTest never reads it.
            base.InvokeAsync(this.onBeginTestDelegate, null, this.onEndTestDelegate, this.onTestCompletedDelegate, userState);
        }
        
        /// <summary>
        /// TestException has no arguments and returns a string. Any fault the service sends back is
        /// thrown from EndTestException.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginTestException(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestException(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndTestException(System.IAsyncResult result) {
            // A fault received for this call is thrown here. On the event path it ends up as Error
            // on TestExceptionCompleted.
            return base.Channel.EndTestException(result);
        }
        
        /// <summary>
        /// Like OnBeginTest, this ignores inValues, which TestExceptionAsync passes as null.
        /// </summary>
        private System.IAsyncResult OnBeginTestException(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginTestException(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply as Results[0].
        /// </summary>
        private object[] OnEndTestException(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndTestException(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TestExceptionCompleted with the string reply, or with Error set.
        /// </summary>
        private void OnTestExceptionCompleted(object state) {
            if ((this.TestExceptionCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.TestExceptionCompleted(this, new Belnono.BelnonoWebServiceV3.TestExceptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestExceptionAsync() {
            this.TestExceptionAsync(null);
        }

        /// <summary>
        /// Sets up the TestException delegates on first use and starts the call with no arguments.
        /// </summary>
        public void TestExceptionAsync(object userState) {
            if ((this.onBeginTestExceptionDelegate == null)) {
                this.onBeginTestExceptionDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginTestException);
            }
            if ((this.onEndTestExceptionDelegate == null)) {
                this.onEndTestExceptionDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndTestException);
            }
            if ((this.onTestExceptionCompletedDelegate == null)) {
                this.onTestExceptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestExceptionCompleted);
            }
            // null argument array, as for Test.
            base.InvokeAsync(this.onBeginTestExceptionDelegate, null, this.onEndTestExceptionDelegate, this.onTestExceptionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Search takes five inputs: two strings and three ints. The reply is returned as a single
        /// string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginSearch(string token, string query, int mask, int field, int maxResults, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(token, query, mask, field, maxResults, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndSearch(System.IAsyncResult result) {
            return base.Channel.EndSearch(result);
        }
        
        /// <summary>
        /// Unpacks five positional values. The ints were boxed when SearchAsync built the array, so
        /// each cast unboxes an int, and the order must stay token, query, mask, field, maxResults.
        /// </summary>
        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string query = ((string)(inValues[1]));
            int mask = ((int)(inValues[2]));
            int field = ((int)(inValues[3]));
            int maxResults = ((int)(inValues[4]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginSearch(token, query, mask, field, maxResults, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply as Results[0].
        /// </summary>
        private object[] OnEndSearch(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndSearch(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SearchCompleted with the string reply, or with Error set.
        /// </summary>
        private void OnSearchCompleted(object state) {
            if ((this.SearchCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchCompleted(this, new Belnono.BelnonoWebServiceV3.SearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchAsync(string token, string query, int mask, int field, int maxResults) {
            this.SearchAsync(token, query, mask, field, maxResults, null);
        }

        /// <summary>
        /// mask, field and maxResults are passed as given. Their meaning and valid ranges are
        /// decided by the service, not checked here.
        /// </summary>
        public void SearchAsync(string token, string query, int mask, int field, int maxResults, object userState) {
            if ((this.onBeginSearchDelegate == null)) {
                this.onBeginSearchDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginSearch);
            }
            if ((this.onEndSearchDelegate == null)) {
                this.onEndSearchDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndSearch);
            }
            if ((this.onSearchCompletedDelegate == null)) {
                this.onSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchCompleted);
            }
            // Boxes the three ints into the object array. Changing a parameter's type would also
            // require changing the matching cast in OnBeginSearch, or the unboxing throws
            // InvalidCastException.
            base.InvokeAsync(this.onBeginSearchDelegate, new object[] {
                        token,
                        query,
                        mask,
                        field,
                        maxResults}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes an existing token and asks the service for another token string in return.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateWebAppToken(token, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndGenerateWebAppToken(System.IAsyncResult result) {
            // Returns the new token string from the reply, or throws on a fault.
            return base.Channel.EndGenerateWebAppToken(result);
        }
        
        /// <summary>
        /// Index 0 holds the token passed to GenerateWebAppTokenAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGenerateWebAppToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginGenerateWebAppToken(token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned token string as Results[0].
        /// </summary>
        private object[] OnEndGenerateWebAppToken(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndGenerateWebAppToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GenerateWebAppTokenCompleted with the new token string, or with Error set.
        /// </summary>
        private void OnGenerateWebAppTokenCompleted(object state) {
            if ((this.GenerateWebAppTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateWebAppTokenCompleted(this, new Belnono.BelnonoWebServiceV3.GenerateWebAppTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GenerateWebAppTokenAsync(string token) {
            this.GenerateWebAppTokenAsync(token, null);
        }

        /// <summary>
        /// Caches the GenerateWebAppToken delegates on first use and starts the call with the token
        /// as the only argument.
        /// </summary>
        public void GenerateWebAppTokenAsync(string token, object userState) {
            if ((this.onBeginGenerateWebAppTokenDelegate == null)) {
                this.onBeginGenerateWebAppTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginGenerateWebAppToken);
            }
            if ((this.onEndGenerateWebAppTokenDelegate == null)) {
                this.onEndGenerateWebAppTokenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndGenerateWebAppToken);
            }
            if ((this.onGenerateWebAppTokenCompletedDelegate == null)) {
                this.onGenerateWebAppTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateWebAppTokenCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateWebAppTokenDelegate, new object[] {
                        token}, this.onEndGenerateWebAppTokenDelegate, this.onGenerateWebAppTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A void operation: three string inputs and no reply value, so success shows only as the
        /// absence of an exception.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterForPushNotifications(token, deviceId, messagingProviderName, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndRegisterForPushNotifications(System.IAsyncResult result) {
            // There is nothing to return, but calling End is still required to complete the call
            // and to throw any fault.
            base.Channel.EndRegisterForPushNotifications(result);
        }
        
        /// <summary>
        /// Index order token, deviceId, messagingProviderName matches the array built in
        /// RegisterForPushNotificationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRegisterForPushNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string deviceId = ((string)(inValues[1]));
            string messagingProviderName = ((string)(inValues[2]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginRegisterForPushNotifications(token, deviceId, messagingProviderName, callback, asyncState);
        }
        
        private object[] OnEndRegisterForPushNotifications(System.IAsyncResult result) {
            ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndRegisterForPushNotifications(result);
            // Returns null because the operation has no result. The completed handler below never
            // reads Results.
            return null;
        }
        
        /// <summary>
        /// Raises RegisterForPushNotificationsCompleted. The handler can only inspect Error,
        /// Cancelled and UserState.
        /// </summary>
        private void OnRegisterForPushNotificationsCompleted(object state) {
            if ((this.RegisterForPushNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterForPushNotificationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterForPushNotificationsAsync(string token, string deviceId, string messagingProviderName) {
            this.RegisterForPushNotificationsAsync(token, deviceId, messagingProviderName, null);
        }

        /// <summary>
        /// Caches the delegates and sends the three strings as one array, in the same order
        /// OnBeginRegisterForPushNotifications reads them.
        /// </summary>
        public void RegisterForPushNotificationsAsync(string token, string deviceId, string messagingProviderName, object userState) {
            if ((this.onBeginRegisterForPushNotificationsDelegate == null)) {
                this.onBeginRegisterForPushNotificationsDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginRegisterForPushNotifications);
            }
            if ((this.onEndRegisterForPushNotificationsDelegate == null)) {
                this.onEndRegisterForPushNotificationsDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndRegisterForPushNotifications);
            }
            if ((this.onRegisterForPushNotificationsCompletedDelegate == null)) {
                this.onRegisterForPushNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterForPushNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterForPushNotificationsDelegate, new object[] {
                        token,
                        deviceId,
                        messagingProviderName}, this.onEndRegisterForPushNotificationsDelegate, this.onRegisterForPushNotificationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a date range and a collection of strings. DateTime is a value type and is boxed
        /// when it travels through the InvokeAsync argument array.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActivities(token, start, end, initials, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndGetActivities(System.IAsyncResult result) {
            // Returns the service's string reply for the requested range, or throws on a fault.
            return base.Channel.EndGetActivities(result);
        }
        
        /// <summary>
        /// Unboxes start and end from indices 1 and 2 and casts index 3 back to the
        /// ObservableCollection. The array layout from GetActivitiesAsync must not change without
        /// changing these casts.
        /// </summary>
        private System.IAsyncResult OnBeginGetActivities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.DateTime start = ((System.DateTime)(inValues[1]));
            System.DateTime end = ((System.DateTime)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<string> initials = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[3]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginGetActivities(token, start, end, initials, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply as Results[0].
        /// </summary>
        private object[] OnEndGetActivities(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndGetActivities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetActivitiesCompleted with the string reply, or with Error set.
        /// </summary>
        private void OnGetActivitiesCompleted(object state) {
            if ((this.GetActivitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.GetActivitiesCompleted(this, new Belnono.BelnonoWebServiceV3.GetActivitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetActivitiesAsync(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials) {
            this.GetActivitiesAsync(token, start, end, initials, null);
        }

        /// <summary>
        /// start and end are sent as given. Whether end must follow start, and how the DateTime
        /// kind is treated, is decided by serialisation and the service, not checked here.
        /// </summary>
        public void GetActivitiesAsync(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, object userState) {
            if ((this.onBeginGetActivitiesDelegate == null)) {
                this.onBeginGetActivitiesDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginGetActivities);
            }
            if ((this.onEndGetActivitiesDelegate == null)) {
                this.onEndGetActivitiesDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndGetActivities);
            }
            if ((this.onGetActivitiesCompletedDelegate == null)) {
                this.onGetActivitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActivitiesCompleted);
            }
            // The four-element array is read back by index in OnBeginGetActivities.
            base.InvokeAsync(this.onBeginGetActivitiesDelegate, new object[] {
                        token,
                        start,
                        end,
                        initials}, this.onEndGetActivitiesDelegate, this.onGetActivitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a token, an id string and text content. The reply is a string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddHistory(token, lnkConOrgId, content, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        string Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndAddHistory(System.IAsyncResult result) {
            // Returns the string reply, or throws on a fault.
            return base.Channel.EndAddHistory(result);
        }
        
        /// <summary>
        /// Index order token, lnkConOrgId, content matches AddHistoryAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAddHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string lnkConOrgId = ((string)(inValues[1]));
            string content = ((string)(inValues[2]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginAddHistory(token, lnkConOrgId, content, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply as Results[0].
        /// </summary>
        private object[] OnEndAddHistory(System.IAsyncResult result) {
            string retVal = ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndAddHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AddHistoryCompleted with the string reply, or with Error set.
        /// </summary>
        private void OnAddHistoryCompleted(object state) {
            if ((this.AddHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.AddHistoryCompleted(this, new Belnono.BelnonoWebServiceV3.AddHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddHistoryAsync(string token, string lnkConOrgId, string content) {
            this.AddHistoryAsync(token, lnkConOrgId, content, null);
        }

        /// <summary>
        /// Caches the AddHistory delegates on first use and sends the three strings as one array.
        /// </summary>
        public void AddHistoryAsync(string token, string lnkConOrgId, string content, object userState) {
            if ((this.onBeginAddHistoryDelegate == null)) {
                this.onBeginAddHistoryDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginAddHistory);
            }
            if ((this.onEndAddHistoryDelegate == null)) {
                this.onEndAddHistoryDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndAddHistory);
            }
            if ((this.onAddHistoryCompletedDelegate == null)) {
                this.onAddHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginAddHistoryDelegate, new object[] {
                        token,
                        lnkConOrgId,
                        content}, this.onEndAddHistoryDelegate, this.onAddHistoryCompletedDelegate, userState);
        }

        /// <summary>
        /// Uploads raw bytes with a file name for a contact. This is a void operation, so only
        /// failure is reported.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginStorePicture(token, contactId, fileName, data, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3.EndStorePicture(System.IAsyncResult result) {
            // As with other void operations, End must still be called to finish the call and to
            // throw any fault.
            base.Channel.EndStorePicture(result);
        }
        
        /// <summary>
        /// Index 3 holds the byte array. The other three indices hold the strings in parameter
        /// order.
        /// </summary>
        private System.IAsyncResult OnBeginStorePicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string contactId = ((string)(inValues[1]));
            string fileName = ((string)(inValues[2]));
            byte[] data = ((byte[])(inValues[3]));
            return ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).BeginStorePicture(token, contactId, fileName, data, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation produces no result.
        /// </summary>
        private object[] OnEndStorePicture(System.IAsyncResult result) {
            ((Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3)(this)).EndStorePicture(result);
            return null;
        }
        
        /// <summary>
        /// Raises StorePictureCompleted with only Error, Cancelled and UserState.
        /// </summary>
        private void OnStorePictureCompleted(object state) {
            if ((this.StorePictureCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.StorePictureCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StorePictureAsync(string token, string contactId, string fileName, byte[] data) {
            this.StorePictureAsync(token, contactId, fileName, data, null);
        }
        
        /// <summary>
        /// The byte array goes into the argument array as is. The int.MaxValue limits in
        /// GetBindingForEndpoint apply to messages received, not to this request.
        /// </summary>
        public void StorePictureAsync(string token, string contactId, string fileName, byte[] data, object userState) {
            if ((this.onBeginStorePictureDelegate == null)) {
                this.onBeginStorePictureDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginStorePicture);
            }
            if ((this.onEndStorePictureDelegate == null)) {
                this.onEndStorePictureDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndStorePicture);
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
        
        /// <summary>
        /// Opening goes through ICommunicationObject, which ClientBase implements explicitly, hence
        /// the cast. inValues is unused because OpenAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// EndOpen throws if opening failed. InvokeAsync turns that into Error on OpenCompleted.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// Raises OpenCompleted once the client has finished opening, or with Error set if it
        /// failed.
        /// </summary>
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Opens the client without blocking. Operations called before this finishes open the
        /// channel on their own, so OpenAsync is optional.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Closing also goes through the explicit ICommunicationObject implementation. inValues is
        /// unused.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// EndClose throws if closing failed, and InvokeAsync reports that as Error.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// Raises CloseCompleted once the client has finished closing, or with Error set if it
        /// failed.
        /// </summary>
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Closes the client without blocking. After CloseCompleted reports success, the client
        /// cannot be used for further calls.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Replaces the default proxy with the nested channel below, so base.Channel in every
        /// explicit Begin/End method reaches BelnonoWebServiceV3ClientChannel.
        /// </summary>
        protected override Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3 CreateChannel() {
            return new BelnonoWebServiceV3ClientChannel(this);
        }
        
        /// <summary>
        /// Both limits are raised to int.MaxValue so large responses and uploads are
        /// not rejected at the defaults. For buffered transfer MaxBufferSize must equal
        /// MaxReceivedMessageSize, which is why they are set together.
        /// </summary>
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(BelnonoWebServiceV3Client.EndpointConfiguration endpointConfiguration) {
            // The first preset and Soap11 build the same binding: a BasicHttpBinding sends SOAP
            // 1.1 messages, and only the address differs between them.
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.BasicHttpBinding_BelnonoWebServiceV3)) {
                // Transport security, as the preset's https address needs.
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.Transport);
                result.MaxBufferSize = int.MaxValue;
                result.MaxReceivedMessageSize = int.MaxValue;
                return result;
            }
            // Same settings as the first preset, kept as a separate branch so each enum value maps
            // to its own endpoint.
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.Soap11)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.Transport);
                result.MaxBufferSize = int.MaxValue;
                result.MaxReceivedMessageSize = int.MaxValue;
                return result;
            }
            // SOAP 1.2 needs a custom binding. The text encoder's default message version is SOAP
            // 1.2 with WS-Addressing 1.0.
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.Soap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                // The encoder must be added before the transport, because a custom binding
                // requires its transport element to come last.
                result.Elements.Add(textBindingElement);
                // The https transport, as the preset's https address needs.
                System.ServiceModel.Channels.HttpsTransportBindingElement httpBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpBindingElement.MaxBufferSize = int.MaxValue;
                httpBindingElement.MaxReceivedMessageSize = int.MaxValue;
                result.Elements.Add(httpBindingElement);
                return result;
            }
            // Reached only for a value outside the three named members, such as an out-of-range
            // cast int. The message then shows that number.
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        /// <summary>
        /// Maps each preset to its own address. These must stay consistent with the bindings chosen
        /// above, since all three use https.
        /// </summary>
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(BelnonoWebServiceV3Client.EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.BasicHttpBinding_BelnonoWebServiceV3)) {
                return new System.ServiceModel.EndpointAddress("https://crm.example/webservice/BelnonoWebServiceV3.svc");
            }
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.Soap11)) {
                return new System.ServiceModel.EndpointAddress("https://crm.example/webservice/BelnonoWebServiceV3.svc/Soap11");
            }
            if ((endpointConfiguration == BelnonoWebServiceV3Client.EndpointConfiguration.Soap12)) {
                return new System.ServiceModel.EndpointAddress("https://crm.example/webservice/BelnonoWebServiceV3.svc/Soap12");
            }
            // Same fallback as the binding lookup, so an unknown value fails before any client is
            // built.
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        /// <summary>
        /// Adding a member here also requires a branch in both GetBindingForEndpoint and
        /// GetEndpointAddress. Otherwise the constructors throw InvalidOperationException for it.
        /// </summary>
        public enum EndpointConfiguration {
            
            BasicHttpBinding_BelnonoWebServiceV3,
            
            Soap11,
            
            Soap12,
        }
        
        /// <summary>
        /// The contract proxy behind base.Channel. Each Begin method packs its arguments into an
        /// object array in contract order and starts the call through ChannelBase.BeginInvoke by
        /// operation name. Each End method passes the same name to EndInvoke and casts the reply.
        /// </summary>
        private class BelnonoWebServiceV3ClientChannel : System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>.ChannelBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3>, Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3 {
            
            /// <summary>
            /// Binds the channel to the owning client, whose endpoint and binding it uses.
            /// </summary>
            public BelnonoWebServiceV3ClientChannel(System.ServiceModel.ClientBase<Belnono.BelnonoWebServiceV3.BelnonoWebServiceV3> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// The operation name string must match the contract operation exactly. A mismatch
            /// causes the call to fail instead of reaching the service.
            /// </summary>
            public System.IAsyncResult BeginGetIdentityToken(string requestTokenId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = requestTokenId;
                System.IAsyncResult _result = base.BeginInvoke("GetIdentityToken", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetIdentityToken(System.IAsyncResult result) {
                // An empty array because the operation has no out or ref parameters for EndInvoke
                // to fill.
                object[] _args = new object[0];
                // EndInvoke returns the reply as object, and the cast restores the contract's
                // return type.
                string _result = ((string)(base.EndInvoke("GetIdentityToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The argument array follows the contract parameter order: userName, then password.
            /// </summary>
            public System.IAsyncResult BeginAuthenticate(string userName, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = userName;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("Authenticate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the boxed reply back to the contract's string return type.
            /// </summary>
            public string EndAuthenticate(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Authenticate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts ValidateToken with the token as its single argument.
            /// </summary>
            public System.IAsyncResult BeginValidateToken(string token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("ValidateToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The reply arrives boxed and is unboxed to bool here.
            /// </summary>
            public bool EndValidateToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("ValidateToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// A zero-length argument array, because Test has no inputs.
            /// </summary>
            public System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Test", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the Test reply to bool.
            /// </summary>
            public bool EndTest(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Test", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Zero-length argument array, as for Test.
            /// </summary>
            public System.IAsyncResult BeginTestException(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("TestException", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Any fault the service returns for this call is thrown by EndInvoke, before the cast
            /// runs.
            /// </summary>
            public string EndTestException(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("TestException", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The five values are stored in contract order, with the ints boxed.
            /// </summary>
            public System.IAsyncResult BeginSearch(string token, string query, int mask, int field, int maxResults, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = token;
                _args[1] = query;
                _args[2] = mask;
                _args[3] = field;
                _args[4] = maxResults;
                System.IAsyncResult _result = base.BeginInvoke("Search", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the Search reply to string.
            /// </summary>
            public string EndSearch(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Search", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GenerateWebAppToken with the token as its single argument.
            /// </summary>
            public System.IAsyncResult BeginGenerateWebAppToken(string token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GenerateWebAppToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the GenerateWebAppToken reply to string.
            /// </summary>
            public string EndGenerateWebAppToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GenerateWebAppToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Three strings, packed in contract order.
            /// </summary>
            public System.IAsyncResult BeginRegisterForPushNotifications(string token, string deviceId, string messagingProviderName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = deviceId;
                _args[2] = messagingProviderName;
                System.IAsyncResult _result = base.BeginInvoke("RegisterForPushNotifications", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The return value of EndInvoke is ignored because the operation is void. The call
            /// still completes the exchange and throws any fault.
            /// </summary>
            public void EndRegisterForPushNotifications(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterForPushNotifications", _args, result);
            }
            
            /// <summary>
            /// The two DateTimes are boxed, and the collection is stored in the array by reference.
            /// </summary>
            public System.IAsyncResult BeginGetActivities(string token, System.DateTime start, System.DateTime end, System.Collections.ObjectModel.ObservableCollection<string> initials, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = start;
                _args[2] = end;
                _args[3] = initials;
                System.IAsyncResult _result = base.BeginInvoke("GetActivities", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the GetActivities reply to string.
            /// </summary>
            public string EndGetActivities(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetActivities", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Packs token, lnkConOrgId and content in contract order.
            /// </summary>
            public System.IAsyncResult BeginAddHistory(string token, string lnkConOrgId, string content, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = lnkConOrgId;
                _args[2] = content;
                System.IAsyncResult _result = base.BeginInvoke("AddHistory", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the AddHistory reply to string.
            /// </summary>
            public string EndAddHistory(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddHistory", _args, result)));
                return _result;
            }

            /// <summary>
            /// The byte array is placed in the request array like the string arguments and is
            /// serialised with them.
            /// </summary>
            public System.IAsyncResult BeginStorePicture(string token, string contactId, string fileName, byte[] data, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = contactId;
                _args[2] = fileName;
                _args[3] = data;
                System.IAsyncResult _result = base.BeginInvoke("StorePicture", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Void end call: the reply is ignored, and only failures surface, as exceptions.
            /// </summary>
            public void EndStorePicture(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("StorePicture", _args, result);
            }
        }
    }
}
#pragma warning restore 1591
