/*
 * Code-behind of a user control that shows a file's properties. It forwards a string-keyed
 * ActionCommand to the static routed commands of its BibliothekPage ParentPage, and adds and
 * removes tags on the OnlineDirectoryEntryFile in its DataContext. On its first layout pass it
 * hands its own CommandBindings to the enclosing BasePage, so routed commands handled at page
 * level still reach the tag handlers. ParentPage and SelectedMeta raise PropertyChanged on every
 * set, and Dispose clears bindings, the meta list and the selection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Raldero.Components.Commands;
using Raldero.Components.Editors;
using Priletra.life.data.EntityClasses;
using DateTime = System.DateTime;
using UserControl = System.Windows.Controls.UserControl;

namespace Priletra.life;

/// <summary>
///     Interaction logic for DateiProperties.xaml
/// </summary>
public partial class DateiProperties : UserControl, INotifyPropertyChanged, IDisposable
{
    public static RoutedCommand AddTagCommand = new();
    public static RoutedCommand DelTagCommand = new("Tags_EDIT", typeof(DateiProperties));
    private BibliothekPage parentPage;

    public ObservableCollection<DokumenteMeta> SelectedMetaList { get; private set; } = new();

    public DateiProperties()
    {
        InitializeComponent();
        LayoutUpdated += AdressenTyp_Loaded;
        // The parameter names the action; both delegates recognise the same five strings, each
        // mapped to one BibliothekPage command run against ParentPage, and throw ArgumentException
        // for any other string.
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    public RelayCommand<string> ActionCommand { get; }

    private void ActionCommandExecuted(string Parameter)
    {
        switch (Parameter)
        {
            case "MetaFileOpen":
                BibliothekPage.MetaFileOpenCommand.Execute(null, ParentPage);
                break;
            case "MetaFilePrint":
                BibliothekPage.MetaFilePrintCommand.Execute(null, ParentPage);
                break;
            case "MetaFileRestore":
                BibliothekPage.MetaFileReplayCommand.Execute(null, ParentPage);
                break;
            case "AddMetaFiles":
                BibliothekPage.AddMetaFilesCommand.Execute(null, ParentPage);
                break;
            case "DeleteMetaFiles":
                BibliothekPage.DeleteMetaFilesCommand.Execute(null, ParentPage);
                break;
            default:
                throw new ArgumentException("Parameter '" + Parameter + "' not supported!");
        }
    }

    private bool ActionCommandCanExecute(string Parameter)
    {
        // Without a ParentPage every action is disabled before the parameter is looked at, so an
        // unknown string does not throw here.
        if (ParentPage == null) return false;
        switch (Parameter)
        {
            case "MetaFileOpen":
                return BibliothekPage.MetaFileOpenCommand.CanExecute(null, ParentPage);
            case "MetaFilePrint":
                return BibliothekPage.MetaFilePrintCommand.CanExecute(null, ParentPage);
            case "MetaFileRestore":
                return BibliothekPage.MetaFileReplayCommand.CanExecute(null, ParentPage);
            case "AddMetaFiles":
                return BibliothekPage.AddMetaFilesCommand.CanExecute(null, ParentPage);
            case "DeleteMetaFiles":
                return BibliothekPage.DeleteMetaFilesCommand.CanExecute(null, ParentPage);
            default:
                throw new ArgumentException("Parameter '" + Parameter + "' not supported!");
        }
    }

    public BibliothekPage ParentPage
    {
        get => parentPage;
        set
        {
            // PropertyChanged is raised on every set, even when the same page is assigned again.
            parentPage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ParentPage"));
        }
    }

    private bool _CommandsMoved;

    /// <summary>
    /// Hooked to LayoutUpdated, which fires again and again; the flag makes the move happen only
    /// once.
    /// </summary>
    private void AdressenTyp_Loaded(object sender, EventArgs e)
    {
        if (!_CommandsMoved)
        {
            // The flag is set before the search, so if no BasePage is found on this pass the
            // bindings stay on the control and no later pass retries.
            _CommandsMoved = true;

            DependencyObject DependencyObject = Parent;

            // Starts at the logical Parent and climbs the visual tree until a BasePage or the root
            // is reached.
            while (DependencyObject != null && DependencyObject is not BasePage)
                DependencyObject = VisualTreeHelper.GetParent(DependencyObject);

            if (DependencyObject is BasePage Page)
            {
                // ToList takes a copy because the loop removes from the collection it reads.
                foreach (var Command in CommandBindings.OfType<CommandBinding>().ToList())
                {
                    CommandBindings.Remove(Command);
                    Page.CommandBindings.Add(Command);
                }
            }
        }
    }


    private void AddTagCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // e.Parameter is the TextEdit passed by TagKeyDowm; the trimmed text is inserted before
        // the current last tag so that entry stays last, which needs Tags to hold at least one
        // item.
        var TagEingabe = (TextEdit)e.Parameter;
        ((OnlineDirectoryEntryFile)DataContext).Tags.Insert(((OnlineDirectoryEntryFile)DataContext).Tags.Count - 1, TagEingabe.EditValue?.ToString().Trim());
        // Selecting the text lets the next tag overwrite it directly.
        TagEingabe.SelectAll();
    }

    private void AddTagCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Also asks DelTagCommand whether it can run against this control, then requires non-blank
        // input that is not already a tag, compared trimmed and case-insensitive: with a tag
        // Rechnung, the input " rechnung " is rejected.
        e.CanExecute = DelTagCommand.CanExecute("", this) && !string.IsNullOrWhiteSpace(((TextEdit)e.Parameter).EditValue?.ToString()) &&
                       !((OnlineDirectoryEntryFile)DataContext).Tags.Any(x => !string.IsNullOrWhiteSpace(x) && x.Trim().ToLower() == ((TextEdit)e.Parameter).EditValue?.ToString().Trim().ToLower());
    }

    /// <summary>
    /// Removal uses the parameter's text as is, without the trimming and case folding of the
    /// duplicate check.
    /// </summary>
    private void DelTagCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ((OnlineDirectoryEntryFile)DataContext).Tags.Remove(e.Parameter?.ToString());
    }

    private void DelTagCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled only for an OnlineDirectoryEntryFile DataContext and a non-null parameter; the
        // type test alone already excludes a null DataContext.
        e.CanExecute = DataContext != null && DataContext is OnlineDirectoryEntryFile && e.Parameter != null;
    }

    public void TagKeyDowm(object sender, KeyEventArgs e)
    {
        // Enter adds the typed tag; the sender TextEdit becomes the parameter
        // AddTagCommandExecuted reads, and marking the key handled keeps Enter from going further.
        if (e.Key == Key.Enter)
        {
            AddTagCommand.Execute(sender, this);
            e.Handled = true;
        }
    }

    /// <summary>
    /// Starts the tag field empty and gives it keyboard focus when it loads.
    /// </summary>
    public void TagAddLoaded(object sender, EventArgs e)
    {
        ((TextEdit)sender).EditValue = null;
        Keyboard.Focus((TextEdit)sender);
    }

    private DokumenteMeta _SelectedMeta;

    public DokumenteMeta SelectedMeta
    {
        get => _SelectedMeta;
        set
        {
            _SelectedMeta = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SelectedMeta"));
        }
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region IDisposable

    private bool disposedValue;

    protected virtual void Dispose(bool disposing)
    {
        // A second call does nothing; disposedValue is set even when disposing is false.
        if (!disposedValue)
            if (disposing)
            {
                BindingOperations.ClearAllBindings(this);
                SelectedMetaList.Clear();
                // Setting null raises PropertyChanged for SelectedMeta one last time.
                SelectedMeta = null;
            }

        disposedValue = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    #endregion
}
