/*
 * A command-line sample that makes one RPUBL, chooses a job from the first argument and prints
 * what the RPUBL calls for that job return. A finished job returns 0. An exception from any call
 * prints its type name and message and returns 1. No command, an unknown one, or a wrong argument
 * count falls out of the switch to the usage line and returns 2.
 */
using System;
using LORVARA.RPU.Client;

namespace LORVARA.RPU.Client.Example
{
    /// <summary>
    /// Runs one job of RPUBL a command and prints what comes back. Run it from the folder that
    /// holds LORVARA.RPU.Client.dll and its .config.
    /// </summary>
    internal class Program
    {
        private static int Main(string[] args)
        {
            RPUBL rpu = new RPUBL();
            // With no arguments the command is empty, which matches no case, so the run ends at
            // the usage text instead of failing on args[0].
            string command = args.Length > 0 ? args[0] : "";
            try
            {
                // A case with a when guard matches only its exact argument count, so "register"
                // without an email skips its case and reaches the usage line. Cases without a
                // guard ignore any extra arguments.
                switch (command)
                {
                    case "status":
                        Console.WriteLine("unlocked: " + rpu.IsSoftwareUnlocked());
                        Console.WriteLine("name: " + rpu.GetSoftwareName());
                        Console.WriteLine("language: " + rpu.GetSoftwareLanguage());
                        Console.WriteLine("version: " + rpu.GetSoftwareVersion());
                        Console.WriteLine("registration email: " + rpu.GetRegistrationEmail());
                        Console.WriteLine("update mode: " + rpu.GetUpdateMode());
                        Console.WriteLine("subscription: " + rpu.GetSubscription());
                        return 0;
                    case "register" when args.Length == 2:
                        // The int result is cast to the enum so that its name prints; for example
                        // 2 prints ServerUnavailable. A value outside the four members prints as a
                        // bare number.
                        Console.WriteLine((Enums.ActivateSoftwareError)rpu.RegisterSoftware(args[1], false));
                        return 0;
                    case "confirm":
                        // Passes no email and true. The service tests call this resending the
                        // confirmation, and they run a register first.
                        Console.WriteLine((Enums.ActivateSoftwareError)rpu.RegisterSoftware("", true));
                        return 0;
                    case "session":
                        Console.WriteLine(rpu.OpenNewSession());
                        return 0;
                    case "update":
                        Console.WriteLine("server version: " + rpu.GetSoftwareVersionFromServer());
                        Console.WriteLine("download URL: " + rpu.GetSoftwareURLFromServer());
                        return 0;
                    case "details" when args.Length == 2:
                        // Each ref argument must be definitely assigned before the call, so every
                        // one starts empty. Any field the call leaves alone prints empty.
                        string userID = "", packageID = "", sessionID = "", packageLongName = "", packageVersion = "", packageLanguage = "",
                            registrationDate = "", lastAccessDate = "", numberOfSessions = "", platform = "", clientIP = "", userAgent = "",
                            userLanguage = "", screenResolution = "", miscellaneous = "", liveUpdate = "", subscription = "";
                        // The package name comes from GetSoftwareName, while the email comes from
                        // the command line.
                        rpu.GetRegistrationDetails(ref userID, ref packageID, ref sessionID, args[1], rpu.GetSoftwareName(),
                            ref packageLongName, ref packageVersion, ref packageLanguage, ref registrationDate, ref lastAccessDate,
                            ref numberOfSessions, ref platform, ref clientIP, ref userAgent, ref userLanguage, ref screenResolution,
                            ref miscellaneous, ref liveUpdate, ref subscription);
                        Console.WriteLine("user ID: " + userID + "\npackage ID: " + packageID + "\nsession ID: " + sessionID
                            + "\npackage long name: " + packageLongName + "\npackage version: " + packageVersion
                            + "\npackage language: " + packageLanguage + "\nregistration date: " + registrationDate
                            + "\nlast access: " + lastAccessDate + "\nsessions: " + numberOfSessions + "\nplatform: " + platform
                            + "\nclient IP: " + clientIP + "\nuser agent: " + userAgent + "\nuser language: " + userLanguage
                            + "\nscreen resolution: " + screenResolution + "\nmiscellaneous: " + miscellaneous
                            + "\nlive update: " + liveUpdate + "\nsubscription: " + subscription);
                        return 0;
                    case "feedback" when args.Length == 5:
                        rpu.SubmitFeedback(args[1], args[2], args[3], args[4]);
                        Console.WriteLine("feedback sent");
                        return 0;
                    case "remove" when args.Length == 2:
                        rpu.RemoveUserRegistrationFromDB(args[1]);
                        Console.WriteLine("registration removed");
                        return 0;
                    case "updatemode" when args.Length == 2:
                        // bool.Parse accepts True or False in any letter case. Other text throws
                        // FormatException, which the catch turns into exit code 1. The value
                        // printed next is read back from RPUBL, not echoed from the argument.
                        rpu.SetUpdateMode(bool.Parse(args[1]));
                        Console.WriteLine("update mode: " + rpu.GetUpdateMode());
                        return 0;
                    case "subscription" when args.Length == 2:
                        // int.Parse fails the same way on text that is not a number or on a value
                        // outside the int range.
                        rpu.SetSubscription(int.Parse(args[1]));
                        Console.WriteLine("subscription: " + rpu.GetSubscription());
                        return 0;
                    case "deactivate":
                        // The tests expect this to lock the software and to clear the stored email
                        // and subscription.
                        rpu.DeleteUnlockingKeyFromConfig();
                        Console.WriteLine("unlocked: " + rpu.IsSoftwareUnlocked());
                        return 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
            Console.WriteLine("usage: Example.exe status | register EMAIL | confirm | session | update | details EMAIL | feedback NAME SUBJECT RATE MESSAGE | remove EMAIL | updatemode True|False | subscription N | deactivate");
            return 2;
        }
    }
}
