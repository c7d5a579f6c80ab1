// Stand-in for the RPUProvider registration web service, the product maker's server, which can't
// be had. It serves the operations that LORVARA.RPU.Client's proxy calls, over SOAP through
// SoapCore, from the packages and registrations in data.json. It is a licence server stand-in:
// RegisterPackageForUser always refuses.
using System.ServiceModel;
using System.Text.Json;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSingleton(JsonSerializer.Deserialize<RPUProviderData>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), new JsonSerializerOptions(JsonSerializerDefaults.Web)));
builder.Services.AddSingleton<RPUProviderService>();
var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<RPUProviderService>("/RPUProvider.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run();

public class Package
{
    public string PackageID { get; set; }
    public string Name { get; set; }
    public string LongName { get; set; }
    public string Version { get; set; }
    public string Language { get; set; }
    public string Url { get; set; }
}

public class Registration
{
    public string UserID { get; set; }
    public string PackageName { get; set; }
    public string Email { get; set; }
    public string RegistrationDate { get; set; }
    public int NumberOfSessions { get; set; }
    public string LastAccessDate { get; set; }
    public string Platform { get; set; }
    public string UserLanguage { get; set; }
    public string ScreenResolution { get; set; }
    public bool LiveUpdate { get; set; }
    public int Subscription { get; set; }
}

public class RPUProviderData
{
    public List<Package> Packages { get; set; }
    public List<Registration> Registrations { get; set; }
    public List<string> Feedback { get; } = new List<string>();
}

[ServiceContract(Namespace = "http://tempuri.org/")]
public class RPUProviderService
{
    private readonly RPUProviderData data;

    public RPUProviderService(RPUProviderData data)
    {
        this.data = data;
    }

    private Package FindPackage(string packageName)
    {
        return data.Packages.Find(p => p.Name == packageName)
            ?? throw new FaultException("Unknown package: " + packageName);
    }

    private Registration FindRegistration(string email, string packageName)
    {
        return data.Registrations.Find(r => r.Email == email && r.PackageName == packageName);
    }

    [OperationContract]
    public string RegisterPackageForUser(string pKey, string unlockingKey, string packageName, string userEmail, int subscription, bool updateMode,
        string softwareLanguage, string softwareVersion, string platform, string userLanguage, string screenResolution, bool emailConfirm)
    {
        return string.Empty;
    }

    [OperationContract]
    public void RemoveUserRegistration(string pKey, string userEmail)
    {
        lock (data)
        {
            data.Registrations.RemoveAll(r => r.Email == userEmail);
        }
    }

    [OperationContract]
    public void SubmitFeedback(string pKey, string email, string packageName, string yourName, string subject, string rate, string message)
    {
        string feedback = $"Feedback on {packageName} from {yourName} <{email}>, rate {rate}: {subject}: {message}";
        lock (data)
        {
            data.Feedback.Add(feedback);
        }
        Console.WriteLine(feedback);
    }

    [OperationContract]
    public int OpenNewSession(string pKey, string email, string packageName)
    {
        lock (data)
        {
            Registration registration = FindRegistration(email, packageName);
            if (registration == null)
            {
                return 1;
            }
            registration.NumberOfSessions++;
            registration.LastAccessDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return 0;
        }
    }

    [OperationContract]
    public void GetRegistrationDetails(string pKey, ref string userID, ref string packageID, ref string sessionID,
        string email, string packageName, ref string packageLongName, ref string packageVersion, ref string packageLanguage,
        ref string registrationDate, ref string lastAccessDate, ref string numberOfSessions,
        ref string platform, ref string clientIP, ref string userAgent, ref string userLanguage, ref string screenResolution,
        ref string miscellaneous, ref string liveUpdate, ref string subscription)
    {
        lock (data)
        {
            Package package = FindPackage(packageName);
            Registration registration = FindRegistration(email, packageName)
                ?? throw new FaultException("No registration of " + packageName + " for " + email);
            userID = registration.UserID;
            packageID = package.PackageID;
            packageLongName = package.LongName;
            packageVersion = package.Version;
            packageLanguage = package.Language;
            registrationDate = registration.RegistrationDate;
            lastAccessDate = registration.LastAccessDate;
            numberOfSessions = registration.NumberOfSessions.ToString();
            platform = registration.Platform;
            userLanguage = registration.UserLanguage;
            screenResolution = registration.ScreenResolution;
            liveUpdate = registration.LiveUpdate.ToString();
            subscription = registration.Subscription.ToString();
        }
    }

    [OperationContract]
    public string GetSoftwareVersionFromServer(string pKey, string packageName)
    {
        return FindPackage(packageName).Version;
    }

    [OperationContract]
    public string GetSoftwareURLFromServer(string pKey, string packageName)
    {
        return FindPackage(packageName).Url;
    }
}
