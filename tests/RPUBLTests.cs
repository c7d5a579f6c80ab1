/*
 * xUnit tests of the RPUBL calls that work on the local config alone, plus the base class that
 * ServiceTests also uses. xUnit builds a new test class instance for each test, so the ConfigTests
 * constructor runs before every test and overwrites LORVARA.RPU.Client.dll.config with
 * Shipped.config. Tests then change that copy through EditConfig and expect the next RPUBL call to
 * see the change.
 */
using System;
using System.IO;
using LORVARA.RPU.Client;
using Xunit;

namespace LORVARA.RPU.Client.Tests
{
    /// <summary>
    /// Each test starts from a fresh copy of the shipped config in the working directory
    /// </summary>
    public abstract class ConfigTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this RPUBL is created before the
        /// config copy is made.
        /// </summary>
        protected readonly RPUBL rpu = new RPUBL();
        protected readonly string configPath;

        protected ConfigTests()
        {
            // Relative paths such as Shipped.config then resolve against the test assembly's
            // folder, beside the client dll.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(ConfigTests).Assembly.Location);
            configPath = Path.Combine(Environment.CurrentDirectory, "LORVARA.RPU.Client.dll.config");
            // The true argument lets the copy overwrite the file left by the previous test.
            File.Copy("Shipped.config", configPath, true);
        }

        protected void EditConfig(string oldText, string newText)
        {
            // A plain text replacement of every match. If oldText is absent, the file is written
            // back unchanged and the test runs on the shipped values.
            File.WriteAllText(configPath, File.ReadAllText(configPath).Replace(oldText, newText));
        }
    }

    /// <summary>
    /// The jobs that RPUBL does on its own config
    /// </summary>
    public class RPUBLTests : ConfigTests
    {
        [Fact]
        public void FreshConfigIsLockedAndGetsAnEmptyActivatedSetting()
        {
            // Asking whether the software is unlocked is expected to add an activated setting,
            // which the next line checks. A fresh config holds no key, so the empty key must not
            // validate.
            Assert.False(rpu.IsSoftwareUnlocked());
            Assert.Contains("<setting name=\"activated\"", File.ReadAllText(configPath));
            Assert.Equal("", rpu.GetUnlockingKeyFromConfig());
            Assert.False(rpu.ValidateUnlockingKey(""));
        }

        [Fact]
        public void KeyBuiltForAnotherPackageDoesNotValidate()
        {
            // Renaming the package makes GetUnlockingKey build a key for OtherPackage. Copying the
            // shipped config again brings back RPUDemo, so the checks show that the key depends on
            // the package name.
            EditConfig(">RPUDemo<", ">OtherPackage<");
            string otherKey = rpu.GetUnlockingKey();
            File.Copy("Shipped.config", configPath, true);

            Assert.NotEqual(otherKey, rpu.GetUnlockingKey());
            Assert.False(rpu.ValidateUnlockingKey(otherKey));
        }

        [Fact]
        public void RegisterSoftwareRejectsInvalidEmailAndKeepsEmailWhenServerIsUnavailable()
        {
            // An address that fails validation is refused before anything is stored.
            Assert.Equal((int)Enums.ActivateSoftwareError.InvalidRegistrationEmail, rpu.RegisterSoftware("not an email", false));
            Assert.Equal("", rpu.GetRegistrationEmail());

            // Port 1 points the client at a server that does not answer. The email is still
            // expected to be stored, and the software stays locked.
            EditConfig("http://localhost:8090/", "http://localhost:1/");
            Assert.Equal((int)Enums.ActivateSoftwareError.ServerUnavailable, rpu.RegisterSoftware("jane.doe@example.com", false));
            Assert.Equal("jane.doe@example.com", rpu.GetRegistrationEmail());
            Assert.False(rpu.IsSoftwareUnlocked());
        }

        [Fact]
        public void LocalInfoComesFromConfigAndEntryProgram()
        {
            Assert.Equal("RPUDemo", rpu.GetSoftwareName());
            Assert.Equal("en", rpu.GetSoftwareLanguage());
            // The expected version is that of the process's entry assembly, not that of the client
            // library.
            Assert.Equal(System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(), rpu.GetSoftwareVersion());
            Assert.Equal("", rpu.GetRegistrationEmail());
        }

        [Fact]
        public void UpdateModeAndSubscriptionAreReadBack()
        {
            // The shipped config has update mode on. Both setters write to the copy, and the
            // getters read it back.
            Assert.True(rpu.GetUpdateMode());
            rpu.SetUpdateMode(false);
            rpu.SetSubscription(3);
            Assert.False(rpu.GetUpdateMode());
            Assert.Equal(3, rpu.GetSubscription());

            // Puts text that is not a number in place of the subscription, which is expected to
            // read as 0 instead of throwing. The replacement hits every <value>3</value> in the
            // file.
            EditConfig("<value>3</value>", "<value>three</value>");
            Assert.Equal(0, rpu.GetSubscription());
        }

        [Fact]
        public void MissingUpdateModeAndSubscriptionAreCreatedWithTheValuesSet()
        {
            // Renaming the setting names makes both settings look missing. The getters then give
            // true and 0, and the setters are expected to create the settings.
            EditConfig("name=\"subscription\"", "name=\"removedSubscription\"");
            EditConfig("name=\"updateMode\"", "name=\"removedUpdateMode\"");
            Assert.True(rpu.GetUpdateMode());
            Assert.Equal(0, rpu.GetSubscription());

            rpu.SetSubscription(3);
            rpu.SetUpdateMode(false);
            Assert.Equal(3, rpu.GetSubscription());
            Assert.False(rpu.GetUpdateMode());
        }

        [Fact]
        public void DeactivateEmptiesEmailAndSubscription()
        {
            // Replaces every empty <value /> in the copy, so the registration email, among others,
            // receives this address.
            EditConfig("<value />", "<value>jane.doe@example.com</value>");
            rpu.SetSubscription(2);
            rpu.GetUnlockingKeyFromConfig();

            rpu.DeleteUnlockingKeyFromConfig();
            Assert.Equal("", rpu.GetRegistrationEmail());
            Assert.Equal(0, rpu.GetSubscription());
            Assert.False(rpu.IsSoftwareUnlocked());
        }

        [Fact]
        public void ValidateEmailFollowsTheRegularExpression()
        {
            // Plus signs and subdomains pass. A missing top-level domain, a space or a semicolon
            // fails.
            Assert.True(rpu.ValidateEmail("jane.doe+rpu@mail.example.com"));
            Assert.False(rpu.ValidateEmail("jane.doe@example"));
            Assert.False(rpu.ValidateEmail("jane doe@example.com"));
            Assert.False(rpu.ValidateEmail("jane;doe@example.com"));
        }
    }
}
