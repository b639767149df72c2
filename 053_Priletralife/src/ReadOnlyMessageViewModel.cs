/*
 * Read-only view of a message, built either from a loaded message or from an edit view model. When
 * built from a loaded message, it may add the current user at the front of the recipients. It then
 * builds the recipient text once, so EmpfängerText is fixed after construction.
 */
using Raldero.Components.Imaging;
using System;
using System.Linq;

namespace Priletra.life
{
  public class ReadOnlyMessageViewModel : InternMessageViewModel
  {
    public ReadOnlyMessageViewModel(MessengerPageViewModel PageViewModel, LoadPostfachMessage Message) : base(
      PageViewModel, Message)
    {
      IsReadOnly = true;

      var Rechte = MainModule.GetRightsManager();

      // When the rights manager reports mailbox delegation, the delegating user's ID is used;
      // otherwise the logged-in user's ID. If neither exists, UserID stays null and the recipient
      // check is skipped.
      var UserID = (Rechte?.VertretungPostfach ?? false) ? Rechte.User.UserId : MainModule.ActUser?.UserId;

      if (UserID != null)
      {
        // The current user is inserted as first recipient only when the message is not new or not
        // deleted, its status is not Send, and the user is not already among the recipients or Cc.
        if (this.Neu == false || Message.Gelöscht == false)
        {
          if ((Message.Status != LoadPostfachMessage.MailStatus.Send)
            && (!Empfänger.OfType<LoadPostfachBenutzer>().Any(x => x.ID == UserID.Value))
            && (!Cc.OfType<LoadPostfachBenutzer>().Any(x => x.ID == UserID.Value))
            )
          {
            Empfänger.Insert(0, InternMessageViewModel.Benutzer.GetBenutzerByID(UserID.Value));
          }
        }
      }

      // Recipient names are joined with "; ", and blank names are dropped. For example, recipients
      // A and B with Cc C give "A; B", a line break, "Cc: C". Without recipients the Cc names
      // follow with no prefix.
      EmpfängerText = string.Join("; ",
                                  Empfänger.OfType<LoadPostfachBenutzer>().Select(x => x.Name).
                                   Where(x => !string.IsNullOrWhiteSpace(x))) +
                      ((this.Empfänger.Any() && this.Cc.Any()) ? System.Environment.NewLine + "Cc: " : "") +
                      string.Join("; ",
                                  Cc.OfType<LoadPostfachBenutzer>().Select(x => x.Name).
                                   Where(x => !string.IsNullOrWhiteSpace(x)));
    }

    public override bool IsReadOnly { get; } = true;

    public ReadOnlyMessageViewModel(EditMessageViewModel Message) : base(Message)
    {
      // The text is copied from the edit view model rather than rebuilt from the recipient lists.
      EmpfängerText = Message.EmpfängerText;
    }

    public override String EmpfängerText { get; }

    public override String SenderEmpfänger
    {
      get
      {
        // For messages not received, this shows the recipient names; for received messages it
        // shows the sender name.
        if (!Empfangen)
        {
          return string.Join("; ",
                             Empfänger.OfType<LoadPostfachBenutzer>().Select(x => x.Name).
                              Where(x => !string.IsNullOrWhiteSpace(x)));
        }
        else
        {
          return base.SenderName;
        }
      }
    }

    public EmptyImageSign EmptyFotoSign
    {
      get
      {
        // Sender gender is stored as an int and compared with the enum values cast to int. A null
        // sender, a null gender or any other value gives Neutral.
        switch (this.Sender?.Geschlecht)
        {
          case (int)Raldero.Types.Enums.Geschlecht.Weiblich: return EmptyImageSign.Woman;
          case (int)Raldero.Types.Enums.Geschlecht.Männlich: return EmptyImageSign.Man;
            default: return EmptyImageSign.Neutral;
        }
      }
    }
  }
}
