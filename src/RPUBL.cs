/*
 * Registers, activates and tracks a desktop package against a SOAP registration service, keeping
 * its local state in the applicationSettings section of the executable's config file. Each service
 * call reopens that config from disk, encrypts the stored publicKey setting with Rijndael under
 * the privateKey property, and sends it as the first argument. Each call also routes through the
 * system proxy for the configured service URL. Activation builds a machine-bound string from the
 * package name, machine, domain and user name, encrypts it and stores it under "activated".
 * IsSoftwareUnlocked later decrypts that stored value and a freshly built one and compares them.
 * RegisterSoftware ties these together: it may save the email, calls the service, and writes the
 * activation key only when the server returns a non-empty user ID.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Configuration;
using System.Security.Cryptography;
using EncryptionClassLibrary;
using EncryptionClassLibrary.Encryption;
using System.Windows.Forms;
using System.Threading;

namespace LORVARA.RPU.Client
{
    /// <summary>
    /// This is the software update business logic layer class
    /// </summary>
    public class RPUBL
    {
        /// <summary>
        /// Symmetric key used by both EncryptWithRijndael and DecryptWithRijndael, so values stored
        /// by one can only be read back by the other while this value stays unchanged; changing it
        /// makes existing "activated" values fail validation.
        /// </summary>
        internal string privateKey
        {
            get
            {
                return "PRIVATE_KEY_PLACEHOLDER";
            }
        }

        #region Public Methods

        /// <summary>
        /// Get local software unlocking status
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsSoftwareUnlocked()
        {
            // Unlocked only if the stored "activated" value decrypts to the same text, ignoring
            // case, as the key rebuilt for the current machine and user; a missing or empty value
            // gives false.
            return ValidateUnlockingKey(this.GetUnlockingKeyFromConfig());
        }

        /// <summary>
        /// Remove user registration from LORVARA&RPU DB
        /// </summary>
        /// <param name="userEmail">User e-mail</param>
        public void RemoveUserRegistrationFromDB(string userEmail)
        {
            // A blank or whitespace-only email returns before any service call; a null email
            // throws here, because Trim is called on it.
            if (userEmail.Trim() == string.Empty)
            {
                return;
            }
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            // The config is located as the current directory plus the executing assembly's module
            // name, so it depends on the working directory, not only on where the executable
            // lives; OpenExeConfiguration then opens the matching .config file.
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            // Only the first section in the applicationSettings group is used, so every named
            // setting below must live in that first section.
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            // The plain publicKey setting is never sent; the server receives its
            // Rijndael-encrypted, Base64 form.
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));

            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            // Asks the system proxy settings which proxy applies to the service URL, then wraps
            // that address in a WebProxy that carries the logged-on user's default credentials.
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            // The endpoint comes from the config setting at each call, so editing that setting
            // redirects every service method without rebuilding.
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;

            //Remove User Registration
            try
            {
                theService.RemoveUserRegistration(pKey, userEmail);
            }
            catch (Exception ex)
            {
                // Only the inner message is kept in the new exception; the original type, inner
                // exception and stack trace are not passed on.
                throw new Exception("Error removing user registration from DB: " + ex.Message);
            }
        }

        /// <summary>
        /// Register software for user
        /// </summary>
        /// <param name="userEmail">User email</param>
        /// <param name="emailConfirm">Confirmation message to user</param>
        /// <returns></returns>
        public int RegisterSoftware(string userEmail, bool emailConfirm)
        {
            // An empty or malformed email is rejected only when emailConfirm is false; with
            // emailConfirm true the method carries on and may fall back to the stored regEmail
            // below.
            if (userEmail.Trim() == string.Empty || !this.ValidateEmail(userEmail))
            {
                if (!emailConfirm)
                {
                    return (int)Enums.ActivateSoftwareError.InvalidRegistrationEmail;
                }
            }
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;

            SettingElement publicKey = collection.Get("publicKey");

            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;

            // A valid new email is written to regEmail before the server is contacted, so it stays
            // saved even if registration then fails or the server is unreachable.
            if (userEmail.Trim() != string.Empty && !emailConfirm)
            {
                SettingElement regEmail = collection.Get("regEmail");
                regEmail.Value.ValueXml.InnerText = userEmail;
                // Saving with forceSaveAll and then refreshing the section lets later
                // ConfigurationManager reads in this process see the new value instead of a cached
                // copy.
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");
            }

            if (userEmail.Trim() == string.Empty)
            {
                if (emailConfirm)
                {
                    SettingElement regEmail = collection.Get("regEmail");
                    userEmail = regEmail.Value.ValueXml.InnerText;
                }
            }

            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));

            //Register Package
            SettingElement packageName = collection.Get("packageName");

            string userID = string.Empty;

            try
            {
                // All argument helpers run inside the try, so a failure in any of them, such as
                // bool.Parse in GetUpdateMode, is also reported as ServerUnavailable. The
                // unlocking key is sent as well so the server receives the same machine-bound
                // value that is stored locally.
                userID = theService.RegisterPackageForUser(pKey, this.GetUnlockingKey(), packageName.Value.ValueXml.InnerText, userEmail, this.GetSubscription(), this.GetUpdateMode(), this.GetSoftwareLanguage(), this.GetSoftwareVersion(), System.Environment.OSVersion.ToString(), this.GetUserLanguage(), this.GetClientScreenResolution(), emailConfirm);

                // A non-empty user ID is the only success signal; the local activation key is then
                // written, which makes IsSoftwareUnlocked return true on this machine and account.
                if (userID != string.Empty)
                {
                    this.SetUnlockingKeyInConfig();
                    return (int)Enums.ActivateSoftwareError.ActivationSucceeded;
                }
                else
                {
                    return (int)Enums.ActivateSoftwareError.RegistrationFailed;
                }
            }
            catch
            {
                // Every exception, whether from the network, the server, config reads or the
                // activation write, collapses into this one result code.
                return (int)Enums.ActivateSoftwareError.ServerUnavailable;

            }
        }

        /// <summary>
        /// Get user feedback
        /// </summary>
        /// <param name="yourName">User name</param>
        /// <param name="subject">Subject</param>
        /// <param name="rate">Satisfactory rate</param>
        /// <param name="message">Comments</param>
        public void SubmitFeedback(string yourName, string subject, string rate, string message)
        {
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));
            SettingElement packageName = collection.Get("packageName");
            SettingElement regEmail = collection.Get("regEmail");
            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;
            try
            {
                // The feedback is attributed to the email stored in regEmail, not to a
                // caller-supplied address, so it reflects the last saved registration.
                theService.SubmitFeedback(pKey, regEmail.Value.ValueXml.InnerText, packageName.Value.ValueXml.InnerText, yourName, subject, rate, message);
            }
            catch (Exception ex)
            {
                throw new Exception("Error submitting session feedback: " + ex.Message);
            }
        }

        /// <summary>
        /// Update stats before new session
        /// </summary>
        /// <returns>0 - success, 1 - register, 2 - update</returns>
        public int OpenNewSession()
        {
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));
            SettingElement packageName = collection.Get("packageName");
            SettingElement regEmail = collection.Get("regEmail");
            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;

            try
            {
                // The server's integer result is passed through unchanged; identification is by
                // the stored regEmail plus packageName.
                return theService.OpenNewSession(pKey, regEmail.Value.ValueXml.InnerText, packageName.Value.ValueXml.InnerText);

            }
            catch (Exception ex)
            {
                throw new Exception("Error updating session stats: " + ex.Message);
            }
        }

        /// <summary>
        /// Get registration details
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="packageID">Package ID</param>
        /// <param name="sessionID">Session ID</param>
        /// <param name="email">User email</param>
        /// <param name="packageName">Package name</param>
        /// <param name="packageLongName">Package long name</param>
        /// <param name="packageVersion">Package version</param>
        /// <param name="packageLanguage">Package language</param>
        /// <param name="registrationDate">Registration date</param>
        /// <param name="lastAccessDate">Last visite date</param>
        /// <param name="numberOfSessions">Number of visits</param>
        /// <param name="platform">User's OS</param>
        /// <param name="clientIP">Client IP</param>
        /// <param name="userAgent">User Agent (Browser + Version + OS)</param>
        /// <param name="userLanguage">User Language</param>
        /// <param name="screenResolution">User Screen Resolution</param>
        /// <param name="miscellaneous">User Miscellaneous</param>
        /// <param name="liveUpdate">Auto update</param>
        /// <param name="subscription">Subscription</param>
        public void GetRegistrationDetails(ref string userID, ref string packageID, ref string sessionID,
            string email, string packageName, ref string packageLongName, ref string packageVersion, ref string packageLanguage,
            ref string registrationDate, ref string lastAccessDate, ref string numberOfSessions,
            ref string platform, ref string clientIP, ref string userAgent, ref string userLanguage, ref string screenResolution,
            ref string miscellaneous, ref string liveUpdate, ref string subscription)
        {
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));

            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;

            // Unlike the other service calls, this one has no try block, so network and SOAP
            // exceptions reach the caller unwrapped. Every ref argument is overwritten with the
            // server's reply, while email and packageName are sent as given rather than read from
            // config.
            theService.GetRegistrationDetails(pKey, ref userID, ref packageID, ref sessionID,
            email, packageName, ref packageLongName, ref packageVersion, ref packageLanguage,
            ref registrationDate, ref lastAccessDate, ref numberOfSessions,
            ref platform, ref clientIP, ref userAgent, ref userLanguage, ref screenResolution,
            ref miscellaneous, ref liveUpdate, ref subscription);
        }

        /// <summary>
        /// Get software version from database
        /// </summary>
        /// <returns>Software version string</returns>
        public string GetSoftwareVersionFromServer()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));
            SettingElement packageName = collection.Get("packageName");
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;
            try
            {
                // The package name comes from config, so the server is asked about whatever
                // package this config names.
                return theService.GetSoftwareVersionFromServer(pKey, packageName.Value.ValueXml.InnerText);
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting software version from server: " + ex.Message);
            }
        }

        /// <summary>
        /// Get software download url from database
        /// </summary>
        /// <returns>Software url string</returns>
        public string GetSoftwareURLFromServer()
        {
            RPUProvider.RPUProvider theService = new LORVARA.RPU.Client.RPUProvider.RPUProvider();

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement publicKey = collection.Get("publicKey");
            string pKey = (EncryptWithRijndael(publicKey.Value.ValueXml.InnerText));
            SettingElement packageName = collection.Get("packageName");

            //Getting Proxy 
            System.Net.IWebProxy _systemWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            Uri answer = _systemWebProxy.GetProxy(new Uri(collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText));
            System.Net.IWebProxy _proxy = new System.Net.WebProxy(answer);
            _proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            theService.Proxy = _proxy;
            theService.Url = collection.Get("LORVARA_RPU_Client_RPUProvider_RPUProvider").Value.ValueXml.InnerText;
            try
            {
                // Same lookup as the version query, keyed by the encrypted public key and the
                // configured package name.
                return theService.GetSoftwareURLFromServer(pKey, packageName.Value.ValueXml.InnerText);
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting software URL from server: " + ex.Message);
            }

        }

        /// <summary>
        /// Get software version
        /// </summary>
        /// <returns>Software version string</returns>
        public string GetSoftwareVersion()
        {
            return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Get software language from config
        /// </summary>
        /// <returns>Software language string</returns>
        public string GetSoftwareLanguage()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement packageLanguage = collection.Get("packageLanguage");

            // A missing packageLanguage setting yields an empty string rather than an exception.
            if (packageLanguage != null)
            {
                return packageLanguage.Value.ValueXml.InnerText;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Get software name from config
        /// </summary>
        /// <returns>Software name string</returns>
        public string GetSoftwareName()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement packageName = collection.Get("packageName");

            // A missing packageName gives an empty string here, although GetUnlockingKey and the
            // service methods read the same setting without a null check.
            if (packageName != null)
            {
                return packageName.Value.ValueXml.InnerText;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Get AutoUpdate mode from config
        /// </summary>
        /// <returns>AutoUpdate mode boolean</returns>
        public bool GetUpdateMode()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement updateMode = collection.Get("updateMode");

            if (updateMode != null)
            {
                // bool.Parse accepts "True" or "False" in any letter case; any other text throws
                // FormatException, which this method does not catch.
                return bool.Parse(updateMode.Value.ValueXml.InnerText);
            }
            else
            {
                // With no updateMode setting, auto-update counts as on.
                return true;
            }
        }

        /// <summary>
        /// Set AutoUpdate mode in config
        /// </summary>
        /// <param name="updateMode">AutoUpdate mode boolean</param>
        public void SetUpdateMode(bool updateMode)
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement updateModeElement = collection.Get("updateMode");

            if (updateModeElement != null)
            {
                // Writes the exact text bool.Parse expects, so GetUpdateMode reads the value back
                // without error.
                updateModeElement.Value.ValueXml.InnerText = updateMode ? "True" : "False";
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");
            }
            else
            {
                // When the setting is absent it is created as a string setting with a detached
                // <value> element holding the text, then added to the collection so it is written
                // to the file.
                updateModeElement = new SettingElement("updateMode", SettingsSerializeAs.String);
                updateModeElement.Value = new SettingValueElement();
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "value", "");
                node.InnerText = updateMode ? "True" : "False";
                updateModeElement.Value.ValueXml = node;

                collection.Add(updateModeElement);
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");

            }
        }

        private string GetUserLanguage()
        {
            // Sends the current thread's culture tag, for example "en-US", which may differ from
            // the package language read from config.
            return Thread.CurrentThread.CurrentCulture.IetfLanguageTag;
        }

        private string GetClientScreenResolution()
        {
            // Built from the primary screen's working area, which excludes the taskbar, plus
            // colour depth; for example 1920x1040 at 32 bits gives "1920x1040x32".
            return Screen.PrimaryScreen.WorkingArea.Size.Width + "x"
                + Screen.PrimaryScreen.WorkingArea.Size.Height + "x" + Screen.PrimaryScreen.BitsPerPixel;
        }

        /// <summary>
        /// Get user registration email
        /// </summary>
        /// <returns>Registration email string</returns>
        public string GetRegistrationEmail()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);

            ClientSettingsSection csSection;

            csSection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]);
            System.Configuration.SettingElementCollection collection = csSection.Settings;
            SettingElement regEmail = collection.Get("regEmail");

            try
            {
                if (regEmail != null)
                {
                    // Trimmed so stray whitespace in the config file doesn't reach callers; any
                    // failure while reading returns an empty string.
                    return regEmail.Value.ValueXml.InnerText.Trim();
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Get user software subscription
        /// </summary>
        /// <returns>Number of subscriptions</returns>
        public int GetSubscription()
        {

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);

            ClientSettingsSection csSection;

            csSection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]);
            System.Configuration.SettingElementCollection collection = csSection.Settings;
            SettingElement subscription = collection.Get("subscription");

            try
            {
                if (subscription != null)
                {
                    // A value that is not a whole number makes int.Parse throw, which the catch
                    // turns into 0, the same result as a missing setting.
                    return int.Parse(subscription.Value.ValueXml.InnerText);
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Set user software subscription
        /// </summary>
        /// <param name="subscriptions">Number of subscriptions</param>
        public void SetSubscription(int subscriptions)
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);

            ClientSettingsSection csSection;

            csSection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]);
            System.Configuration.SettingElementCollection collection = csSection.Settings;
            SettingElement subscription = collection.Get("subscription");

            if (subscription != null)
            {
                // Stored as decimal text so GetSubscription's int.Parse can read it back.
                subscription.Value.ValueXml.InnerText = subscriptions.ToString();
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");
            }
            else
            {
                // Same creation pattern as SetUpdateMode: a new string setting whose <value>
                // element is created and filled before being added and saved.
                subscription = new SettingElement("subscription", SettingsSerializeAs.String);
                subscription.Value = new SettingValueElement();
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "value", "");
                node.InnerText = subscriptions.ToString();
                subscription.Value.ValueXml = node;
                collection.Add(subscription);
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Encrypt string using Rijndael algorithm (public key)
        /// </summary>
        /// <param name="data">String to encrypt</param>
        /// <returns>Ecnrypted string</returns>
        private string EncryptWithRijndael(string data)
        {
            // The same key and settings are used for encryption and decryption, so output from
            // this method is only meaningful to DecryptWithRijndael in this class.
            Symmetric sym = new Symmetric(Symmetric.Provider.Rijndael, true);
            Data key = new Data(this.privateKey);

            EncryptionClassLibrary.Encryption.Data cipher = sym.Encrypt(new Data(data), key);
            // Base64 turns the cipher bytes into text that can be stored in XML config and sent as
            // a SOAP string.
            return cipher.ToBase64();
        }

        /// <summary>
        /// Decrypt string using Rijndael algorithm (public key)
        /// </summary>
        /// <param name="data">String to decrypt</param>
        /// <returns>Decripted string</returns>
        private string DecryptWithRijndael(string data)
        {
            Symmetric sym = new Symmetric(Symmetric.Provider.Rijndael, true);
            Data key = new Data(this.privateKey);

            // The input must be valid Base64, otherwise Convert.FromBase64String throws
            // FormatException before decryption begins; a corrupted "activated" value therefore
            // makes ValidateUnlockingKey throw instead of returning false.
            EncryptionClassLibrary.Encryption.Data cipher = sym.Decrypt(new Data(
                  Convert.FromBase64String(data)), key);

            return cipher.ToString();
        }


        /// <summary>
        /// Validate user's email
        /// </summary>
        /// <param name="email">Email</param>
        /// <returns>True or false</returns>
        public bool ValidateEmail(string email)
        {
            string strRegex = @"^([0-9a-zA-Z]+[-._+&])*[0-9a-zA-Z]+@([-0-9a-zA-Z]+[.])+[a-zA-Z]{2,6}$";

            if (Regex.IsMatch(email, strRegex, RegexOptions.IgnoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Activation

        /// <summary>
        /// Create Unlock key (Machine/Domain/User/Package -> Software Name)
        /// </summary>
        /// <returns>Unlock key string</returns>
        public string GetUnlockingKey()
        {
            StringBuilder localKey = new StringBuilder();

            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement packageName = collection.Get("packageName");

            // Concatenates package name, machine name, domain and user name with no separator; for
            // example "Editor", "PC1", "HOME" and "user1" give "EditorPC1HOMEuser1". Moving the
            // config file to another machine or account therefore changes the expected key.
            localKey.Append(packageName.Value.ValueXml.InnerText);
            localKey.Append(Environment.MachineName);
            localKey.Append(Environment.UserDomainName);
            localKey.Append(Environment.UserName);

            // The result is what RegisterSoftware sends to the server and what
            // SetUnlockingKeyInConfig stores under "activated".
            return EncryptWithRijndael(localKey.ToString());
        }

        /// <summary>
        /// Validate unlock key
        /// </summary>
        /// <param name="key">Key to validate</param>
        /// <returns>True or false</returns>
        public bool ValidateUnlockingKey(string key)
        {
            // Empty and null keys are rejected before decryption, because an empty string cannot
            // be Base64-decoded into meaningful cipher text.
            if (key == null || key == string.Empty)
            {
                return false;
            }

            // Both sides are compared as decrypted plaintext rather than as cipher text, so the
            // check does not depend on two encryptions of the same text producing identical
            // Base64.
            string configKey = DecryptWithRijndael(key).ToUpper();
            string localKey = DecryptWithRijndael(this.GetUnlockingKey()).ToUpper();

            // Upper-casing both sides makes the match ignore case differences in machine, domain
            // or user names; for example "PC1" and "pc1" compare equal.
            if (configKey != localKey)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get Unlock key from application config file
        /// </summary>
        /// <returns>Unlock key string</returns>
        public string GetUnlockingKeyFromConfig()
        {

            try
            {
                string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
                var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
                System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
                SettingElement activated = collection.Get("activated");

                // A read with no "activated" setting creates an empty one and saves the file, so
                // even the first IsSoftwareUnlocked call writes to the config.
                if (activated == null)
                {
                    activated = new SettingElement("activated", SettingsSerializeAs.String);
                    activated.Value = new SettingValueElement();
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "value", "");
                    activated.Value.ValueXml = node;
                    collection.Add(activated);
                    mycon.Save(ConfigurationSaveMode.Modified, true);
                    ConfigurationManager.RefreshSection("applicationSettings");
                    return "";
                }
                else
                {
                    // Trimmed so surrounding whitespace in the XML doesn't break Base64 decoding
                    // in ValidateUnlockingKey.
                    return activated.Value.ValueXml.InnerText.Trim();
                }
            }
            catch
            {
                // Any failure while opening or writing the config is reported as "no key", which
                // IsSoftwareUnlocked turns into false.
                return "";
            }
        }

        /// <summary>
        /// Delete Unlock key from application config file
        /// </summary>
        public void DeleteUnlockingKeyFromConfig()
        {
            string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
            var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
            System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
            SettingElement activated = collection.Get("activated");
            SettingElement regEmail = collection.Get("regEmail");
            SettingElement subscription = collection.Get("subscription");

            // Nothing is cleared unless "activated" exists; when it does, regEmail and
            // subscription are reset as well, so the next IsSoftwareUnlocked returns false and
            // GetSubscription returns 0.
            if (activated != null)
            {
                activated.Value.ValueXml.InnerText = "";
                regEmail.Value.ValueXml.InnerText = "";
                subscription.Value.ValueXml.InnerText = "0";
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");
            }
        }

        /// <summary>
        /// Set Unlock key in application config file
        /// </summary>
        public bool SetUnlockingKeyInConfig()
        {
            // The key is computed before the try, so a failure while building it, such as a
            // missing packageName setting, throws to the caller instead of returning false.
            string key = this.GetUnlockingKey();

            try
            {
                string pathApplicationExecutable = Path.Combine(Environment.CurrentDirectory, Assembly.GetExecutingAssembly().ManifestModule.Name);
                var mycon = ConfigurationManager.OpenExeConfiguration(pathApplicationExecutable);
                System.Configuration.SettingElementCollection collection = ((ClientSettingsSection)mycon.GetSectionGroup("applicationSettings").Sections[0]).Settings;
                SettingElement activated = collection.Get("activated");

                if (activated == null)
                {
                    activated = new SettingElement("activated", SettingsSerializeAs.String);
                    activated.Value = new SettingValueElement();
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    System.Xml.XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "value", "");
                    // The new setting gets its value before being added, so a single Save writes
                    // the whole element.
                    node.InnerText = key;
                    activated.Value.ValueXml = node;
                    collection.Add(activated);
                }
                else
                {
                    activated.Value.ValueXml.InnerText = key;
                }
                // One save covers both branches, and the refresh makes the new key visible to
                // later reads in this process.
                mycon.Save(ConfigurationSaveMode.Modified, true);
                ConfigurationManager.RefreshSection("applicationSettings");

                return true;
            }
            catch
            {
                // Returns false on any failure while opening, changing or saving the config;
                // RegisterSoftware ignores this result and still reports success.
                return false;
            }
        }

        #endregion

    }
}
