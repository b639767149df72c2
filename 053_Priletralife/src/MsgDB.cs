using System;
using Raldero.Components.Dialogs;

namespace Priletra.life
{
    /// <summary>
    /// Shows a database error to the user (written from its caller in LinkLeistungEditViewModel).
    /// </summary>
    public static class MsgDB
    {
        public static void ShowDbException(Exception e)
        {
            Msg.Show("Datenbank", "Beim Zugriff auf die Datenbank ist ein Fehler aufgetreten.", e.Message, e, MsgIcons.ErrorMsg);
        }
    }
}
