/*
 * Provides a shared base for behaviors that add AI text actions to an editor control. A menu built
 * from MenuActions sends a function name to ActionCommand, which opens a modal AiRequestWindow on
 * the control's current text and writes the accepted result back through a delegate from the
 * subclass. Subclasses supply the text, whether it may be modified, and how to write it back. The
 * base keeps IsAiEnabled, which is set on attach and cleared on detach, and it customizes at most
 * one ContextMenu at a time.
 */
using System.Windows;
using System.Windows.Controls;
using Raldero.ai.Desktop.Enums;
using Raldero.Components.Commands;
using Raldero.Components.Miscellaneous;
using Raldero.Components.Windows;
using Raldero.ai.Desktop.Extensions;
using Raldero.ai.Desktop.ViewModels;
using Raldero.ai.Desktop.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace Raldero.ai.Desktop.Behaviors;

public abstract class AiBehavior<TControlType> : Behavior<TControlType>
    where TControlType : FrameworkElement
{
    /// <summary>
    /// Validation rejects any value cast to AiScope that is not a declared member, and the default
    /// is AiScope.Allgemein.
    /// </summary>
    public static readonly DependencyProperty ScopeProperty = DependencyProperty.Register(
        nameof(Scope),
        typeof(AiScope),
        typeof(AiBehavior<TControlType>),
        new PropertyMetadata(AiScope.Allgemein),
        value => Enum.IsDefined<AiScope>((AiScope)value)
    );

    /// <summary>
    /// A null header marks a separator, and the function name becomes the command parameter of its
    /// menu item.
    /// </summary>
    protected static IReadOnlyList<(string? Header, string? FunctionName)> MenuActions { get; } =
    [
        ("KI-Bearbeitung öffnen...", null),
        (null, null),
        ("Zusammenfassen...", "summarize"),
        ("Ausformulieren...", "expand"),
        ("Korrekturlesen...", "proofread"),
        ("Umformulieren...", "rephrase"),
        (null, null),
        ("Übersetzen...", "translate"),
        (null, null),
        ("Individuelle Anweisung...", "ask-ai")
    ];

    /// <summary>
    /// These track exactly what was added, so RemoveContextMenuCustomization can take out the same
    /// two items again.
    /// </summary>
    private ContextMenu? customizedMenu;
    private MenuItem? aiMenuItem;
    private Separator? aiSeparator;

    protected abstract bool CanModifyText { get; }
    protected abstract string GetText();
    protected abstract Func<string, bool> CreateApplyTextAction();

    protected AsyncRelayCommand<string> ActionCommand { get; }
    protected bool IsAiEnabled { get; private set; }

    protected AiBehavior()
    {
        ActionCommand = new AsyncRelayCommand<string>(
            ActionCommandExecutedAsync,
            ActionCommandCanExecute
        );
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        // CanAttach is read once per attach, so later changes to it do not affect a behavior that
        // is already attached.
        IsAiEnabled = AiBehaviorSettings.CanAttach();
    }

    protected override void OnDetaching()
    {
        RemoveContextMenuCustomization();
        IsAiEnabled = false;
        base.OnDetaching();
    }

    public AiScope Scope
    {
        get => (AiScope)GetValue(ScopeProperty);
        set => SetValue(ScopeProperty, value);
    }

    internal virtual void ApplyMenuCustomization(ContextMenu contextMenu)
    {
        // Clearing first keeps only one menu customized, even when this is called repeatedly for
        // different menus.
        RemoveContextMenuCustomization();

        if (!IsAiEnabled || contextMenu == null || AssociatedObject == null) return;

        customizedMenu = contextMenu;
        aiSeparator = new Separator();
        aiMenuItem = CreateContextMenuItem();
        customizedMenu.Items.Add(aiSeparator);
        customizedMenu.Items.Add(aiMenuItem);
    }

    private void RemoveContextMenuCustomization()
    {
        if (customizedMenu == null) return;
        customizedMenu.Items.Remove(aiMenuItem);
        customizedMenu.Items.Remove(aiSeparator);
        customizedMenu = null;
        aiMenuItem = null;
        aiSeparator = null;
    }

    private MenuItem CreateContextMenuItem()
    {
        var mainMenu = new MenuItem { Header = "KI-Bearbeitung" };
        mainMenu.Icon = new Icon { Source = "magic-wand-small" };

        for (var item = 0; item < MenuActions.Count; ++item)
        {
            var (header, function) = MenuActions[item];
            if (header == null)
            {
                mainMenu.Items.Add(new Separator());
                continue;
            }

            mainMenu.Items.Add(new MenuItem
            {
                Header = header,
                Command = ActionCommand,
                CommandParameter = function
            });
        }

        return mainMenu;
    }

    private async Task ActionCommandExecutedAsync(string? function)
    {
        if (!ActionCommandCanExecute(function)) return;

        // The text and the apply delegate are captured before the dialog opens, so both reflect
        // the editor state at request time.
        var viewModel = new AiRequestViewModel(function!, GetText(), Scope.ToScopeString());
        var applyTextAction = CreateApplyTextAction();
        var window = new AiRequestWindow(viewModel);
        var owner = Window.GetWindow(AssociatedObject!);
        if (owner != null)
            window.Owner = owner;

        var result = window.ShowDialog(false);
        // These conditions are rechecked after the modal dialog because the control may have been
        // detached, disabled or made read-only in the meantime. applyTextAction runs last, only if
        // all the others pass, and a false result from it also counts as not accepted.
        var isAccepted = result == true
            && IsAiEnabled
            && AssociatedObject != null
            && AssociatedObject.IsEnabled
            && CanModifyText
            && applyTextAction(viewModel.AcceptedText);

        // The session is completed after every dialog, and isAccepted reports whether the text was
        // actually written.
        await viewModel.CompleteSessionAsync(isAccepted);
    }

    /// <summary>
    /// This also serves as the command's CanExecute, so blank or whitespace-only text disables
    /// every entry bound to ActionCommand.
    /// </summary>
    private bool ActionCommandCanExecute(string? function)
    {
        return IsAiEnabled
            && AssociatedObject != null
            && AssociatedObject.IsEnabled
            && CanModifyText
            && !string.IsNullOrWhiteSpace(GetText());
    }
}
