namespace LORVARA.RPU.Client
{
    /// <summary>
    /// Enumerations of the RPU client
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// Result of RPUBL.RegisterSoftware
        /// </summary>
        public enum ActivateSoftwareError
        {
            ActivationSucceeded,
            RegistrationFailed,
            ServerUnavailable,
            InvalidRegistrationEmail
        }
    }
}
