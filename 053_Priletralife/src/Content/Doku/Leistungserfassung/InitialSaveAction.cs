/*
 * Names the choice of first-save handling: none, send, send later, or save.
 */
namespace Priletra.life.Content.Doku.Leistungserfassung
{
  public enum InitialSaveAction
  {
    None,
    Send,
    SendLater,
    Save
  }
}
