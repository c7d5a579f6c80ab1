namespace LORVARA.RPU.Client.RPUProvider {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RPUProviderSoap", Namespace="http://tempuri.org/")]
    public partial class RPUProvider : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveUserRegistration", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveUserRegistration(string pKey, string userEmail) {
            this.Invoke("RemoveUserRegistration", new object[] {
                        pKey,
                        userEmail});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegisterPackageForUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterPackageForUser(string pKey, string unlockingKey, string packageName, string userEmail, int subscription, bool updateMode, string softwareLanguage, string softwareVersion, string platform, string userLanguage, string screenResolution, bool emailConfirm) {
            object[] results = this.Invoke("RegisterPackageForUser", new object[] {
                        pKey,
                        unlockingKey,
                        packageName,
                        userEmail,
                        subscription,
                        updateMode,
                        softwareLanguage,
                        softwareVersion,
                        platform,
                        userLanguage,
                        screenResolution,
                        emailConfirm});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitFeedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubmitFeedback(string pKey, string email, string packageName, string yourName, string subject, string rate, string message) {
            this.Invoke("SubmitFeedback", new object[] {
                        pKey,
                        email,
                        packageName,
                        yourName,
                        subject,
                        rate,
                        message});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/OpenNewSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int OpenNewSession(string pKey, string email, string packageName) {
            object[] results = this.Invoke("OpenNewSession", new object[] {
                        pKey,
                        email,
                        packageName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRegistrationDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetRegistrationDetails(string pKey, ref string userID, ref string packageID, ref string sessionID, string email, string packageName, ref string packageLongName, ref string packageVersion, ref string packageLanguage, ref string registrationDate, ref string lastAccessDate, ref string numberOfSessions, ref string platform, ref string clientIP, ref string userAgent, ref string userLanguage, ref string screenResolution, ref string miscellaneous, ref string liveUpdate, ref string subscription) {
            object[] results = this.Invoke("GetRegistrationDetails", new object[] {
                        pKey,
                        userID,
                        packageID,
                        sessionID,
                        email,
                        packageName,
                        packageLongName,
                        packageVersion,
                        packageLanguage,
                        registrationDate,
                        lastAccessDate,
                        numberOfSessions,
                        platform,
                        clientIP,
                        userAgent,
                        userLanguage,
                        screenResolution,
                        miscellaneous,
                        liveUpdate,
                        subscription});
            userID = ((string)(results[0]));
            packageID = ((string)(results[1]));
            sessionID = ((string)(results[2]));
            packageLongName = ((string)(results[3]));
            packageVersion = ((string)(results[4]));
            packageLanguage = ((string)(results[5]));
            registrationDate = ((string)(results[6]));
            lastAccessDate = ((string)(results[7]));
            numberOfSessions = ((string)(results[8]));
            platform = ((string)(results[9]));
            clientIP = ((string)(results[10]));
            userAgent = ((string)(results[11]));
            userLanguage = ((string)(results[12]));
            screenResolution = ((string)(results[13]));
            miscellaneous = ((string)(results[14]));
            liveUpdate = ((string)(results[15]));
            subscription = ((string)(results[16]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSoftwareVersionFromServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSoftwareVersionFromServer(string pKey, string packageName) {
            object[] results = this.Invoke("GetSoftwareVersionFromServer", new object[] {
                        pKey,
                        packageName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSoftwareURLFromServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSoftwareURLFromServer(string pKey, string packageName) {
            object[] results = this.Invoke("GetSoftwareURLFromServer", new object[] {
                        pKey,
                        packageName});
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetRegistrationDetailsCompletedEventHandler(object sender, GetRegistrationDetailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRegistrationDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetRegistrationDetailsCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetSoftwareURLFromServerCompletedEventHandler(object sender, GetSoftwareURLFromServerCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSoftwareURLFromServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetSoftwareURLFromServerCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetSoftwareVersionFromServerCompletedEventHandler(object sender, GetSoftwareVersionFromServerCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSoftwareVersionFromServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetSoftwareVersionFromServerCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUserAgentCompletedEventHandler(object sender, GetUserAgentCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUserAgentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetUserAgentCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void OpenNewSessionCompletedEventHandler(object sender, OpenNewSessionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class OpenNewSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal OpenNewSessionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RegisterPackageForUserCompletedEventHandler(object sender, RegisterPackageForUserCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RegisterPackageForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal RegisterPackageForUserCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void RemoveUserRegistrationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
