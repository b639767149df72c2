namespace Priletra.life.drive
{
    /// <summary>
    /// Start of Priletra.drive: the pipe services for the other programs are opened, then the main window is created;
    /// it stays in the tray (hidden) unless the program is started with /show.
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        public static bool ForceShow;

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            ForceShow = e.Args.Any(x => string.Equals(x, "/show", StringComparison.OrdinalIgnoreCase));
            _ = QDrive.Instance;
            _ = LoginShare.Instance;
            _ = CloseAPI.Instance;
            MainWindow = new MainWindow();
        }
    }
}
