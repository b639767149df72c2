/*
 * Shows modal themed dialog windows through static state shared across the process, so only one
 * current dialog is tracked at a time. ShowEditDialog adds OK and Cancel and records any content
 * that gates OK. ShowDialog runs the window and turns the chosen command into a DialogResult, and
 * Show dims the owner while the window is modal. ConfirmDialog closes the current window from
 * outside with an OK result.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Raldero.Components.Commands;
using Raldero.Components.Windows;
using Ql.Events;
using Raldero.Types;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs;

public static class Dialog
{
    /// <summary>
    /// Content whose HasReturnValue decides whether OK is enabled; null means OK is not blocked by
    /// content.
    /// </summary>
    private static ISupportsModalDialog CurrentContentDialog;
    private static bool OverrideReturnValueCheck;
    /// <summary>
    /// Set by ConfirmDialog and read once by ShowDialog when the window closes without a command
    /// id.
    /// </summary>
    private static DialogResult? OverrideCloseResult;
    private static Window DialogOwner;

    /// <summary>
    /// Size, padding and resize options read when the next window is built; ShowDialog calls Clear
    /// after every dialog closes.
    /// </summary>
    public static DialogSettings Settings = new();

    private static ThemedDialogWindow CurrentDlgWindow { get; set; }

    public static DialogResult ShowEditDialog(string WindowTitle, object Content, object DataContext = null, UICommand[] additionalUiCommands = null, bool overrideReturnValueCheck = false)
    {
        // The Ids are the DialogResult values that ShowDialog casts back, so extra commands must
        // also use DialogResult Ids or none.
        UICommand[] uICommands = new UICommand[2]
        {
                new UICommand(DialogResult.Ok, "Bestätigen", DefaultOkCommand, isDefault: true, isCancel: false),
                new UICommand(DialogResult.Cancel, "Abbrechen", DefaultCancelCommand, isDefault: false, isCancel: true)
        };
        if (additionalUiCommands != null)
        {
            uICommands = uICommands.Concat(additionalUiCommands).ToArray();
        }

        // Only a ContentControl wrapping ISupportsModalDialog enables OK gating. These fields are
        // cleared for other content, so a later dialog without such content has no gate.
        if (Content is ContentControl contentControl && contentControl.Content is ISupportsModalDialog supportModal)
        {
            CurrentContentDialog = supportModal;
            OverrideReturnValueCheck = overrideReturnValueCheck;
        }
        else
        {
            CurrentContentDialog = null;
            OverrideReturnValueCheck = false;
        }

        return ShowDialog(uICommands, WindowTitle, Content, null, DataContext);
    }

    public static DialogResult ShowDialog(UICommand[] DialogCommands, string WindowTitle, object Content, DataTemplate ContentTemplate = null, object DataContext = null)
    {
        UICommand ucmd = Show(DialogCommands, WindowTitle, Content, ContentTemplate, DataContext);

        Settings.Clear();
        // Example: ConfirmDialog set Ok and the window closed with no command, so Ok is returned
        // and the override is reset for the next dialog; with no override the result is Cancel.
        DialogResult ret = OverrideCloseResult ?? DialogResult.Cancel;
        OverrideCloseResult = null;

        // An Id that is not a DialogResult throws InvalidCastException here.
        return ucmd?.Id is not null ? (DialogResult)ucmd.Id : ret;
    }

    public static void ConfirmDialog()
    {
        if (CurrentDlgWindow is not null)
        {
            OverrideCloseResult = DialogResult.Ok;
            CurrentDlgWindow.Close();
        }
    }

    private static UICommand Show(UICommand[] DialogCommands, string WindowTitle, object Content, DataTemplate ContentTemplate, object DataContext = null)
    {
        CurrentDlgWindow = CreateStandaloneDialog(DialogCommands, WindowTitle, Content, ContentTemplate, DataContext);
        if (CurrentDlgWindow != null)
        {
            try
            {
                // The owner stays dimmed while the modal window runs, and the finally block
                // removes the effect even when showing throws.
                DarkEffectHelper.SetOwnerDarkEffect(CurrentDlgWindow.Owner, true);
                return CurrentDlgWindow.ShowDialogWindow();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                DarkEffectHelper.SetOwnerDarkEffect(CurrentDlgWindow.Owner, false);
            }
        }
        return null;
    }

    private static ThemedDialogWindow CreateStandaloneDialog(UICommand[] DialogCommands, string WindowTitle, object Content, DataTemplate ContentTemplate, object DataContext = null)
    {
        // Settings and DialogOwner are read at this moment, so they must be set before the call;
        // without an owner the window is centred on the screen.
        ThemedDialogWindow window = new(WindowTitle, DialogCommands){
            DataContext = DataContext,
            ContentTemplate = ContentTemplate,
            Content = Content,
            Width = Settings.Width,
            Height = Settings.Height,
            SizeToContent = Settings.SizeToContent,
            Padding = Settings.Padding,
            ResizeMode = Settings.ResizeMode,
            WindowStartupLocation = DialogOwner is null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
            Owner = DialogOwner,
        };
        return window;
    }

    public static void SetOwner(Window Owner)
    {
        // Applies to every dialog created after this call; passing null makes later windows centre
        // on the screen.
        DialogOwner = Owner;
    }

    /// <summary>
    /// The action is empty. CanExecute enables OK when no content is tracked, when the check is
    /// overridden, or when the content reports a return value.
    /// </summary>
    private static readonly RelayCommand<object> DefaultOkCommand = new(delegate
    {
    }, (object p) => CurrentContentDialog is null || OverrideReturnValueCheck || CurrentContentDialog.HasReturnValue);

    private static readonly RelayCommand<object> DefaultCancelCommand = new(delegate (object Parameter)
    {
    });
}
