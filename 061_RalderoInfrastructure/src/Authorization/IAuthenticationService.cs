namespace Raldero.Infrastructure.Authorization
{
    /// <summary>
    /// Login returns dialog data rather than throwing, so failures are reported through the
    /// returned object.
    /// </summary>
    public interface IAuthenticationService
    {
        // Anzeigefenster anzeigen
        ILoginDialogData ShowLoginDialog(ILoginDialogData LoginData);

        // Login anhand Username & Passwort, oder Error
        ILoginDialogData AuthenticateUser(string username, string password);

        // Derzeitigen Status des Login-Objektes
        ILoginDialogData ActiveUser { get; }

        // Status des Logins
        bool IsAuthenticated { get; }

        // Admin-Benutzer
        bool IsAdmin { get; }

        // Logout
        void Logout();
    }

    /// <summary>
    /// Flags tell the dialog which input fields to show.
    /// </summary>
    public interface ILoginDialogData
    {
        // Soll man einen Systemnamen ausw?hlen k?nnen
        bool SupportsClientSelection { get; }

        // Soll man einen Username eintragen k?nnen
        bool SupportsUsernameField { get; }

        // Soll man ein Passwort eintragen k?nnen
        bool SupportsPasswordField { get; }
    }
}
