/*
 * Hooks the AI actions into a rich edit control. Once the control is loaded and its TextEditor
 * exists, the behavior subscribes to the editor's popup-menu and state events and publishes
 * ActionCommand through the control's AiCommand property. Text is read from the selection, or from
 * the whole document when nothing is selected, and the accepted text replaces that same range.
 * Loaded and Unloaded re-run attach and detach, so the editor reference follows the control's
 * visual lifetime.
 */
using System.Windows;
using Raldero.Components.Miscellaneous;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.RichEdit;

namespace Raldero.ai.Desktop.Behaviors;

public class AiRichTextModificationBehavior : AiBehavior<Raldero.Components.RichEdit.AdvancedRichEditControl>
{
    private Raldero.Components.RichEdit.RichEditControl? editor;

    protected override void OnAttached()
    {
        base.OnAttached();
        // When AI is disabled, no handlers are wired, and OnDetaching skips unwiring for the same
        // reason.
        if (!IsAiEnabled) return;

        AssociatedObject!.Loaded += OnLoaded;
        AssociatedObject.Unloaded += OnUnloaded;
        // A control that is already loaded at attach time will not raise Loaded now, so the editor
        // is attached directly.
        if (AssociatedObject.IsLoaded)
            AttachEditor();
    }

    protected override void OnDetaching()
    {
        if (IsAiEnabled)
        {
            AssociatedObject!.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            DetachEditor();
        }

        base.OnDetaching();
    }

    private void OnLoaded(object sender, RoutedEventArgs e) => AttachEditor();
    private void OnUnloaded(object sender, RoutedEventArgs e) => DetachEditor();

    private void AttachEditor()
    {
        // Detaching first prevents double subscriptions when Loaded fires after the direct call in
        // OnAttached.
        DetachEditor();
        editor = AssociatedObject!.TextEditor;
        if (editor == null)
            return;

        editor.PopupMenuShowing += OnPopupMenuShowing;
        editor.ContentChanged += OnEditorStateChanged;
        editor.SelectionChanged += OnEditorStateChanged;
        AssociatedObject.SetCurrentValue(
            Raldero.Components.RichEdit.AdvancedRichEditControl.AiCommandProperty,
            ActionCommand
        );
        // Content and selection changes re-raise CanExecute because the rule depends on the text
        // being non-blank and on there being a single selection.
        ActionCommand.RaiseCanExecuteChanged();
    }

    private void DetachEditor()
    {
        if (editor != null)
        {
            editor.PopupMenuShowing -= OnPopupMenuShowing;
            editor.ContentChanged -= OnEditorStateChanged;
            editor.SelectionChanged -= OnEditorStateChanged;
        }

        // AiCommand is only cleared while it still holds this behavior's command, so a value set
        // elsewhere is left untouched.
        if (ReferenceEquals(AssociatedObject!.AiCommand, ActionCommand))
            AssociatedObject.SetCurrentValue(
                Raldero.Components.RichEdit.AdvancedRichEditControl.AiCommandProperty,
                null
            );

        editor = null;
    }

    private void OnEditorStateChanged(object? sender, EventArgs e) => ActionCommand.RaiseCanExecuteChanged();

    private void OnPopupMenuShowing(object? sender, PopupMenuShowingEventArgs e)
    {
        // A new submenu is built each time the popup opens, and its enabled state is a snapshot of
        // CanExecute at that moment.
        var mainMenu = new BarSubItem
        {
            Content = "KI-Bearbeitung",
            IsEnabled = ActionCommand.CanExecute(null)
        };

        foreach (var (header, function) in MenuActions)
        {
            if (header == null)
            {
                mainMenu.Items.Add(new BarItemSeparator());
                continue;
            }

            mainMenu.Items.Add(new BarButtonItem
            {
                Content = header,
                Command = ActionCommand,
                CommandParameter = function
            });
        }

        e.Customizations.Add(new BarItemSeparator());
        e.Customizations.Add(mainMenu);
    }

    /// <summary>
    /// Multiple selections are refused because GetTargetRange and the replace step use only the
    /// primary Selection.
    /// </summary>
    protected override bool CanModifyText =>
        editor != null
        && editor.IsEnabled
        && !AssociatedObject!.IsReadOnly
        && !editor.ReadOnly
        && !editor.Document.IsDocumentProtected
        && editor.Document.Selections.Count <= 1;

    /// <summary>
    /// A zero-length selection, such as a bare caret, falls back to the full document range.
    /// </summary>
    private DevExpress.XtraRichEdit.API.Native.DocumentRange GetTargetRange()
    {
        var selection = editor!.Document.Selection;
        if (selection.Length > 0)
            return selection;

        var document = selection.BeginUpdateDocument();
        try
        {
            return document.Range;
        }
        finally
        {
            selection.EndUpdateDocument(document);
        }
    }

    protected override string GetText()
    {
        var range = GetTargetRange();
        var document = range.BeginUpdateDocument();
        try
        {
            return document.GetText(range);
        }
        finally
        {
            range.EndUpdateDocument(document);
        }
    }

    protected override Func<string, bool> CreateApplyTextAction()
    {
        // The editor and the range are captured now. If the editor has been swapped or detached
        // during the dialog, the reference check returns false and nothing is written.
        var targetEditor = editor!;
        var range = GetTargetRange();
        return text =>
        {
            if (!ReferenceEquals(editor, targetEditor)) return false;

            var document = range.BeginUpdateDocument();
            try
            {
                document.Replace(range, text);
            }
            finally
            {
                range.EndUpdateDocument(document);
            }

            // After the replace, the control's text properties are refreshed and each binding is
            // pushed to its source, so bound view models see the new text at once.
            AssociatedObject!.UpdateTextProperties();
            AssociatedObject.GetBindingExpression(
                Raldero.Components.RichEdit.AdvancedRichEditControl.TextProperty
            )?.UpdateSource();
            AssociatedObject.GetBindingExpression(
                Raldero.Components.RichEdit.AdvancedRichEditControl.HtmlTextProperty
            )?.UpdateSource();
            AssociatedObject.GetBindingExpression(
                Raldero.Components.RichEdit.AdvancedRichEditControl.RtfTextProperty
            )?.UpdateSource();
            AssociatedObject.GetBindingExpression(
                Raldero.Components.RichEdit.AdvancedRichEditControl.WordMLTextProperty
            )?.UpdateSource();
            return true;
        };
    }
}
