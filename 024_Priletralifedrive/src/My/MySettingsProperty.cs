namespace Priletra.life.drive.My
{
    /// <summary>
    /// VB's My.Settings for the converted code: the one MySettings instance.
    /// </summary>
    internal static class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }
}
