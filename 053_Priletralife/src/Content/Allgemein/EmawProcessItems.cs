/*
 * Models the steps of an EMAW message exchange as view-model items, and each item shows a status
 * icon and colour, a description, a tooltip and a badge. Assigning an Ereignis drives the item:
 * its date becomes EventDate, whether it has an ID and is marked Erledigt sets Status, and the
 * description and brush are then rebuilt from that Status. Constructors assign the event first and
 * call ApplyToolTip afterwards, so the subclass text reflects the new Status. Items are chained
 * through PreviousProcessItem, and an earlier event's missing ID switches later steps' tooltips to
 * "not yet possible" wording. Two item types load their accept/decline Result asynchronously and
 * then ask EmawInfoData to recompute the item states.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid.LookUp;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.WindowsAPICodePack.Shell;
using NLog;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life;
using Priletra.life.Attachable;
using Priletra.life.Content.Allgemein;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Images;
using Priletra.life.Infrastructure;
using Priletra.life.Types.Enums;
using Priletra.Navigator;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Components.Interfaces;
using Raldero.Components.UI;
using Raldero.Images.Theming;
using Raldero.Types.Enums;
using Priletra.life.Types;
using DevExpress.Mvvm.Native;
using Microsoft.Extensions.Logging.Abstractions;
using System.Security;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Allgemein;

/// <summary>
/// Base for one step of the process: subclasses supply the direction and tooltip text, and this
/// class derives status, description, icon, brush and badge from the assigned event.
/// </summary>
public abstract class EmawProcessItemBase : ViewModelBase, ISupportBadge
{
	/// <summary>
	/// Because this is true, a None status picks the remove icon and the gray brush for both
	/// incoming and outgoing items.
	/// </summary>
	private readonly bool ShowRemark = true;

	public abstract EmawMessageDirection MessageDirection { get; }

	/// <summary>
	/// Called by subclass constructors after the event is assigned, and again whenever IsCancel
	/// changes, so it must read the current Status and IsCancel.
	/// </summary>
	internal abstract void ApplyToolTip();

	protected override bool ChangeTrackingEnabled => false;

	internal bool IsIncomingMessage => MessageDirection == EmawMessageDirection.Incoming;

	internal bool IsOutgoingMessage => MessageDirection == EmawMessageDirection.Outgoing;

	/// <summary>
	/// Subclasses override this to block their command in some states; ContactFeedbackProcessItem,
	/// for example, returns false once its status is Erhalten.
	/// </summary>
	internal virtual bool CanExecuteCommand => true;

	public EmawProcessItemBase()
	{
		// A warning badge is the default for every item; subclasses or tooltip logic may replace
		// it afterwards.
		BadgeKind = BadgeKind.Warning;
	}

	/// <summary>
	/// Assigning Ereignis runs OnEreignisChanged, so Status and Description are already set when
	/// this constructor returns.
	/// </summary>
	public EmawProcessItemBase(string Designation, Ereignis Ereignis, bool IsLastItem = false) :
		this()
	{
		this.Designation = Designation;
		this.Ereignis = Ereignis;
		ApplyLinkProperties(IsLastItem);
	}

	/// <summary>
	/// Builds the second text line from Status. Cancelled items with no event read "not required",
	/// and other items with no event read "not executed". Sent or received items show the event's
	/// short date.
	/// </summary>
	internal void ApplyDescription()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				Description = IsCancel ? GetNotRequiredText() : GetNotExecutedText();
				break;
			case MeldungStatus.Gesendet:
				Description = $"{EventDate:d}";
				break;
			case MeldungStatus.Erhalten:
				Description = $"{EventDate:d}";
				break;
		}

		// Accept/decline items get their result appended, but the three listed types are excluded.
		// ContactFeedbackProcessItem is the one here that keeps the suffix: while its Result is
		// still unloaded it shows "<date> | ???", and once Result becomes false it shows "<date> |
		// NEIN".
		if (Status != MeldungStatus.None && this is ISupportEmawAcceptDecline description and not
			(EntryProcessItem or AghEntryProcessItem or AghContactFeedbackProcessItem))
			Description += " | " + GetResultText(description.Result);
	}

	/// <summary>
	/// Maps a three-state result to text: null gives "???", false gives "NEIN" and true gives "JA".
	/// </summary>
	private string GetResultText(bool? Result)
	{
		if (!Result.HasValue)
			return "???";
		if (!Result.Value)
			return "NEIN";
		return "JA";
	}

	internal virtual string GetNotRequiredText()
	{
		return "- nicht erforderlich -";
	}

	internal virtual string GetNotExecutedText()
	{
		return "- nicht erfolgt -";
	}

	/// <summary>
	/// An event without an ID has not happened yet (None). An event with an ID that is not Erledigt
	/// counts as sent but unconfirmed (Gesendet), and an Erledigt event counts as received or
	/// confirmed (Erhalten).
	/// </summary>
	private void ApplyEreignisStatus()
	{
		if (!Ereignis.ID.HasValue)
		{
			Status = MeldungStatus.None;
			return;
		}

		if (Ereignis.ID.HasValue && !Ereignis.Erledigt)
		{
			Status = MeldungStatus.Gesendet;
			return;
		}

		Status = MeldungStatus.Erhalten;
	}

	/// <summary>
	/// This only collapses the arrow for the last item; it never makes the arrow visible again.
	/// </summary>
	internal void ApplyLinkProperties(bool IsLastItem)
	{
		if (IsLastItem) LinkArrowVisibility = Visibility.Collapsed;
	}

	internal Ereignis Ereignis
	{
		get => GetValue<Ereignis>();
		// Every assignment that the property store reports as a change refreshes date, status,
		// description and brush through OnEreignisChanged.
		set => SetValue(value, OnEreignisChanged);
	}

	/// <summary>
	/// The order matters: ApplyDescription reads EventDate and Status, and the brush key is chosen
	/// from Status, so both must already be updated. The value assigned must not be null, because
	/// Ereignis.Datum is read first.
	/// </summary>
	private void OnEreignisChanged()
	{
		EventDate = Ereignis.Datum;
		ApplyEreignisStatus();
		ApplyDescription();
		// Uses the same key as IconBrushKey: gray for None, yellow for Gesendet and green for
		// Erhalten.
		Brush = (SolidColorBrush)App.GetBrush(GetIconBrushKeyByStatus(), true);
	}

	public string DisplayName => GetDisplayName();

	/// <summary>
	/// Returns Designation for every status; for None a null Designation becomes an empty string.
	/// </summary>
	private string GetDisplayName()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				return Designation ?? "";
			case MeldungStatus.Gesendet:
				return Designation;
			case MeldungStatus.Erhalten:
				return Designation;
		}

		return null;
	}

	public DateTime? EventDate
	{
		get => GetValue<DateTime?>();
		set => SetValue(value);
	}

	public string Designation
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	public string Description
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	public Visibility LinkArrowVisibility
	{
		get => GetValue<Visibility>();
		set => SetValue(value);
	}

	public bool IsCancel
	{
		get => GetValue<bool>();
		// Cancelling changes both the description wording (not required instead of not executed)
		// and the subclass tooltip, so both are rebuilt.
		set => SetValue(value, OnIsCancelChanged);
	}

	private void OnIsCancelChanged()
	{
		ApplyDescription();
		ApplyToolTip();
	}

	/// <summary>
	/// The preceding step in the chain. Several subclasses read its Ereignis.ID to decide whether
	/// this step can be done yet, so for those subclasses it must not be null.
	/// </summary>
	internal EmawProcessItemBase PreviousProcessItem
	{
		get => GetValue<EmawProcessItemBase>();
		set => SetValue(value);
	}

	public string ToolTip
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	public string IconName => GetIconNameByStatus();

	/// <summary>
	/// Picks the icon from Status. For None, the error icon is returned only when the item is
	/// outgoing and ShowRemark is false.
	/// </summary>
	private string GetIconNameByStatus()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				if (IsIncomingMessage || ShowRemark) return "button-remove-small";
				return "button-error-small";
			case MeldungStatus.Gesendet:
				return "button-ok-small";
			case MeldungStatus.Erhalten:
				return "button-ok-small";
		}

		return null;
	}

	/// <summary>
	/// The key comes from the same status mapping used for Brush; LWKeyExtension turns it into the
	/// string that is exposed.
	/// </summary>
	public string IconBrushKey => new LWKeyExtension(GetIconBrushKeyByStatus()).ToString();

	private string GetIconBrushKeyByStatus()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				if (IsIncomingMessage || ShowRemark) return "QlGrayLight";
				return "QlRedLight";
			case MeldungStatus.Gesendet:
				return "QlYellowLight";
			case MeldungStatus.Erhalten:
				return "QlGreenLight";
		}

		return null;
	}

	public SolidColorBrush Brush
	{
		get => GetValue<SolidColorBrush>();
		set => SetValue(value);
	}

	public MeldungStatus Status
	{
		get => GetValue<MeldungStatus>();
		set => SetValue(value);
	}

	public bool ShowBadge
	{
		get => GetValue<bool>();
		// ShowBadgeVisibility is computed from ShowBadge and has no setter, so its change is
		// announced here by hand.
		set => SetValue(value, () => RaisePropertyChanged(nameof(ShowBadgeVisibility)));
	}

	public Visibility ShowBadgeVisibility => ShowBadge.ToVisibility();

	public string BadgeToolTip => "Aktion erforderlich";

	/// <summary>
	/// Derived from BadgeKind: Warning and Information show "!", Error and Success show "i", and
	/// any other kind (such as None) shows an empty string. Assignments are ignored.
	/// </summary>
	public object BadgeContent
	{
		get
		{
			return BadgeKind switch
			{
				BadgeKind.Warning => "!",
				BadgeKind.Error => "i",
				BadgeKind.Success => "i",
				BadgeKind.Information => "!",
				_ => String.Empty
			};
		}
		set
		{
		}
	}

	public BadgeKind BadgeKind
	{
		get => GetValue<BadgeKind>();
		// BadgeContent depends on BadgeKind, so bindings to it are refreshed whenever the kind
		// changes.
		set => SetValue(value, () => RaisePropertyChanged(nameof(BadgeContent)));
	}
}

/// <summary>
/// Outgoing accept or decline sent by the provider; its Result is passed in rather than loaded.
/// </summary>
public class AghContactFeedbackProcessItem : EmawProcessItemBase, ISupportEmawAcceptDecline
{
	public AghContactFeedbackProcessItem()
	{
	}

	public AghContactFeedbackProcessItem(Ereignis Ereignis, bool Result, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		this.Result = Result;
		ApplyLinkProperties(IsLastItem);
		// ApplyToolTip runs after Ereignis and Result are set, so the tooltip for a sent or
		// received item already names "Zusage" or "Absage".
		ApplyToolTip();
		// Only an existing event gets the specific wording, for example "Zusage vom Träger" when
		// Result is true; otherwise a neutral label is used.
		if (Ereignis != null && Ereignis.ID.HasValue)
			Designation = (Result ? "Zusage" : "Absage") + " vom Träger";
		else
			Designation = "Zusage-/Absage";
	}

	internal override void ApplyToolTip()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				ToolTip = "Die Zusage bzw. Absage zur Teilnahme an die gE ist noch ausstehend. Laut dem Prozessablauf müssen Sie nun eine Rückmeldung übertragen. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten.";
				break;
			case MeldungStatus.Gesendet:
				// GetValueOrDefault treats a missing result as false, which gives the "Absage"
				// wording.
				ToolTip = $"Es wurde eine {(Result.GetValueOrDefault() ? "Zusage" : "Absage")} übertragen, allerdings wurde die Übertragung noch nicht von der gE bestätigt.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Es wurde eine {(Result.GetValueOrDefault() ? "Zusage" : "Absage")} am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt.";
				break;
		}
	}

	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	public bool? Result
	{
		get => GetValue<bool?>();
		set => SetValue(value);
	}
}

/// <summary>
/// Incoming accept or decline from the other party. This constructor does not chain to this(), but
/// the base default constructor still sets the warning badge.
/// </summary>
public class AghEntryProcessItem : EmawProcessItemBase, ISupportEmawAcceptDecline
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Incoming;

	public AghEntryProcessItem()
	{
	}

	public AghEntryProcessItem(Ereignis Ereignis, bool Result, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false)
	{
		this.Ereignis = Ereignis;
		this.Result = Result;
		this.PreviousProcessItem = PreviousProcessItem;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
		if (Ereignis != null && Ereignis.ID.HasValue)
			Designation = (Result ? "Zusage" : "Absage") + " der gE";
		else
			Designation = "Zusage/Absage der gE";
	}

	/// <summary>
	/// A cancelled item overrides every status text. A Gesendet status leaves the previous tooltip
	/// untouched, because incoming items have no sent state.
	/// </summary>
	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Der Prozessablauf ist beendet. Es wurde keine Zusage vom Träger gesendet.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				ToolTip = "Normalerweise wird eine Zusage/Absage seitens der gE initiiert, wenn eine Zusage vom Träger erfolgt ist.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Die {Designation} wurde am {EventDate:d} um {EventDate:t} Uhr verarbeitet.";
				break;
		}
	}

	public bool? Result
	{
		get => GetValue<bool?>();
		set => SetValue(value);
	}
}

/// <summary>
/// Optional outgoing non-entry report; its badge kind is None, so its badge content is empty.
/// </summary>
public class AghNonEntryProcessItem : EmawProcessItemBase
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	public AghNonEntryProcessItem()
	{
		Designation = "Nichtantritt";
		BadgeKind = BadgeKind.None;
	}

	public AghNonEntryProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		this.PreviousProcessItem = PreviousProcessItem;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
	}

	/// <summary>
	/// An unsent non-entry report is optional, so it reads "- optional -" instead of "not
	/// executed".
	/// </summary>
	internal override string GetNotExecutedText()
	{
		return "- optional -";
	}

	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Eine Nichtantrittsmeldung kann nicht mehr übertragen werden. Es wurde keine Zusage erteilt.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				// Reads the previous item's event, so PreviousProcessItem must be set before this
				// runs. Until that event has an ID, the tooltip explains that sending is not
				// possible yet.
				if (!PreviousProcessItem.Ereignis.ID.HasValue)
					ToolTip = "Eine Nichtantrittsmeldung kann derzeit nicht verschickt werden, da noch keine Zusage der gE eingegangen ist.";
				else
					ToolTip = "Es wurde keine Nichtantrittsmeldung übertragen. Wenn der Tn die Maßnahme nicht antritt, ist eine Nichtantrittsmeldung zu übertragen. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten.";
				break;
			case MeldungStatus.Gesendet:
				ToolTip = $"Es wurde eine Nichtantrittsmeldung übertragen. Die Bestätigung seitens der gE steht noch aus.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Es wurde eine Nichtantrittsmeldung am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt.";
				break;
		}
	}
}

/// <summary>
/// Outgoing feedback to a contact registration. Its Result is read from the stored EMAW document
/// and is not passed in.
/// </summary>
public class ContactFeedbackProcessItem : EmawProcessItemBase, ISupportEmawAcceptDecline
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	/// <summary>
	/// Once the feedback is confirmed (Erhalten), the step's command can no longer run.
	/// </summary>
	internal override bool CanExecuteCommand => Status != MeldungStatus.Erhalten;

	public ContactFeedbackProcessItem()
	{
		Designation = "Rückmeldung";
	}

	public ContactFeedbackProcessItem(Ereignis Ereignis, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
		// Only an existing event has a stored document to read. The lookup runs asynchronously
		// after the constructor returns, so the caller can still assign EmawInfoData before
		// ResultChanged needs it.
		if (Ereignis.ID.HasValue) StartGetResult();
	}

	/// <summary>
	/// Looks up the event's document ID, loads that file from the EMAW document library,
	/// deserializes it and takes the participation answer from the feedback payload. Setting Result
	/// then rebuilds the tooltip and description and triggers the state recomputation.
	/// </summary>
	private async void StartGetResult()
	{
		await using var db = ConnectionManager.NewDataContext();
		// Deleted events are skipped. SingleOrDefaultAsync throws if more than one row matches and
		// returns the default ID if none does.
		var ereignisDokId = await db.Ereignisse
			.Where(X => X.EreignisID == Ereignis.ID.Value && X.TechDaten.Geloescht == false)
			.Select(X => X.DokumentID)
			.SingleOrDefaultAsync();

		var oFolder = new OnlineDokumentenBibliothek(
			"EmawVerlauflib2",
			MainModule.DbConnectionString,
			"[intern] emaw_(EMAW-Nachrichten)",
			InterneBibliotheksarten.Emaw
		);

		var oFile = oFolder.GetFileByID(ereignisDokId, false);

		var oEmaw = emawXML.getEmawFromXMLStream<EmawTyp>(oFile.GetStream());
		// The cast assumes the stored message is a contact feedback; a message of any other kind
		// throws here.
		var oContact = (RueckmeldungKontaktTyp) oEmaw.ereignis;

		// Result is true only for a Zusage; every other participation value gives false.
		Result = oContact.teilnahme == ZusageAbsageTyp.Zusage;
	}

	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Eine Rückmeldung zur Kontaktanmeldung wurde nicht übermittelt. Da bereits eine Anmeldung vorliegt, ist eine Rückmeldung jedoch nicht mehr erforderlich.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				ToolTip = "Die Rückmeldung an die BA ist noch ausstehend. Laut dem Prozessablauf müssen Sie nun eine Rückmeldung übertragen. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten.";
				break;
			case MeldungStatus.Gesendet:
				ToolTip = "Es wurde eine Rückmeldung übertragen, allerdings wurde die Übertragung noch nicht von der BA bestätigt.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Es wurde eine Rückmeldung am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt.";
				break;
		}
	}

	public bool? Result
	{
		get => GetValue<bool?>();
		// Each change reruns ResultChanged, which includes the asynchronous load finishing.
		set => SetValue(value, ResultChanged);
	}

	/// <summary>
	/// Must be assigned before Result changes, because ResultChanged dereferences it without a null
	/// check.
	/// </summary>
	public EmawInfoDataViewModel EmawInfoData { get; set; }

	/// <summary>
	/// The tooltip and description embed the result, so both are rebuilt before the overall states
	/// are recomputed.
	/// </summary>
	private void ResultChanged()
	{
		ApplyToolTip();
		ApplyDescription();
		EmawInfoData!.ComputeProcessItemsStates();
	}
}

/// <summary>
/// Incoming contact registration; it has no sent state, so a Gesendet status leaves the tooltip as
/// it was.
/// </summary>
public class ContactRegistrationProcessItem : EmawProcessItemBase
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Incoming;

	public ContactRegistrationProcessItem()
	{
		Designation = "Kontaktanmeldung";
	}

	public ContactRegistrationProcessItem(Ereignis Ereignis, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
	}

	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Eine Kontaktanmeldung ist nicht erforderlich, da bereits eine Maßnahmeanmeldung erfolgt ist.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				ToolTip = "Es ist noch keine Kontaktanmeldung eingegangen. Warten Sie auf den Eingang der Nachricht und senden Sie danach die Rückmeldung.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Die Kontaktanmeldung wurde am {EventDate:d} um {EventDate:t} Uhr verarbeitet.";
				break;
		}
	}
}

/// <summary>
/// Incoming deletion notice; once it has been received, the tooltip marks the process as finished.
/// </summary>
public class DeletionProcessItem : EmawProcessItemBase
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Incoming;

	public DeletionProcessItem()
	{
		Designation = "Löschung";
	}

	public DeletionProcessItem(Ereignis Ereignis, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
	}

	internal override void ApplyToolTip()
	{
		switch (Status)
		{
			case MeldungStatus.None:
				ToolTip = "Es ist noch kein Hinweis zur Löschung aus EMAW eingegangen. Bis zum Eingang dieser Nachricht können Sie weitere " +
				          "Nachrichten zu diesem Tn austauschen. Es ist keine weitere Aktion erforderlich.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Der Hinweis zur Löschung des Tn aus EMAW wurde am {EventDate:d} um {EventDate:t} Uhr verarbeitet. " +
				          "Der Prozessablauf ist mit dieser Nachricht abgeschlossen. Es können keine weiteren Nachrichten zu diesem Tn ausgetauscht werden.";
				break;
		}
	}
}

/// <summary>
/// Outgoing entry or non-entry report. Which of the two it is comes from the stored event type, not
/// from a constructor argument.
/// </summary>
public class EntryProcessItem : EmawProcessItemBase, ISupportEmawAcceptDecline
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	public EntryProcessItem()
	{
		Designation = "Eintritt-/Nichtantritt";
	}

	public EntryProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		this.PreviousProcessItem = PreviousProcessItem;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
		// Only an existing event can be looked up; otherwise the generic designation and a null
		// Result remain.
		if (Ereignis.ID.HasValue) StartGetResult();
	}

	/// <summary>
	/// Reads the event type of the non-deleted event with this ID and shows it as the designation.
	/// For example, "Eintritt" gives Result true, while "Nichtantritt" or any other text gives
	/// false.
	/// </summary>
	private async void StartGetResult()
	{
		await using var db = ConnectionManager.NewDataContext();
		var ereignisArt = await db.Ereignisse
			.Where(X => X.EreignisID == Ereignis.ID.Value && X.TechDaten.Geloescht == false)
			.Select(X => X.EreignisArt)
			.SingleOrDefaultAsync();
		Designation = ereignisArt;
		Result = ereignisArt == "Eintritt";
	}

	/// <summary>
	/// Checks run in order of precedence: cancellation first, then a missing previous registration
	/// event, then the status-specific texts.
	/// </summary>
	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Eine Eintrittsmeldung kann nicht mehr verschickt werden, da bereits eine Austrittsmeldung versendet wurde.";
			return;
		}
		
		// The null-conditional chain also covers a missing previous item or a missing previous
		// event, so all three cases give the "no registration yet" text.
		if (PreviousProcessItem?.Ereignis?.ID == null)
		{
			ToolTip = "Eine Eintrittsmeldung kann derzeit nicht verschickt werden, da noch keine Maßnahmeanmeldung eingegangen ist.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				// d is the start date of the active registration and may be null, in which case
				// the else branch is used and the date placeholder stays empty.
				var d = MainModule.TeilnehmerOperations.GetActiveRegistration()?.Zeitraum?.Von;
				// A planned entry that lies in the future switches the badge to Error ("i") and
				// adds a hint to report on the entry day. A past or unknown start date gives the
				// prompt to launch the assistant.
				if (d.HasValue && d.Value > DateTime.Now)
				{
					BadgeKind = BadgeKind.Error;
					ToolTip = $"Eine Eintritts- bzw. Nichtantrittsmeldung sollte am Tag des geplanten Eintritts ({d:d}) übermittelt werden.";
				}
				else ToolTip = $"Eine Eintritts- bzw. Nichtantrittsmeldung wurde bisher nicht übermittelt. Normalerweise sollte dies am Tag des geplanten Eintritts ({d:d}) erfolgen. Klicken Sie auf die Schaltfläche, um den entsprechenden Assistenten zu starten.";

				break;
			case MeldungStatus.Gesendet:
				// This wording takes the loaded Result as the entry/non-entry switch. The tooltip
				// is rebuilt once the async lookup sets Result.
				ToolTip = $"Die {(Result.GetValueOrDefault() ? "Eintrittsmeldung" : "Nichtantrittsmeldung")} wurde am {EventDate:d} um {EventDate:t} Uhr versendet, allerdings wurde die Übertragung noch nicht von der BA bestätigt.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Die {(Result.GetValueOrDefault() ? "Eintrittsmeldung" : "Nichtantrittsmeldung")} wurde am {EventDate:d} um {EventDate:t} Uhr versendet und bestätigt.";
				break;
		}
	}

	public bool? Result
	{
		get => GetValue<bool?>();
		set => SetValue(value, ResultChanged);
	}

	/// <summary>
	/// Same sequence as in ContactFeedbackProcessItem; EmawInfoData must be assigned before the
	/// lookup sets Result.
	/// </summary>
	private void ResultChanged()
	{
		ApplyToolTip();
		ApplyDescription();
		EmawInfoData!.ComputeProcessItemsStates();
	}

	public EmawInfoDataViewModel EmawInfoData { get; set; }
}

/// <summary>
/// Outgoing ESF questionnaire. Its tooltip depends on the previous step's event, which must be set.
/// </summary>
public class EsfProcessItem : EmawProcessItemBase
{
	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	public EsfProcessItem()
	{
		Designation = "Fragebogen ESF";
	}

	public EsfProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsLastItem = false) :
		this()
	{
		this.Ereignis = Ereignis;
		this.PreviousProcessItem = PreviousProcessItem;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
	}

	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			ToolTip = "Ein Fragebogen ESF ist nicht erforderlich, da der Tn nicht angetreten ist.";
			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				// PreviousProcessItem must not be null here. Until its event has an ID, the
				// questionnaire cannot be created yet.
				if (!PreviousProcessItem.Ereignis.ID.HasValue)
					ToolTip = "Ein Fragebogen ESF kann derzeit nicht erstellt werden. Es wurde noch keine Austrittsmeldung geschickt.";
				else
					ToolTip = "Der Fragebogen ESF an die BA ist noch ausstehend. Laut dem Prozessablauf müssen Sie nach der Austrittsmeldung den Fragebogen ESF übertragen. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten.";
				break;
			case MeldungStatus.Gesendet:
				ToolTip = "Es wurde ein Fragebogen ESF übertragen, allerdings wurde die Übertragung noch nicht von der BA bestätigt.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Es wurde ein Fragebogen ESF am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt.";
				break;
		}
	}
}

/// <summary>
/// Outgoing end-of-phase-I report. The cancel wording depends on whether the participant went
/// directly into phase II.
/// </summary>
public class ExitPhaseOneProcessItem : EmawProcessItemBase
{
	/// <summary>
	/// Selects the cancellation tooltip: true explains a direct start in phase II, and false
	/// explains that the participant did not start.
	/// </summary>
	internal bool IsInPhase2;

	public EmawInfoDataViewModel EmawInfoData { get; set; }

	public override EmawMessageDirection MessageDirection => EmawMessageDirection.Outgoing;

	public ExitPhaseOneProcessItem()
	{
		Designation = "Ende der Phase I";
	}

	public ExitPhaseOneProcessItem(Ereignis Ereignis, EmawProcessItemBase PreviousProcessItem, bool IsInPhase2, bool IsLastItem = false) :
		this()
	{
		// Set before Ereignis so that the flag is already in place when the tooltip is built.
		this.IsInPhase2 = IsInPhase2;
		this.Ereignis = Ereignis;
		this.PreviousProcessItem = PreviousProcessItem;
		ApplyLinkProperties(IsLastItem);
		ApplyToolTip();
	}

	internal override void ApplyToolTip()
	{
		if (IsCancel)
		{
			if (IsInPhase2)
				ToolTip = "Eine Meldung für das Ende der Phase I ist nicht erforderlich, da der Tn direkt in Phase II eingestiegen ist.";
			else
				ToolTip = "Eine Meldung für das Ende der Phase I ist nicht erforderlich, da der Tn nicht angetreten ist.";

			return;
		}

		switch (Status)
		{
			case MeldungStatus.None:
				// As in the other chained steps, the previous item must be set, and the report
				// cannot be created until its event has an ID.
				if (!PreviousProcessItem.Ereignis.ID.HasValue)
					ToolTip = "Das Ende der Phase I kann noch nicht erstellt werden. Es wurde noch keine Eintrittsmeldung geschickt.";
				else
					ToolTip = "Das Ende der Phase I wurde noch nicht an die BA übertragen. Laut dem Prozessablauf müssen Sie zum Ende der Phase I, die Austrittsmeldung übertragen. Klicken Sie auf die Schaltfläche um den entsprechenden Assistenten zu starten.";
				break;
			case MeldungStatus.Gesendet:
				ToolTip = "Es wurde das Ende der Phase I übertragen, allerdings wurde die Übertragung noch nicht von der BA bestätigt.";
				break;
			case MeldungStatus.Erhalten:
				ToolTip = $"Es wurde ein Ende der Phase I am {EventDate:d} um {EventDate:t} Uhr übertragen und bestätigt.";
				break;
		}
	}
}
