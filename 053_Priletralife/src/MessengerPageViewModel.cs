/*
 * View model for the messaging page. It holds the current user, one MailBoxViewModel for each
 * PostfachType value, and the selected mailbox and messages. SetUser finds the user's folder in a
 * shared document library that is created on first use, reads photo and gender from
 * PostfachBenutzerCollection, then passes the user ID on to every mailbox. The selection setters
 * tell the old and new mailbox or message that they were unselected or selected. The public
 * IgnoreSelectionChange flag stops SelectedMessage from running that logic while the mailbox
 * selection is being announced or a saved message selection is restored. Event registration is
 * passed on to all mailboxes.
 */
using Raldero.Components.Imaging;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life
{
  public class MessengerPageViewModel : ViewModelBase
  {
    public Action UpdateInhalt;

    private static OnlineDokumentenBibliothek _MitarbeiterLib;

    internal static OnlineDokumentenBibliothek MitarbeiterLib
    {
        get
        {
            // CompareExchange publishes only the first instance when several threads see null at
            // once; an instance built by a thread that loses the race is dropped, and every caller
            // gets the stored one.
            if (_MitarbeiterLib == null)
                Interlocked.CompareExchange(ref _MitarbeiterLib, new OnlineDokumentenBibliothek("Mitarbeiterlib",
                  MainModule.DbConnectionString, "[intern] MitarbeiterPostfach_(Mitarbeiter-Postfächer)",
                  InterneBibliotheksarten.MitarbeiterDateiSpeicher), null);
            return _MitarbeiterLib;
        }
    }

    private TreeNode _UserDir;

    internal TreeNode UserDir
    {
      get
      {
        return _UserDir;
      }
      private set
      {
        _UserDir = value;
      }
    }

    public byte[] UserFoto { get; set; }

    public String UserName { get; set; }

    public String UserDisplayName { get; set; }

    /// <summary>
    /// A different ID reloads everything for the new user. The same ID with a different name only
    /// renames the folder and refreshes photo and gender. An identical call changes nothing here
    /// but still reaches the mailbox loop.
    /// </summary>
    public void SetUser(int UserID, String UserName, String UserVornameName)
    {
      if (UserID != this.UserID)
      {
        this.UserName = UserName;
        UserDisplayName = UserVornameName;
        this.UserID = UserID;
        // The folder title joins the ID and the display name, for example ID 7 and "Anna Berg"
        // give "[intern] MitarbeiterPostfach_7(Anna Berg)". It is looked up or created under the
        // library root.
        UserDir = MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + UserID +
                                                                                  "(" + UserVornameName + ")", UserID);

        var user = PostfachBenutzerCollection.Instance.GetBenutzerByID(UserID);
        // If the user is not found, the photo and gender both become null, and EmptyFotoSign then
        // falls back to Neutral.
        UserFoto = user?.FotoData;
        UserGeschlecht = user?.Geschlecht;

        Changed("UserFoto");
        Changed("UserName");
        Changed("UserDisplayName");
      }
      else if (UserName != this.UserName) // unLikely to happen : only if a User has changed his name, we can only get here if this.UserID is non empty
      {        
        this.UserName = UserName;
        UserDisplayName = UserVornameName;
        // The folder is renamed to the plain UserName, not the display name used when the folder
        // was first created.
        UserDir.Title = UserName;

        var user = PostfachBenutzerCollection.Instance.GetBenutzerByID(UserID);
        UserFoto = user?.FotoData;
        UserGeschlecht = user?.Geschlecht;

        Changed("UserFoto");
        Changed("UserName");
        Changed("UserDisplayName");
      }

      // This runs on every call, including when neither branch above ran.
      foreach (var x in this.MailBoxes)
        x.SetUser(UserID);
    }

    private int? UserGeschlecht;
    /// <summary>
    /// Starts at 0, so the first SetUser call only takes the new-user branch if it passes a
    /// non-zero ID.
    /// </summary>
    private int UserID;

    public MessengerPageViewModel()
    {
      // One mailbox per defined PostfachType value. ToArray fixes the set, so MailBoxes never
      // changes after construction.
      MailBoxes = typeof(PostfachType).GetEnumValues().OfType<PostfachType>().
        Select(x => new MailBoxViewModel(this, x)).ToArray();
    }

    public IEnumerable<MailBoxViewModel> MailBoxes { get; private set; }

    protected internal MailBoxViewModel _SelectedMailBox;

    public MailBoxViewModel SelectedMailBox
    {
      get
      {
        return _SelectedMailBox;
      }
      set
      {
        // Null and reselecting the current mailbox are ignored, so the unselect and select hooks
        // run only on a real change.
        if (value != null && (_SelectedMailBox == null || _SelectedMailBox != value))
        {
          if (_SelectedMailBox != null)
            _SelectedMailBox.MailBoxUnselected();

          _SelectedMailBox = value;
          // While the notification goes out, any SelectedMessage updates the view pushes back as
          // it switches mailboxes skip the unselect and select hooks.
          IgnoreSelectionChange = true;
          try
          {
            Changed("SelectedMailBox");
          }
          finally
          {
            IgnoreSelectionChange = false;
          }

          // The new mailbox is told it is selected only after the view has been notified and the
          // ignore flag has been cleared.
          _SelectedMailBox.MailBoxSelected();
        }
      }
    }

    public EmptyImageSign EmptyFotoSign
    {
      get
      {
        // UserGeschlecht is an int?, cast here to the Geschlecht enum. Firma maps to the Woman
        // image, and null or any other value gives Neutral.
        switch ((Geschlecht?)UserGeschlecht)
        {
          case Geschlecht.Weiblich: return EmptyImageSign.Woman;
          case Geschlecht.Männlich: return EmptyImageSign.Man;
          case Geschlecht.Firma: return EmptyImageSign.Woman;
          default: return EmptyImageSign.Neutral;
        }
      }
    }

    private readonly ObservableCollection<InternMessageViewModel> _SelectedMessages = new ObservableCollection<InternMessageViewModel>();

    public ObservableCollection<InternMessageViewModel> SelectedMessages
    {
      get
      {
        return _SelectedMessages;
      }
    }

    private IEnumerable<InternMessageViewModel> _SaveSelectedMessages;

    public void SaveSelection()
    {
      // Copying to an array takes a snapshot, so later edits to SelectedMessages do not change
      // what LoadSelection restores.
      _SaveSelectedMessages = SelectedMessages.ToArray();
    }

    public void LoadSelection()
    {
      // This does nothing unless SaveSelection ran since the last restore, because the snapshot is
      // cleared after one use.
      if (_SaveSelectedMessages != null)
      {
        IgnoreSelectionChange = true;
        try
        {
          // Items not in the snapshot are removed first, then missing ones are added in snapshot
          // order. Items in both stay put, so only the actual difference raises collection events.
          foreach (var item in SelectedMessages.ToArray())
            if (!_SaveSelectedMessages.Contains(item))
              SelectedMessages.Remove(item);

          foreach (var item in _SaveSelectedMessages)
            if (!SelectedMessages.Contains(item))
              SelectedMessages.Add(item);

          _SaveSelectedMessages = null;
        }
        finally
        {
          IgnoreSelectionChange = false;
        }
      }
    }

    private InternMessageViewModel _SelectedMessage;

    public bool IgnoreSelectionChange = false;

    public InternMessageViewModel SelectedMessage
    {
      get
      {
        return _SelectedMessage;
      }
      set
      {
        // When the flag is set, the field keeps its old value but Changed still fires, so the view
        // reads back the unchanged selection.
        if (!IgnoreSelectionChange)
        {
          if (_SelectedMessage != null)
            _SelectedMessage.MessageUnselected();

          _SelectedMessage = value;

          if (_SelectedMessage != null)
            _SelectedMessage.MessageSelected();

          // Queued at ContextIdle, so command CanExecute states are rechecked after the UI has
          // settled on the new message.
          Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { CommandManager.InvalidateRequerySuggested(); }));
        }

        Changed("SelectedMessage");
      }
    }

    public String CaptionNewEntry
    {
      // The underscore marks the WPF access key, so Alt+N triggers this caption; the other
      // captions mark their keys the same way.
      get { return "_Neue Nachricht"; }
    }

    public string CaptionAnswerEntry
    {
      get { return "Antwo_rten"; }
    }

    public string CaptionAnswerAllEntry
    {
      get { return "A_llen antworten"; }
    }

    public string CaptionRelayEntry
    {
      get { return "W_eiterleiten"; }
    }

    public string CaptionUnreadEntry
    {
      get { return "Als ungelesen _markieren"; }
    }

    public string CaptionReadEntry
    {
      get { return "Als _gelesen markieren"; }
    }

    public string CaptionArchiveEntry
    {
      get { return "_Archivieren"; }
    }

    public string CaptionDeArchiveEntry
    {
      get { return "_Archivieren aufheben"; }
    }

    public string CaptionDelEntry
    {
      get { return "L_öschen"; }
    }

    public string CaptionDelNewEntry
    {
      get { return "Ver_werfen"; }
    }

    public string CaptionUnDelEntry
    {
      get { return "_Wiederherstellen"; }
    }

    internal void RegisterEvents()
    {
      foreach (var m in MailBoxes)
        m.RegisterEvents();
    }

    internal void UnregisterEvents()
    {
      foreach (var m in MailBoxes)
        m.UnregisterEvents();
    }

    /// <summary>
    /// Change tracking is turned off for this view model, as it is for PostfachBenutzerCollection.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
  }
}
