/*
 * Base view model for one internal mailbox message, holding its subject, date, sender, To and Cc
 * recipients, body and its read, deleted and archived state for display and editing. An instance
 * is built from a loaded mailbox record, copied from another instance, or created empty as a new
 * draft whose ID stays 0. Data, the backing library file, is fetched by ID on first need and then
 * shared by content loading, status changes, deletion and archiving. The body loads in the
 * background on first access to Inhalt and is turned into RTF, while edits to subject, recipients
 * or body schedule SaveEntwurf, which derived classes supply. Selecting and then unselecting a
 * message forces a save and marks it read.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.XtraRichEdit;
using Priletra.life.Identity;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;

namespace Priletra.life;

public abstract class InternMessageViewModel : ViewModelBase
{
	/// <summary>
	/// One static user collection shared by all instances, used to resolve sender acronyms and
	/// recipient IDs to user objects.
	/// </summary>
	protected static PostfachBenutzerCollection Benutzer = PostfachBenutzerCollection.Instance;
	/// <summary>
	/// Filled on first need through Interlocked.CompareExchange, so if two threads load it at once
	/// the first stored file is kept.
	/// </summary>
	protected OnlineDirectoryEntryFile? Data;
	protected MessengerPageViewModel PageViewModel;
	protected int? ReplyFor;
	private DateTime? _LastReply;
	protected int? ForwardFor;
	private DateTime? _LastForward;
	protected bool _BetreffChanged;
	protected string? _Betreff;
	private DateTime _Datum;
	protected string? _SenderKürzel;
	private List<object?>? _Empfänger;
	private List<object?>? _Cc;
	protected bool _InhaltChanged;
	protected string? _Inhalt;
	/// <summary>
	/// Its delegate calls SaveEntwurf(false); Save either starts it or cancels it and saves at
	/// once.
	/// </summary>
	protected DelayedSubProcess SaveOnChange;
	private bool _Gelöscht;
	private bool _Archiviert;
	protected string? _InhaltPeek;
	/// <summary>
	/// Set by SetUngelesen while the message is selected, so the next MessageUnselected does not
	/// mark it read again right away.
	/// </summary>
	private bool IgnoreStatusOnce;
	private bool IsSelected;
	public abstract string? SenderEmpfänger { get; }
	public abstract string? EmpfängerText { get; }
	public abstract bool IsReadOnly { get; }

	/// <summary>
	/// Each call uses its own RichEditDocumentServer, disposed on return: HTML goes in and RTF is
	/// read back out.
	/// </summary>
	public static string? HTMLToRTF(string html)
	{
		using (var newRichTextDocumentServer = new RichEditDocumentServer())
		{
			newRichTextDocumentServer.HtmlText = html;
			return newRichTextDocumentServer.RtfText;
		}
	}

	/// <summary>
	/// Same round trip as HTMLToRTF in the other direction, from RTF to HTML.
	/// </summary>
	public static string? RTFToHTML(string rtf)
	{
		using (var newRichTextDocumentServer = new RichEditDocumentServer())
		{
			newRichTextDocumentServer.RtfText = rtf;
			return newRichTextDocumentServer.HtmlText;
		}
	}

	/// <summary>
	/// Raises HBMailsCount on the main window so the unread counter refreshes after a message's
	/// read state changes.
	/// </summary>
	private readonly DelayedSubProcess UnreadMailChanged = new(ProcessExecutionMode.SerialInvoke, delegate
	{
		((MainWindow)Application.Current.MainWindow).UpdateProperty("HBMailsCount");
	}, 1000);

	/// <summary>
	/// When false, the Empfänger and Cc setters store and save the list without raising change
	/// notifications.
	/// </summary>
	internal bool SendEmpfängerChanged = true;
	public Visibility ArchiveIconVisibility { get; private set; } = Visibility.Collapsed;

	public InternMessageViewModel(MessengerPageViewModel PageViewModel, LoadPostfachMessage Message)
	{
		SaveOnChange = new DelayedSubProcess(ProcessExecutionMode.Local, delegate { SaveEntwurf(false); }, 1000);
		this.PageViewModel = PageViewModel;
		ID = Message.ID;
		MailBoxPfadID = Message.MailBoxPfadId;
		// With a new subject, a blank value becomes null; without one, the stored Bezeichnung is
		// used.
		_Betreff = (Message.HasNewBetreff ? (string.IsNullOrWhiteSpace(Message.NewBetreff) ? null : Message.NewBetreff) : Message.Bezeichnung);
		Datum = Message.Datum;
		_SenderKürzel = Message.SenderKürzel;
		Sender = Benutzer.GetBenutzerByKürzel(_SenderKürzel);
		// New recipient IDs take precedence; Cc is read only in that branch, so a message with
		// only old recipient IDs leaves Cc null until the Cc getter creates an empty list.
		if (string.IsNullOrWhiteSpace(Message.NewEmpfängerIDs))
		{
			// IDs are comma-separated, blank entries are skipped and IDs with no matching user are
			// dropped, so "3, ,7" yields the users 3 and 7 if both exist; a non-numeric entry
			// makes int.Parse throw.
			_Empfänger = Message.OldEmpfängerIDs.Split(',').Where(delegate(string x)
			{
				return !string.IsNullOrWhiteSpace(x);
			}).Select(delegate(string x)
			{
				return Benutzer.GetBenutzerByID(int.Parse(x.Trim()));
			}).Where(delegate(LoadPostfachBenutzer? x)
			{
				return x != null;
			})
				.OfType<object>()
				.ToList();
		}
		else
		{
			_Empfänger = Message.NewEmpfängerIDs.Split(',').Where(delegate(string x)
			{
				return !string.IsNullOrWhiteSpace(x);
			}).Select(delegate(string x)
			{
				return Benutzer.GetBenutzerByID(int.Parse(x.Trim()));
			}).Where(delegate(LoadPostfachBenutzer? x)
			{
				return x != null;
			})
				.OfType<object>()
				.ToList();
			_Cc = Message.CcIDs?.Split(',').Where(delegate(string x)
			{
				return !string.IsNullOrWhiteSpace(x);
			}).Select(delegate(string x)
			{
				return Benutzer.GetBenutzerByID(int.Parse(x.Trim()));
			}).Where(delegate(LoadPostfachBenutzer? x)
			{
				return x != null;
			})
				.OfType<object>()
				.ToList();
		}
		_InhaltPeek = Message.Peek;
		// A message still in Mail status counts as new: its file type is moved to .mailseen and
		// the unread counter refreshes; every status other than Mail and Seen is treated as
		// already read.
		if (Message.Status == LoadPostfachMessage.MailStatus.Mail)
		{
			Neu = true;
			if (Data == null && ID != 0)
			{
				Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
			}
			if (Data != null)
			{
				Data.TypId = Data.Bibliothek.GetDokumententypId(".mailseen").First;
			}
			UnreadMailChanged.Start();
		}
		else if (Message.Status != LoadPostfachMessage.MailStatus.Seen)
		{
			Gelesen = true;
		}
		// Received means the message sits in the first path of the first inbox-type mailbox; First
		// throws if no such mailbox exists.
		if (Message.MailBoxPfadId == PageViewModel.MailBoxes.Where(x => x.MailBoxType == PostfachType.Posteingang).First().MailBoxPfadIDs[0])
		{
			Empfangen = true;
		}
		_Gelöscht = Message.Gelöscht;
		_Archiviert = Message.Archiviert;
		ReplyFor = Message.ReplyFor;
		ForwardFor = Message.ForwardFor;
		// Reply and forward times are only set when their stored text parses as a date, otherwise
		// they stay null.
		if (DateTime.TryParse(Message.LastReply, out var x2))
		{
			LastReply = x2;
		}
		if (DateTime.TryParse(Message.LastForward, out x2))
		{
			LastForward = x2;
		}
	}

	/// <summary>
	/// Copies every field, but the recipient lists are the same List instances, so changing their
	/// contents affects both view models.
	/// </summary>
	public InternMessageViewModel(InternMessageViewModel Message)
	{
		SaveOnChange = new DelayedSubProcess(ProcessExecutionMode.Local, delegate { SaveEntwurf(false); }, 1000);
		PageViewModel = Message.PageViewModel;
		ID = Message.ID;
		MailBoxPfadID = Message.MailBoxPfadID;
		_Betreff = Message._Betreff;
		Datum = Message.Datum;
		_SenderKürzel = Message._SenderKürzel;
		Sender = Message.Sender;
		_Empfänger = Message._Empfänger;
		_Cc = Message._Cc;
		_Inhalt = Message._Inhalt;
		_InhaltPeek = Message._InhaltPeek;
		Neu = Message.Neu;
		Gelesen = Message.Gelesen;
		_Gelöscht = Message._Gelöscht;
		_Archiviert = Message._Archiviert;
		ReplyFor = Message.ReplyFor;
		LastReply = Message.LastReply;
		ForwardFor = Message.ForwardFor;
		LastForward = Message.LastForward;
		Data = Message.Data;
	}

	/// <summary>
	/// Builds a new draft with ID 0; the sender is the user whose mailbox is being represented when
	/// the rights manager has VertretungPostfach set, otherwise the current user.
	/// </summary>
	public InternMessageViewModel(MessengerPageViewModel PageViewModel, int MailBoxPfadID, string Betreff)
	{
		SaveOnChange = new DelayedSubProcess(ProcessExecutionMode.Local, delegate { SaveEntwurf(false); }, 1000);
		this.PageViewModel = PageViewModel;
		this.MailBoxPfadID = MailBoxPfadID;
		_Betreff = Betreff;
		Datum = DateTime.Now;
		_SenderKürzel = (MainModule.GetRightsManager()?.VertretungPostfach ?? false ? MainModule.GetRightsManager()!.User : MainModule.ActUser)?.Acronym;
		Sender = Benutzer.GetBenutzerByKürzel(_SenderKürzel);
	}

	public DateTime? LastReply
	{
		get
		{
			return _LastReply;
		}
		set
		{
			_LastReply = value;
			Changed("LastReply");
		}
	}

	public DateTime? LastForward
	{
		get
		{
			return _LastForward;
		}
		set
		{
			_LastForward = value;
			Changed("LastForward");
		}
	}

	public int ID { get; set; }
	public int MailBoxPfadID { get; set; }

	public string? Betreff
	{
		get
		{
			return _Betreff;
		}
		set
		{
			// Save is only scheduled on a real change, but the notification is raised either way.
			if (_Betreff != value)
			{
				_BetreffChanged = true;
				_Betreff = value;
				Save(false);
			}
			Changed("Betreff");
		}
	}

	public DateTime Datum
	{
		get
		{
			return _Datum;
		}
		set
		{
			_Datum = value;
			Changed("Datum");
			Changed("DatumText");
		}
	}

	public string DatumText
	{
		get
		{
			// ((int)DayOfWeek + 6) % 7 counts days since Monday (Sunday 0 gives 6, Monday 1 gives
			// 0), so totalDays is Datum's distance from this week's Monday.
			double totalDays = (Datum.Date - DateTime.Now.Date.AddDays(-(((int)DateTime.Now.Date.DayOfWeek + 6) % 7))).TotalDays;
			string result;
			// Example on a Wednesday: last week's Tuesday is 6 days before Monday, giving -6 and
			// the weekday-plus-date form; Monday this week gives "ddd. HH:mm"; today gives the
			// time only.
			if (totalDays < -7.0)
			{
				result = Datum.ToString("d");
			}
			else if (totalDays < 0.0)
			{
				result = Datum.ToString("ddd., dd.MM.");
			}
			else if (Datum < DateTime.Now.Date)
			{
				result = Datum.ToString("ddd. HH:mm");
			}
			else
			{
				result = Datum.ToString("t");
			}
			return result;
		}
	}

	public LoadPostfachBenutzer? Sender { get; private set; }
	/// <summary>
	/// Falls back to the raw acronym when no user matches it.
	/// </summary>
	public string? SenderName => Sender?.Name ?? _SenderKürzel;

	private bool ListChanged(IEnumerable<object?>? old_list, IEnumerable<object?>? new_list)
	{
		// Both null counts as unchanged; otherwise the lists differ if only one is null, the
		// counts differ or either holds an item the other lacks, so order is ignored.
		return (old_list != null || new_list != null) && (old_list == null || new_list == null || old_list.Count() != new_list.Count()
			|| old_list.Any(x => !new_list.Contains(x)) || new_list.Any(x => !old_list.Contains(x)));
	}

	public List<object?> Empfänger
	{
		get
		{
			if (_Empfänger == null)
			{
				_Empfänger = new List<object?>();
			}
			return _Empfänger;
		}
		set
		{
			// Duplicates are removed before comparing and storing, which keeps the count check in
			// ListChanged meaningful.
			value = value?.Distinct().ToList();
			bool changed = ListChanged(_Empfänger, value);
			_Empfänger = value;
			if (SendEmpfängerChanged)
			{
				Changed("Empfänger");
			}
			if (changed)
			{
				Save(false);
			}
		}
	}

	public List<object?> Cc
	{
		get
		{
			if (_Cc == null)
			{
				_Cc = new List<object?>();
			}
			return _Cc;
		}
		set
		{
			value = value?.Distinct().ToList();
			bool changed = ListChanged(_Cc, value);
			_Cc = value;
			if (SendEmpfängerChanged)
			{
				Changed("Cc");
			}
			if (changed)
			{
				Save(false);
			}
		}
	}

	/// <summary>
	/// Wraps the given CSS and body in a German-language HTML page with publisher and author meta
	/// tags.
	/// </summary>
	public string FullHtmlTemplate(string style, string body, string publisher, string author)
	{
		return $"<!DOCTYPE html>\r\n<html lang=\"de\">\r\n    <head>\r\n    \t<meta http-equiv=\"content-Language\" content=\"de\" />\r\n        <meta name=\"generator\" content=\"Priletra.life\" />\r\n        <meta name=\"publisher\" content=\"{publisher}\" />\r\n        <meta name=\"author\" content=\"{author}\" />\r\n        <title>Interne Nachricht</title>\r\n    \t<style type=\"text/css\">\r\n            {style}\r\n    \t</style>\r\n    </head>\r\n    <body>\r\n        {body}\r\n    </body>\r\n</html>";
	}

	public string? Inhalt
	{
		get
		{
			// Starts a background load only once per busy period and only for stored messages; the
			// getter returns null until GetContentEnded fills the field.
			if (_Inhalt == null && !IsBusy && ID != 0)
			{
				SetBusy("Inhalt wird abgerufen...");
				ThreadHelper.BeginAsyncThenDispatcher(GetContent, GetContentEnded, null);
			}
			return _Inhalt;
		}
		set
		{
			// Ordinal comparison, so even a case-only edit counts as a change and schedules a
			// save.
			if (string.CompareOrdinal(_Inhalt, value) != 0)
			{
				_Inhalt = value;
				_InhaltChanged = true;
				Save(false);
			}
			Changed("Inhalt");
		}
	}

	private string? GetContent(object? x)
	{
		try
		{
			if (Data == null)
			{
				Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
			}
			if (Data == null)
			{
				throw new ArgumentNullException("Data");
			}
			using var stream = Data.ToStream(true, true, true);
			// A stream whose first two bytes are 80 and 75 is read as a WPF XamlPackage; any other
			// stream is rewound and checked for the second header.
			if (stream.ReadByte() == 80 && stream.ReadByte() == 75)
			{
				stream.Position = 0L;
				var document = new FlowDocument();
				var range = new TextRange(document.ContentStart, document.ContentEnd);
				range.Load(stream, DataFormats.XamlPackage);
				SetInhaltPeek(range.Text);
				using var xamlStream = new MemoryStream();
				range.Save(xamlStream, DataFormats.Xaml);
				xamlStream.Flush();
				xamlStream.Position = 0L;
				using var xamlReader = new StreamReader(xamlStream);
				// The order of the two Replace calls matters: NavigateUri is first moved to Tag,
				// then CommandParameter takes the NavigateUri name, so the link target becomes the
				// former CommandParameter value; reversed, both would end up as Tag.
				string text = Raldero.Components.Helpers.HtmlFromXamlConverter.ConvertXamlToHtml(xamlReader.ReadToEnd().Replace("NavigateUri", "Tag").Replace("CommandParameter", "NavigateUri"), false).Replace("\n", "<br />");
				var lowerText = text.ToLower();
				// Searches run on the lowercased copy so tags match regardless of case, and the
				// indices are then used to cut the original text.
				int bodyStart = lowerText.IndexOf("<p", StringComparison.Ordinal);
				if (bodyStart >= 0)
				{
					// The body runs from the first paragraph tag up to the closing div before the
					// closing body; if either marker is missing the converted HTML is used as is.
					int bodyEnd = lowerText.IndexOf("</div></body", StringComparison.Ordinal);
					if (bodyEnd >= 0)
					{
						string body = text.Substring(bodyStart, bodyEnd - bodyStart);
						string style = "";
						int tagEnd = lowerText.IndexOf(">", bodyStart, StringComparison.Ordinal);
						int styleStart = lowerText.IndexOf("style=", bodyStart, StringComparison.Ordinal);
						// Only a style attribute inside the first paragraph tag is taken, that is
						// before its closing bracket.
						if (styleStart > 0 && styleStart < tagEnd)
						{
							// For style="margin:0", styleStart points at the s, offset 6 is the
							// quote character and offset 7 starts the value margin:0.
							int valueStart = styleStart + 7;
							char quote = lowerText[styleStart + 6];
							int valueEnd = lowerText.IndexOf(quote, valueStart);
							if (valueEnd > 0 && valueEnd < tagEnd)
							{
								string styleValue = text.Substring(valueStart, valueEnd - valueStart);
								string value = ".ql_pstyle{" + styleValue + "}";
								// Rebuilds the exact attribute text, so every paragraph carrying
								// the same inline style is switched to the shared ql_pstyle class
								// defined in the head.
								string oldValue = text.Substring(styleStart, 5) + "=" + quote + styleValue + quote;
								body = body.Replace(oldValue, "class='ql_pstyle'");
								style = value;
							}
						}
						text = FullHtmlTemplate(style, body, Identity.IdentityManager.ClientName, Identity.IdentityManager.User.FullName);
					}
				}
				return HTMLToRTF(text);
			}
			stream.Position = 0L;
			// Second header: two bytes 81 and 76 followed by a version byte, where 1 means the
			// rest is HTML to convert and 2 means it is already RTF.
			if (stream.ReadByte() == 81 && stream.ReadByte() == 76)
			{
				int version = stream.ReadByte();
				if (version == 1)
				{
					using var htmlReader = new StreamReader(stream);
					return HTMLToRTF(htmlReader.ReadToEnd());
				}
				if (version == 2)
				{
					using var rtfReader = new StreamReader(stream);
					return rtfReader.ReadToEnd();
				}
				// Unknown versions and unknown headers both produce this text as the message body
				// instead of throwing.
				return "Falsche Priletra.life-Version oder die Nachricht ist beschädigt.";
			}
			return "Falsche Priletra.life-Version oder die Nachricht ist beschädigt.";
		}
		catch (Exception ex)
		{
			// Any failure, including a file that cannot be found, puts the exception text into the
			// body shown to the user.
			return ex.ToString();
		}
	}

	private void GetContentEnded(object? x)
	{
		// Runs on the dispatcher after GetContent; it raises InhaltPeek too because the XAML path
		// updates the preview while loading.
		_Inhalt = x?.ToString();
		ClearBusy();
		Changed("Inhalt");
		Changed("InhaltPeek");
	}

	public void Save(bool ForceSaveNow)
	{
		// A forced save cancels any pending delayed save first, so the draft is not written a
		// second time afterwards.
		if (ForceSaveNow)
		{
			((DelayedProcess<object>)SaveOnChange).Cancel();
			SaveEntwurf(true);
		}
		else
		{
			SaveOnChange.Start();
		}
	}

	/// <summary>
	/// Does nothing here; derived classes write the draft, with Forced telling them whether the
	/// save was requested immediately.
	/// </summary>
	protected virtual void SaveEntwurf(bool Forced)
	{
	}

	public bool IstGelöscht => _Gelöscht;

	public void Delete()
	{
		// A draft without an ID has no file, so only the local flags change.
		if (ID == 0)
		{
			_Archiviert = false;
			_Gelöscht = true;
			return;
		}
		if (Data == null)
		{
			Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
		}
		// An archived message is dearchived before deletion, and the archived flag is cleared
		// because deleted and archived are kept mutually exclusive.
		if (_Archiviert)
		{
			Data.DeArchive();
		}
		Data.Delete();
		_Archiviert = false;
		_Gelöscht = true;
	}

	public void UnDelete()
	{
		// As in Delete, a message with ID 0 only changes its local flag.
		if (ID == 0)
		{
			_Gelöscht = false;
			return;
		}
		if (Data == null)
		{
			Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
		}
		Data.UnDelete();
		_Gelöscht = false;
	}

	public bool IstArchiviert => _Archiviert;

	public void Archive()
	{
		// Archive and DeArchive follow the same pattern: only flags for ID 0, otherwise the file
		// is loaded and updated before the flag changes.
		if (ID == 0)
		{
			_Archiviert = true;
			return;
		}
		if (Data == null)
		{
			Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
		}
		Data.Archive();
		_Archiviert = true;
	}

	public void DeArchive()
	{
		if (ID == 0)
		{
			_Archiviert = false;
			return;
		}
		if (Data == null)
		{
			Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
		}
		Data.DeArchive();
		_Archiviert = false;
	}

	public virtual string? InhaltPeek
	{
		get { return _InhaltPeek; }
		set {}
	}

	protected void SetInhaltPeek(string? NewInhaltPeek)
	{
		// Keeps only the first non-blank line, trimmed: "  \nHallo\nWelt" becomes "Hallo", and
		// blank input becomes an empty string; no notification is raised here.
		var arg = string.IsNullOrWhiteSpace(NewInhaltPeek) ? string.Empty : NewInhaltPeek.TrimStart().Split('\n')[0].Trim();
		if (_InhaltPeek != arg)
		{
			_InhaltPeek = arg;
		}
	}

	public bool Neu { get; set; }
	public bool Gelesen { get; set; }
	public bool Empfangen { get; set; }

	internal void SetUngelesen()
	{
		SetTypeAndGelesen(false);
		// Unmarking the open message would otherwise be undone when it is unselected, since
		// MessageUnselected marks unread messages read.
		IgnoreStatusOnce = IsSelected;
	}

	internal void SetGelesen()
	{
		SetTypeAndGelesen(true);
	}

	private void SetTypeAndGelesen(bool NewValue)
	{
		// The file type is only switched for messages that have a file and a mailbox path; the
		// Gelesen flag and the counter refresh happen in every case.
		if (Data == null && ID != 0)
		{
			Interlocked.CompareExchange(ref Data, MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ID), null);
		}
		if (Data != null && MailBoxPfadID != 0)
		{
			Data.TypId = Data.Bibliothek.GetDokumententypId(NewValue ? ".mailread" : ".mailseen").First;
		}
		Gelesen = NewValue;
		Changed("Gelesen");
		UnreadMailChanged.Start();
	}

	public virtual void MessageSelected()
	{
		Changed("Inhalt");
		IsSelected = true;
		// Clears a flag left from an earlier selection so only SetUngelesen calls during this
		// selection count.
		IgnoreStatusOnce = false;
	}

	public virtual void MessageUnselected()
	{
		// Any pending draft edit is written immediately before the message leaves the selection.
		Save(true);
		IsSelected = false;
		// Marks the message read on leaving it, unless it was just marked unread, is already read
		// or has no mailbox path.
		if (!IgnoreStatusOnce && !Gelesen && MailBoxPfadID != 0)
		{
			SetGelesen();
		}
		IgnoreStatusOnce = false;
	}

	protected override bool ChangeTrackingEnabled => false;
}
