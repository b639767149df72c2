using System.Windows;
using BelveNor.Services.MsgService;

namespace BelveNor.MsgModule;

/// <summary>
/// The message window: closes with the result of the button clicked; closed otherwise its result
/// stays MsgDefault (not determined).
/// </summary>
public partial class MsgWindow : Window
{
    public MsgResult Result { get; private set; } = MsgResult.MsgDefault;

    public MsgWindow()
    {
        InitializeComponent();
    }

    private void ButtonClick(object sender, RoutedEventArgs e)
    {
        Result = ((MsgService.MsgButton)((FrameworkElement)sender).DataContext).Result;
        DialogResult = true;
    }
}
