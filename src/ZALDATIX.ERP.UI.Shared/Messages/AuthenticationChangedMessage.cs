namespace ZALDATIX.ERP.UI.Shared.Messages
{
    /// <summary>
    /// Sent when the user signs in or out; Automatic tells a sign-in made at start with the Windows account.
    /// </summary>
    public class AuthenticationChangedMessage
    {
        /// <summary>
        /// SignOut sends false. The startup Windows-account sign-in sends true.
        /// </summary>
        public bool Automatic { get; }

        public AuthenticationChangedMessage(bool automatic)
        {
            Automatic = automatic;
        }
    }
}
