using System.Windows;
using BelveNor.Services;
using BelveNor.Services.MsgService;

namespace BelveNor.MsgModule;

/// <summary>
/// Shows a message in a modal window and returns the result of the button clicked. Callers run on
/// worker threads too (module loading, page loads), so the window is shown on the UI thread.
/// </summary>
public class MsgService : IMsgService
{
    /// <summary>
    /// One button of the window: its caption, the result it answers and whether Enter clicks it.
    /// </summary>
    public record MsgButton(string Caption, MsgResult Result, bool IsDefault);

    public MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton, MsgIcon MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
    {
        var dispatcher = Application.Current.Dispatcher;
        if (!dispatcher.CheckAccess())
            return dispatcher.Invoke(() => Show(WindowTitle, Caption, DetailText, MsgButton, MsgIcon, DefaultButton, LastException));

        var owner = Application.Current.MainWindow;
        var window = new MsgWindow
        {
            DataContext = new MsgWindowModel(WindowTitle, Caption, DetailText, GetButtons(MsgButton, DefaultButton),
                MsgIcon.IconTemplate ?? Application.Current.TryFindResource(MsgIcon.IconTemplateKey) as DataTemplate,
                LastException?.ToString()),
            Owner = owner is { IsVisible: true } ? owner : null,
        };
        window.ShowDialog();
        return window.Result;
    }

    /// <summary>
    /// The buttons shown: button 1 always, buttons 2 and 3 when they have a caption. The default is
    /// the given DefaultButton, else the one the MsgButtons name.
    /// </summary>
    internal static MsgButton[] GetButtons(MsgButtons Buttons, MsgResult DefaultButton)
    {
        var defaultResult = DefaultButton == MsgResult.MsgDefault ? Buttons.DefaultResult : DefaultButton;
        var buttons = new List<MsgButton> { new(Buttons.Button1Caption, Buttons.Button1Result, Buttons.Button1Result == defaultResult) };
        if (Buttons.Button2Caption != null)
            buttons.Add(new(Buttons.Button2Caption, Buttons.Button2Result, Buttons.Button2Result == defaultResult));
        if (Buttons.Button3Caption != null)
            buttons.Add(new(Buttons.Button3Caption, Buttons.Button3Result, Buttons.Button3Result == defaultResult));
        return buttons.ToArray();
    }
}

/// <summary>
/// What the message window shows.
/// </summary>
public record MsgWindowModel(string WindowTitle, string Caption, string DetailText, MsgService.MsgButton[] Buttons, DataTemplate IconTemplate, string ExceptionText);
