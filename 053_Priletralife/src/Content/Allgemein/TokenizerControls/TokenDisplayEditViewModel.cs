/*
 * View model for the token tester, which resolves tokens in a rich-text source and offers
 * token-list commands. It shares its Tokenizer and its selected-token list with the parent
 * TokenOverviewPageViewModel and asks the parent to replace tokens. Determining values first
 * copies the whole source document into the target editor. It then finds every token match with
 * the tokenizer's regex, replaces each match with its resolved value and colours it by outcome.
 * Other commands insert or copy the selected tokens and clear the texts. The reference properties
 * hold the context for resolution, and a ReferenceId change on a Seite reference reloads the
 * parent's token list. The view must assign both editor properties before the editor commands run,
 * because they are used without null checks.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;

using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit;

using Raldero.Components.Commands;
using Raldero.Components.Media;
using Raldero.Components.RichEdit;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Tokens;

namespace Priletra.life.Content.Allgemein.TokenizerControls;

public class TokenDisplayEditViewModel : ViewModelBase, ISupportsTokenizerReference
{
    private TokenOverviewPageViewModel ParentViewModel;

    public Tokenizer Tokenizer { get; private set; }

    /// <summary>
    /// The tokenizer is taken from the parent once, at construction; ReferenceDate starts at the
    /// current time.
    /// </summary>
    public TokenDisplayEditViewModel(TokenOverviewPageViewModel ParentViewModel)
    {
        this.ParentViewModel = ParentViewModel;

        DetermineTokenValuesCommand = new RelayCommand("DetermineTokenValues", DetermineTokenValuesCommandExecuted, DetermineTokenValuesCommandCanExecute);
        ApplySelectedTokensCommand = new RelayCommand("ApplySelectedTokens", ApplySelectedTokensCommandExecuted, ApplySelectedTokensCommandCanExecute);
        CopySelectedTokensCommand = new RelayCommand<string>("CopySelectedTokens", CopySelectedTokensCommandExecuted, CopySelectedTokensCommandCanExecute);
        ClearCommand = new RelayCommand<string>("Clear", ClearCommandExecuted, ClearCommandCanExecute);
        AutoReferenceCommand = new RelayCommand("AutoReferences", AutoReferenceCommandExecuted, AutoReferenceCommandCanExecute);

        // Referenzen default:
        ReferenceDate = DateTime.Now;

        Tokenizer = ParentViewModel.Tokenizer;
    }

    public RelayCommand DetermineTokenValuesCommand { get; private set; }
    /// <summary>
    /// Enabled only when the Source string has text, although the copy below reads the source
    /// editor's document.
    /// </summary>
    private bool DetermineTokenValuesCommandCanExecute() => !string.IsNullOrEmpty(Source);
    private async void DetermineTokenValuesCommandExecuted() => await DetermineTokenValuesCommandExecutedAsync();

    private async Task DetermineTokenValuesCommandExecutedAsync()
    {
        // Theme brushes are converted to System.Drawing colours because the rich-edit character
        // API takes that type: green for resolved values, red for warnings, and the theme
        // foreground as the base text colour.
        Color QlGreenDark = ((System.Windows.Media.SolidColorBrush)App.GetBrush("QlGreenDark")).Color.ToDrawingColor();
        Color QlRedDark = ((System.Windows.Media.SolidColorBrush)App.GetBrush("QlRedDark")).Color.ToDrawingColor();
        Color ThemeForeground = ((System.Windows.Media.SolidColorBrush)App.GetBrush("Theme.Foreground")).Color.ToDrawingColor();

        // Running the tester makes it visible again if it was auto-hidden.
        if (ParentViewModel.TokenTesterAutoHidden)
            ParentViewModel.TokenTesterAutoHidden = false;

        ParentViewModel.InitializeTokenizer();

        // The parent's tokenizer is initialized before any replacement, so Target and the
        // per-match values below use the current state.
        Target = await ParentViewModel.ReplaceTokens(Source);

        using MemoryStream tempStream = new();

        // The source document is copied by saving it to a Dotx stream and loading that stream into
        // the target. The rewind is required: after saving, the position is at the end, and
        // loading without it would read nothing.
        SourceTextEditor.Document.SaveDocument(tempStream, DevExpress.XtraRichEdit.DocumentFormat.Dotx);
        tempStream.Seek(0, SeekOrigin.Begin);
        TargetTextEditor.LoadDocument(tempStream, DevExpress.XtraRichEdit.DocumentFormat.Dotx);

        // change color of all text in target document to theme's foreground color:
        DevExpress.XtraRichEdit.API.Native.CharacterProperties changeColor = TargetTextEditor.Document.BeginUpdateCharacters(TargetTextEditor.Document.Range);
        changeColor.ForeColor = ThemeForeground;
        TargetTextEditor.Document.EndUpdateCharacters(changeColor);

        // Sets the editor's guaranteed regex result length to 1,000 characters for the search
        // below.
        TargetTextEditor.SearchOptions.RegExResultMaxGuaranteedLength = 1_000;
        try
        {
            // All matches are collected before any replacement. Each range is then edited inside
            // its own Begin/EndUpdateDocument pair.
            DevExpress.XtraRichEdit.API.Native.DocumentRange[] found = TargetTextEditor.Document.FindAll(Tokenizer.DetermineTokensRegEx);

            foreach (DevExpress.XtraRichEdit.API.Native.DocumentRange? item in found)
            {
                DevExpress.XtraRichEdit.API.Native.SubDocument subdoc = item.BeginUpdateDocument();
                string val = subdoc.GetText(item);

                // --> replace Token by value
                val = await ParentViewModel.ReplaceTokens(val);

                subdoc.Replace(item, val);

                // Color the replaced values
                DevExpress.XtraRichEdit.API.Native.CharacterProperties cp = subdoc.BeginUpdateCharacters(item);
                cp.ForeColor = val.StartsWith("WRN:") ? QlRedDark : QlGreenDark;
                subdoc.EndUpdateCharacters(cp);

                item.EndUpdateDocument(subdoc);
            }
            return;
        }
        catch (System.Text.RegularExpressions.RegexMatchTimeoutException ex)
        {
            // A regex timeout is written to the console and rethrown, so the async void command
            // caller sees it unhandled.
            Console.WriteLine(ex);
            throw;
        }
    }




    public RelayCommand ApplySelectedTokensCommand { get; private set; }
    public RelayCommand<string> CopySelectedTokensCommand { get; private set; }

    /// <summary>
    /// Both token commands need at least one selected token in the parent list.
    /// </summary>
    private bool ApplySelectedTokensCommandCanExecute() => ParentViewModel.SelectedItems.Any();

    private void ApplySelectedTokensCommandExecuted()
    {
        if (ParentViewModel.TokenTesterAutoHidden)
            ParentViewModel.TokenTesterAutoHidden = false;

        DevExpress.XtraRichEdit.API.Native.DocumentRange? pos = SourceTextEditor.Document.Selection;
        DevExpress.XtraRichEdit.API.Native.SubDocument? parentDoc = pos.BeginUpdateDocument();
        // The selected tokens' full names are joined one per line, in the order of the parent's
        // selection.
        string? str = string.Join(Environment.NewLine, ParentViewModel.SelectedItems.Select(x => x.FullTokenname));

        // Only a selection longer than one character is overwritten. An empty or one-character
        // selection gets a new paragraph at its start, with the text inserted there, so nothing is
        // replaced.
        if (pos.Length > 1) // Einfach ersetzen
            parentDoc.Replace(pos, str);
        else // Am Ende einer Zeile muss der Absatz getrennt werden zum Einfügen.
        {
            DevExpress.XtraRichEdit.API.Native.Paragraph para = parentDoc.Paragraphs.Insert(parentDoc.CreatePosition(pos.Start.ToInt()));
            parentDoc.InsertSingleLineText(para.Range.Start, str);
        }
        pos.EndUpdateDocument(parentDoc);

        // Focus goes back to the source editor so the user can keep typing after the insert.
        SourceTextEditor.Focus();
    }

    /// <summary>
    /// Only the "ShortText" and "FullText" parameters can enable the command, and only with a
    /// selection; any other parameter disables it.
    /// </summary>
    private bool CopySelectedTokensCommandCanExecute(string Arg) => Arg switch
    {
        #pragma warning disable CS8524 // Der switch-Ausdruck deckt nicht alle möglichen Werte (mit Ausnahme von „_“) des Typs „Ausdruck“ ab.
        "ShortText" => ParentViewModel.SelectedItems.Any(),
        "FullText" => ParentViewModel.SelectedItems.Any(),
        #pragma warning restore CS8524 // Der switch-Ausdruck deckt nicht alle möglichen Werte (mit Ausnahme von „_“) des Typs „Ausdruck“ ab.
        _ => false
    };

    private void CopySelectedTokensCommandExecuted(string Param)
    {
        List<TokenDisplayViewModel> selectedItems = ParentViewModel.SelectedItems;
        bool useShort = Param == "ShortText";
        // ShortText copies "##" plus the property name, so a token with PropertyName "Name" gives
        // "##Name". Any other parameter copies the full token name. Entries are separated by
        // Environment.NewLine.
        System.Windows.Clipboard.SetText(string.Join(Environment.NewLine, selectedItems.Select(x => useShort ? "##" + x.PropertyName : x.FullTokenname).ToArray()));
    }


    public RelayCommand AutoReferenceCommand { get; private set; }
    private bool AutoReferenceCommandCanExecute() => true;
    private void AutoReferenceCommandExecuted() => ApplyAutoReferences();
    private void ApplyAutoReferences()
    {
        // Unlike the constructor default of DateTime.Now, this stores the result of
        // DateTimeHelper.EndOfDay for the current time.
        ReferenceDate = DateTimeHelper.EndOfDay(DateTime.Now);
    }


    public RelayCommand<string> ClearCommand { get; private set; }
    /// <summary>
    /// "Source" targets the Source text; any other parameter, null included, targets Target, and
    /// Execute follows the same split.
    /// </summary>
    private bool ClearCommandCanExecute(string Parameter) => Parameter == "Source" ? !string.IsNullOrEmpty(Source) : !string.IsNullOrEmpty(Target);
    private void ClearCommandExecuted(string Parameter)
    {
        if (Parameter == "Source")
            Source = string.Empty;
        else
            Target = string.Empty;
    }


    //
    // Referenzen
    //

    public DateTime ReferenceDate { get => GetValue<DateTime>(nameof(ReferenceDate)); set => SetValue(value, nameof(ReferenceDate)); }
    public DateTime? ReferenceBirthday { get => GetValue<DateTime?>(nameof(ReferenceBirthday)); set => SetValue(value, nameof(ReferenceBirthday)); }
    public DateTime? ReferencePeriodBegin { get => GetValue<DateTime?>(nameof(ReferencePeriodBegin)); set => SetValue(value, nameof(ReferencePeriodBegin)); }
    public DateTime? ReferencePeriodEnd { get => GetValue<DateTime?>(nameof(ReferencePeriodEnd)); set => SetValue(value, nameof(ReferencePeriodEnd)); }
    public ReferenceType ReferenceType { get => GetValue<ReferenceType>(nameof(ReferenceType)); set => SetValue(value, nameof(ReferenceType)); }
    /// <summary>
    /// Only this reference property has a change callback.
    /// </summary>
    public object ReferenceId { get => GetValue<object>(nameof(ReferenceId)); set => SetValue(value, ReferenceIdChanged, nameof(ReferenceId)); }

    private void ReferenceIdChanged()
    {
        // The token list is reloaded only for Seite references; other reference types just store
        // the new id.
        if (ReferenceType == ReferenceType.Seite)
            ParentViewModel.StartRefreshTokenList();
    }


    //
    // Texteditoren
    //

    public string Source { get => GetValue<string>(nameof(Source)); set => SetValue(value, nameof(Source)); }
    public string Target { get => GetValue<string>(nameof(Target)); set => SetValue(value, nameof(Target)); }

    public int SourceTextCaretIndex { get => GetValue<int>(nameof(SourceTextCaretIndex)); set => SetValue(value, nameof(SourceTextCaretIndex)); }


    //

    internal TokenizerRichEditControl SourceTextEditor { get; set; }
    /// <summary>
    /// Both editors are set from outside and dereferenced without checks by the determine and apply
    /// commands, so they must be assigned before those commands run.
    /// </summary>
    internal SimpleRichEditControl TargetTextEditor { get; set; }

    /// <summary>
    /// Turns off the base class's change tracking for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
