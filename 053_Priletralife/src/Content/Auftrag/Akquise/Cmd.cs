// Gap: the action names of AkquiseBaseDataViewModel, written from its callers: each one is both the
// ActionItem parameter of the action menu and the case its ActionCommand matches.
namespace Priletra.life.Content.Auftrag.Akquise;

internal static class Cmd
{
  public const string ADD = nameof(ADD);
  public const string EDIT = nameof(EDIT);
  public const string DELETE = nameof(DELETE);
  public const string TOTN = nameof(TOTN);
  public const string CHANGEAUFTRAG = nameof(CHANGEAUFTRAG);
}
