// Written from MapLocationViewModel, its only caller; no part holds it. Sent through the default
// messenger to show the busy splash with a text, or to close it.
#nullable disable
namespace Raldero.Infrastructure.Messages;

public class ShowSplashScreenMessage
{
  public ShowSplashScreenMessage(object sender, string text, bool show)
  {
    Sender = sender;
    Text = text;
    Show = show;
  }

  public ShowSplashScreenMessage(object sender, bool close)
  {
    Sender = sender;
    Show = !close;
  }

  public object Sender { get; }
  public string Text { get; }
  public bool Show { get; }
}
