using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Priletra.life.drive;

namespace BackEnd.Tests.Part024;

/// <summary>
/// The tray menu that MainWindowViewModel.renewMenu builds from the drives (CommandEntry.TrayMenu, its MenuEntries1).
/// The view model itself needs WPF; the drives are built without their window (as in DriveDatabaseTests).
/// </summary>
public class TrayMenuTests
{
    private sealed class Befehl : ICommand
    {
        public event EventHandler? CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object? parameter) => true;
        public void Execute(object? parameter) { }
    }

    private readonly ICommand Open = new Befehl(), Close = new Befehl(), OpenMandant = new Befehl(), OpenLib = new Befehl(), Mount = new Befehl();

    private static MandantViewModel Laufwerk(string Bezeichnung, bool Verbunden)
    {
        var m = (MandantViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MandantViewModel));
        m.Bezeichnung = Bezeichnung;
        typeof(MandantViewModel).GetField("_IsMounted", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(m, Verbunden);
        return m;
    }

    [Fact]
    public void EachDriveIsAnEntryBeforeSettingsAndQuit()
    {
        var Nord = Laufwerk("Nord", false);
        var Sued = Laufwerk("Süd", true);

        var Menu = CommandEntry.TrayMenu([Nord, Sued], Open, Close, OpenMandant, OpenLib, Mount);

        Assert.Equal(["Nord", "Süd", null, "Einstellungen", null, "Beenden"], Menu.Select(x => x.Name));
        // a drive not mounted mounts on a click
        Assert.Same(Mount, Menu[0].Command);
        Assert.Same(Nord, Menu[0].CommandParameter);
        Assert.Null(Menu[0].SubItems);
        // a mounted one without its library tree: open it or unmount it
        var Unter = Menu[1].SubItems.ToArray();
        Assert.Equal(["Öffnen", "Deaktivieren"], Unter.Select(x => x.Name));
        Assert.Equal([OpenMandant, Mount], Unter.Select(x => x.Command));
        Assert.All(Unter, x => Assert.Same(Sued, x.CommandParameter));
        Assert.Same(Open, Menu[3].Command);
        Assert.Same(Close, Menu[5].Command);
    }

    [Fact]
    public void WithoutDrivesOnlySettingsAndQuitRemain()
    {
        var Menu = CommandEntry.TrayMenu([], Open, Close, OpenMandant, OpenLib, Mount);

        Assert.Equal(["Einstellungen", null, "Beenden"], Menu.Select(x => x.Name));
    }
}
