/*
 * xUnit tests of the RPUBL calls that reach the RPUProvider service at the URL in the shipped
 * config, so that service must be running with its data.json. The RPUProviderService in this
 * document answers every registration with an empty string. It keeps registrations, session counts
 * and feedback in memory, so they change as the tests run. Several tests call RegisterSoftware
 * only so that the email is stored for the calls that follow.
 */
using System;
using LORVARA.RPU.Client;
using Xunit;

namespace LORVARA.RPU.Client.Tests
{
    /// <summary>
    /// The jobs that call the RPUProvider service, against the stand-in that the config points at
    /// </summary>
    public class ServiceTests : ConfigTests
    {
        [Fact]
        public void RegisteringIsRefusedAndLeavesTheSoftwareLocked()
        {
            // The service answers, but with an empty string, which the client is expected to
            // report as RegistrationFailed rather than ServerUnavailable.
            Assert.Equal((int)Enums.ActivateSoftwareError.RegistrationFailed, rpu.RegisterSoftware("new.user@example.com", false));
            Assert.Equal("new.user@example.com", rpu.GetRegistrationEmail());
            Assert.False(rpu.IsSoftwareUnlocked());
        }

        [Fact]
        public void ResendingTheConfirmationIsRefused()
        {
            rpu.RegisterSoftware("new.user@example.com", false);
            Assert.Equal((int)Enums.ActivateSoftwareError.RegistrationFailed, rpu.RegisterSoftware("", true));
            Assert.False(rpu.IsSoftwareUnlocked());
        }

        [Fact]
        public void UpdateCheckGivesThePackageVersionAndURL()
        {
            // The expected values are those of the RPUDemo entry in the service's data.
            Assert.Equal("2.1.0.0", rpu.GetSoftwareVersionFromServer());
            Assert.Equal("https://downloads.example.com/RPUDemo/2.1.0.0/setup.zip", rpu.GetSoftwareURLFromServer());

            // For an unknown package the service throws a FaultException, which the client is
            // expected to wrap in a plain Exception with this prefix. Assert.Throws checks the
            // exact type, so any subclass of Exception would fail the test.
            EditConfig(">RPUDemo<", ">UnknownPackage<");
            Exception error = Assert.Throws<Exception>(() => rpu.GetSoftwareVersionFromServer());
            Assert.StartsWith("Error getting software version from server: ", error.Message);
        }

        [Fact]
        public void NewSessionOfARegisteredEmailSucceeds()
        {
            // jane.doe needs an RPUDemo registration in the service data. Each successful session
            // raises its count and last access date there, and that change lasts for later tests.
            rpu.RegisterSoftware("jane.doe@example.com", false);
            Assert.Equal(0, rpu.OpenNewSession());
        }

        [Fact]
        public void RegistrationDetailsAreFilledByTheService()
        {
            string userID = "", packageID = "", sessionID = "", packageLongName = "", packageVersion = "", packageLanguage = "",
                registrationDate = "", lastAccessDate = "", numberOfSessions = "", platform = "", clientIP = "", userAgent = "",
                userLanguage = "", screenResolution = "", miscellaneous = "", liveUpdate = "", subscription = "";
            // The package name is passed in directly here rather than read from the config.
            rpu.GetRegistrationDetails(ref userID, ref packageID, ref sessionID, "jane.doe@example.com", "RPUDemo",
                ref packageLongName, ref packageVersion, ref packageLanguage, ref registrationDate, ref lastAccessDate,
                ref numberOfSessions, ref platform, ref clientIP, ref userAgent, ref userLanguage, ref screenResolution,
                ref miscellaneous, ref liveUpdate, ref subscription);

            // The session count and last access date are left unchecked because other tests change
            // them in the service.
            Assert.Equal("1001", userID);
            Assert.Equal("1", packageID);
            Assert.Equal("RPU Demo Application", packageLongName);
            Assert.Equal("2.1.0.0", packageVersion);
            Assert.Equal("2026-01-15 09:30:00", registrationDate);
            Assert.Equal("1920x1040x32", screenResolution);
            Assert.Equal("True", liveUpdate);
            Assert.Equal("1", subscription);
        }

        [Fact]
        public void FeedbackIsAccepted()
        {
            rpu.RegisterSoftware("jane.doe@example.com", false);
            // The test passes when no exception comes back. The service keeps the text in memory
            // and prints it to its console.
            rpu.SubmitFeedback("Jane", "Updates", "5", "Works well");
        }

        [Fact]
        public void RemovedRegistrationMustRegisterAgain()
        {
            // A whitespace-only address is expected to complete without throwing.
            rpu.RemoveUserRegistrationFromDB("   ");
            // john.roe needs a registration in the service data when the service starts, or this
            // session does not return 0.
            rpu.RegisterSoftware("john.roe@example.com", false);
            Assert.Equal(0, rpu.OpenNewSession());

            rpu.RemoveUserRegistrationFromDB("john.roe@example.com");
            // After the removal the service finds no registration and answers 1. The removal lasts
            // until the service restarts, because it reads data.json only at startup.
            Assert.Equal(1, rpu.OpenNewSession());
        }
    }
}
