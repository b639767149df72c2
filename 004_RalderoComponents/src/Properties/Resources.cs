namespace Raldero.Components.Properties
{
    /// <summary>
    /// The button captions DialogModern reads (the project's resource strings, which are missing
    /// here), in German as Msg's own button labels.
    /// </summary>
    internal static class Resources
    {
        internal static string Ok => "Ok";
        internal static string Cancel => "Abbrechen";
        internal static string Yes => "Ja";
        internal static string No => "Nein";
        internal static string Ignore => "Ignorieren";
        internal static string Retry => "Wiederholen";
        internal static string Login => "Anmelden";
    }
}
