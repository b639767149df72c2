/*
 * A plain data holder for one dialog request: texts, icon, button set and default answer (OkCancel
 * and Ok unless changed), a callback that takes the message, and arbitrary user data.
 */
using System;

namespace Raldero.Components.Dialogs
{
    public class Message
    {
        public string Title { get; set; }
        public string Details { get; set; }
        public DialogIcons Icon { get; set; }
        public DialogResult DefaultResult { get; set; } = DialogResult.Ok;
        public DlgButtons Buttons { get; set; } = DlgButtons.OkCancel;
        public Action<Message> AnswerReceivedCallback { get; set; }
        public object UserData { get; set; }

        public string WindowTitle { get; set; }
        public string DialogTitle { get; set; }
    }
}
