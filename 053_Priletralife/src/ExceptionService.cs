using System;
using Raldero.Components.Dialogs;

namespace Priletra.life;

/// <summary>
/// Shows an error that no caller can catch (async void handlers, work sent to the dispatcher):
/// its message, with the exception in the details.
/// </summary>
public static class ExceptionService
{
    public static MsgResult ErrorOccured(Exception ex)
        => Msg.Show("Fehler", "Es ist ein Fehler aufgetreten", ex.Message, MsgIcons.Error, ex);
}
