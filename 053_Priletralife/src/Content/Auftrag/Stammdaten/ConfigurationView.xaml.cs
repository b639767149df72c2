/*
 * Lets the user change three local document directories from one page. ChangePathCommand tells
 * which of three text boxes invoked it by its command parameter. It pre-fills an input dialog with
 * the view model's current path, or with the application setting when that path is blank. It then
 * loops until the user cancels or gives a usable path. A missing directory can be re-entered,
 * created or abandoned, and an existing or blank path is written to the matching view model
 * property.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components.Dialogs;
using System.Windows.Controls;
using System.Windows.Input;
using seltania.controlsWPF;
using System.IO;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class ConfigurationView : UserControl, INavigationAware
{
    #region commands definition
    /// <summary>
    /// A single static command shared by every instance of this view.
    /// </summary>
    public static RoutedCommand ChangePathCommand = new();
    #endregion

    #region fields
    private readonly ConfigurationViewModel ViewModel;
    #endregion

    #region constructor
    public ConfigurationView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
    }
    #endregion

    #region command handlers
    private void ChangePathCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // The command is always enabled, and the invoking box is checked only when it executes.
        e.CanExecute = true;
    }

    private void ChangePathCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        string title = string.Empty;
        string message = "Geben Sie den lokalen oder UNC-Pfad für das gewünschte Verzeichnis ein:";
        string input = string.Empty;

        //TN-Doc-Box
        if (e.Parameter == TnDocBox)
        {
            // The dialog starts from the path already chosen on the view model and falls back to
            // the stored application setting when that path is empty or whitespace; the other two
            // branches do the same.
            title = "Pfad für lokale Tn-Dokumente ändern";
            input = string.IsNullOrWhiteSpace(ViewModel.DocPathTn) ? App.Settings.DocPathTn : ViewModel.DocPathTn;
        }
        //templ-Doc-Box
        else if (e.Parameter == TemplDocBox)
        {
            title = "Pfad für lokale Vorlagen ändern";
            input = string.IsNullOrWhiteSpace(ViewModel.DocPathTemplates) ? App.Settings.DocPathTemplates : ViewModel.DocPathTemplates;
        }
        //Doc-Box
        else if (e.Parameter == DocBox)
        {
            title = "Pfad für lokale Dokumente ändern";
            input = string.IsNullOrWhiteSpace(ViewModel.DocPathOther) ? App.Settings.DocPathOther : ViewModel.DocPathOther;
        }
        else
        {
            // Any other parameter, including null, is rejected before a dialog opens.
            throw new ArgumentException("Dieses Command darf nur in bestimmten Controls verwendet werden!");
        }

        // The loop runs while Input.Show returns true. Because input is passed by ref, each pass
        // reopens the dialog with the text entered last.
        while (Input.Show(title, message, ref input))
        {
            // Blank input skips the existence check and is stored as it is, so the next time the
            // dialog opens it falls back to App.Settings again.
            if (!string.IsNullOrWhiteSpace(input) && !Directory.Exists(input))
            {
                var msgResultResult = Msg.Show("Auftrag bearbeiten", "Verzeichnis existiert nicht", "Das von Ihnen eingegebene Verzeichnis existiert nicht.<br />Wählen Sie das weitere Vorgehen aus.", new MsgCustomButtons { MsgButtons = MsgButtons.ComplexButtons, Button1Content = "erneute Eingabe", Button2Content = "Verzeichnis anlegen", Button3Content = "Abbrechen" }, MsgIcons.Warning, MsgResult.None, null);
                // Only Button1 (re-enter) and Button2 (create) keep the loop going; Button3 or any
                // other result leaves without saving.
                if (msgResultResult != MsgResult.Button1 && msgResultResult != MsgResult.Button2)
                {
                    break;
                }
                if (msgResultResult == MsgResult.Button1)
                {
                    continue;
                }
                try
                {
                    // After a successful create the loop reopens the dialog with the same path.
                    // That path now exists, so confirming it saves it.
                    Directory.CreateDirectory(input);
                }
                catch (Exception ex)
                {
                    // A failed create shows the exception and also loops back to the dialog so the
                    // path can be corrected.
                    Msg.Show("Auftrag bearbeiten", "Verzeichnis konnte nicht angelegt werden", "Das von Ihnen eingegebene Verzeichnis konnte nicht angelegt werden.<br />Korrigieren Sie die Eingabe.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);
                }
            }
            else
            {
                if (ViewModel != null)
                {
                    if (e.Parameter == TnDocBox)
                    {
                        ViewModel.DocPathTn = input;
                    }
                    else if (e.Parameter == TemplDocBox)
                    {
                        ViewModel.DocPathTemplates = input;
                    }
                    else if (e.Parameter == DocBox)
                    {
                        ViewModel.DocPathOther = input;
                    }
                    else
                    {
                        throw new ArgumentException("Dieses Command darf nur in bestimmten Controls verwendet werden.");
                    }
                    // Ends the command once exactly one property has been set.
                    break;
                }
                else
                {
                    throw new NullReferenceException("Die aktuelle Konfiguration ist Null.");
                }
            }
        }
    }
    #endregion

    #region public function
    public void NavigatedTo(NavigationEventArgs e)
    {
        // Makes WPF requery CanExecute for commands once the page is shown.
        CommandManager.InvalidateRequerySuggested();
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }
    #endregion
}
