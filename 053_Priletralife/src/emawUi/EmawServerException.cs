/*
 * An exception for failed EMAW-server requests, shown as a message with a fixed German title
 * ("error in the request to the EMAW server") and an exclamation icon; one constructor also
 * carries an inner exception.
 */
using Raldero.Components.Dialogs;
using System;

namespace Priletra.life.emawUi
{
    public class EmawServerException : MsgException
    {
        public EmawServerException(string Message) : base(
            "Fehler bei der Anfrage an den EMAW-Server",
                Message,
                false,
                null,
                MsgIcons.Exclamation)
        { }
        public EmawServerException(string Message, Exception InnerException) : base(
            "Fehler bei der Anfrage an den EMAW-Server",
                Message,
                false,
                InnerException,
                MsgIcons.Exclamation)
        { }
    }
}
