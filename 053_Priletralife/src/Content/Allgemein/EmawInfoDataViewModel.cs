/*
 * Builds the view model for one participant's EMAW message record. ReadValues copies contact,
 * customer, order and provider details into bindable properties. InitializeProcessItems, run from
 * the constructor, builds an ordered chain of process steps whose layout depends on the procedure
 * branch number, with most steps receiving the step before them. ComputeProcessItemsStates marks
 * steps cancelled after a decline, or when a later step already has a status, and this decides
 * which step is current. StartWizardCommand accepts only that current step or the last sent or
 * received one, and either opens the registration wizard on the dispatcher or sends a message
 * through a shared command, after an optional correction prompt.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.tnWizard;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using System.Linq.Expressions;
using System.Collections;
using System.Security;
using Raldero.Infrastructure.Extensions;
using Path = System.IO.Path;

namespace Priletra.life.Content.Allgemein;

public class EmawInfoDataViewModel : SingleDbDataItemViewModel<TeilnehmerEmawDaten>, ISupportBadge
{
    /// <summary>
    /// Supplied by the caller; the tab-level badge is only shown when this is true, so a lone
    /// record never flags its tab.
    /// </summary>
    private readonly bool HasMultipleDataItems;

	public EmawInfoDataViewModel( TeilnehmerEmawDaten OriginalItem, bool IsWaiting, bool HasMultipleDataItems) : base( OriginalItem)
	{
        // ComputeProcessItemsStates raises a property change for this command after step states
        // change.
        StartWizardCommand = new RelayCommand<EmawProcessItemBase>(StartWizardCommandExecuted, StartWizardCommandCanExecute);
        this.IsWaiting = IsWaiting;
        this.HasMultipleDataItems = HasMultipleDataItems;
        // Set before the steps are built, so BadgeContent shows "!" from the start.
        BadgeKind = BadgeKind.Warning;

        // InitializeProcessItems picks its layout from VerfahrenszweigNummer, which only
        // ReadValues assigns in this class; if it is still null here, the default common layout is
        // built.
        InitializeProcessItems(OriginalItem);
    }

    public string TabHeaderDisplayName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public List<EmawProcessItemBase> ProcessItems
    {
        get => GetValue<List<EmawProcessItemBase>>();
        set => SetValue(value);
    }

    public List<EmawProcessItemBase> FooterItems
    {
        get => GetValue<List<EmawProcessItemBase>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Concatenated on every access, so footer steps always follow the main chain, and
    /// order-dependent passes see the main steps first.
    /// </summary>
    public IEnumerable<EmawProcessItemBase> AllProcessItems => ProcessItems.Concat(FooterItems);

    /// <summary>
    /// The step awaiting action: the first step, main chain before footer, that is not cancelled
    /// and has no message status yet. It is null when every step is cancelled or already has a
    /// status.
    /// </summary>
    public EmawProcessItemBase CurrentItem => AllProcessItems.FirstOrDefault(x => !x.IsCancel && x.Status == MeldungStatus.None);

    /// <summary>
    /// Takes the last sent or received step even if it is marked cancelled; with statuses
    /// [Gesendet, Erhalten, None] it returns the second step.
    /// </summary>
    public EmawProcessItemBase CurrentCompletedItem => AllProcessItems.LastOrDefault(x => x.Status == MeldungStatus.Gesendet || x.Status == MeldungStatus.Erhalten);

    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public int TeilnehmerverlaufID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public bool IsWaiting
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public string ContactPersonName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string ContactPersonPhone
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string ContactPersonMail
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string BaCustomerNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string OrderVergabeNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string OrderLosNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string OrderMrfNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public IEnumerable<EreignisBemerkung> Comments
    {
        get => GetValue<IEnumerable<EreignisBemerkung>>();
        set => SetValue(value);
    }

    public string ArbeitsamtNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string OrderName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string CompanyName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string TrfNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public Guid? OrderCosachID
    {
        get => GetValue<Guid?>();
        set => SetValue(value);
    }

    public Guid? CompanyCosachID
    {
        get => GetValue<Guid?>();
        set => SetValue(value);
    }

    public Guid? TnCosachID
    {
        get => GetValue<Guid?>();
        set => SetValue(value);
    }

    public string CommentCoSach
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string VerfahrenszweigNummer
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    #region Commands

    public RelayCommand<EmawProcessItemBase> StartWizardCommand { get; private set; }

    private bool StartWizardCommandCanExecute(EmawProcessItemBase ProcessItem)
    {
            // Only the current step or the most recently completed one can be launched, and only
            // while a participant is active; incoming messages are never started from here.
            return ProcessItem != null && MainModule.TeilnehmerOperations.HasActive && !ProcessItem.IsIncomingMessage && ProcessItem.CanExecuteCommand && ( ProcessItem == CurrentItem || ProcessItem == CurrentCompletedItem );
    }

    private void StartWizardCommandExecuted( EmawProcessItemBase ProcessItem)
    {
            TnOrderWizardStartModes? StartMode = null;
            object SendType = null;
            bool SendCorrection = false;

            // The first matching type check wins, so branch order matters if one step type derives
            // from another. A step matching no branch leaves both StartMode and SendType null and
            // opens the wizard without a start mode.
            if ( ProcessItem is ContactFeedbackProcessItem || ProcessItem is AghContactFeedbackProcessItem)
                StartMode = TnOrderWizardStartModes.ContactFeedback;
            else if ( ProcessItem is EntryProcessItem)
            {
                // An inactive registration leaves SendType null, so the wizard opens instead of
                // the non-entry message being sent.
                if ( MainModule.TeilnehmerOperations.GetActiveRegistration().Status != (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv)
                    SendType = SpecialTyp.EintrittNichtantritt;

                // An already completed event means the new message repeats it, so it becomes a
                // correction that the user must confirm below.
                SendCorrection = ProcessItem.Ereignis.Erledigt;
            }
            else if ( ProcessItem is AghNonEntryProcessItem)
                SendType = EmawSendTypes.AGHNichtantrittVonTraeger;
            else if ( ProcessItem is ExitPhaseOneProcessItem)
            {
                    // With the registration still Aktiv the phase-one exit runs through the
                    // wizard; in any other status only the message is sent.
                    if ( MainModule.TeilnehmerOperations.GetActiveRegistration().Status != (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv)
                        SendType = EmawSendTypes.PhaseIEnde;
                    else
                        StartMode = TnOrderWizardStartModes.AsaExitPhaseOne;

                    SendCorrection = ProcessItem.Ereignis.Erledigt;
            }
            else if ( ProcessItem is ExitProcessItem)
            {
                    if ( MainModule.TeilnehmerOperations.GetActiveRegistration().Status != (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv)
                        SendType = EmawSendTypes.Austritt;
                    else
                        StartMode = TnOrderWizardStartModes.ExitOrder;

                    SendCorrection = ProcessItem.Ereignis.Erledigt;
            }
            else if ( ProcessItem is EsfProcessItem)
            {
                    // ESF extra behandeln
                    MainCommands.MassnahmeergebnisseCommand.Execute( null);
                    // Returns before the correction prompt, so the ESF step never asks for
                    // confirmation.
                    return;
            }

            if ( SendCorrection)
            {
                    // Any answer other than Yes aborts without opening the wizard or sending
                    // anything.
                    if ( Msg.Show( "EMAW-Nachricht senden", "Korrektur senden", "Das Ereignis ist bereits vorhanden, daher wird im Folgenden eine Korrektur-Nachricht erstellt.<br/><br/>Wollen Sie mit der Korrektur fortfahren?", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes)
                        return;
            }

            if ( SendType == null)
            {
                    // Deferred to Loaded priority so the wizard opens after the current dispatcher
                    // work. The active participant is read when the action runs, not when it is
                    // queued.
                    App.Dispatcher.BeginInvoke( new Action( () =>
                                                                                {
                                                                                MainWindow.Instance.StartMaßnahmeAssi( MainModule.TeilnehmerOperations.Active, StartMode, SendCorrection);
                                                                                }), DispatcherPriority.Loaded);
                    return;
            }

            // A non-null SendType always goes to the shared send command, whatever StartMode
            // holds.
            MainCommands.SendMessageCommand.Execute( SendType);
    }

    #endregion

    public override bool SupportsTechDaten => false;

    public bool ShowBadge
    {
        get => GetValue<bool>();
        // ShowBadgeVisibility derives from ShowBadge, so its change is raised here as well.
        set => SetValue( value, () => RaisePropertyChanged( nameof( ShowBadgeVisibility)));
    }

    public Visibility ShowBadgeVisibility => ShowBadge.ToVisibility();

    public string BadgeToolTip => "Es sind weitere Aktionen sind erforderlich.";

    public object BadgeContent
        {
            get
                {
                    // Warning and Error show "!", Information and Custom show "i", and any other
                    // kind shows an empty string. The setter ignores assigned values because the
                    // content always follows BadgeKind.
                    return BadgeKind switch
                    {
                        BadgeKind.Warning => "!",
                        BadgeKind.Information => "i",
                        BadgeKind.Custom => "i",
                        BadgeKind.Error => "!",
                        _ => string.Empty
                    };
                }
            set { }
        }

        public BadgeKind BadgeKind
    {
        get => GetValue<BadgeKind>();
        // Raises BadgeContent so the displayed symbol follows the kind.
        set => SetValue(value, () => RaisePropertyChanged(nameof(BadgeContent)));
    }

    public override void ReadValues(TeilnehmerEmawDaten Item)
	{
		// A null record leaves every property at its previous value.
		if (Item is null)
			return;

		ID = Item.ID;
        TeilnehmerverlaufID = Item.RegistrierungID;
        VerfahrenszweigNummer = Item.VerfahrenszweigNummer;
        // The salutation and a space are prefixed only when a salutation exists: salutation "Frau"
        // with name N gives "Frau N", and no salutation gives just N.
        ContactPersonName = (Item.ApAnrede != null ? Item.ApAnrede + " " : string.Empty) + Item.ApName;
        ContactPersonPhone = Item.ApTelefon;
        ContactPersonMail = Item.ApEMail;
        BaCustomerNumber = Item.Kundendaten.Kundennummer;
        OrderVergabeNumber = Item.Massnahme.VergabeNr;
        // A missing lot number stays null rather than becoming an empty string.
        OrderLosNumber = Item.Massnahme.LosNr.HasValue ? Item.Massnahme.LosNr.Value.ToString() : null;
        OrderMrfNumber = Item.Massnahme.Massnahmenummer.ToString();
        // Blank remarks give null rather than an empty sequence. Otherwise only non-blank remarks
        // not marked as sent are kept, and because Where is lazy the filter runs again on each
        // enumeration.
        Comments = string.IsNullOrWhiteSpace( Item.Bemerkungen) ? null : EreignisBemerkung.Parse( Item.Bemerkungen).Where( x => !string.IsNullOrWhiteSpace( x.Bemerkungen) && x.Direction != emawUi.EmawMessageDirection.Sended);
        ArbeitsamtNumber = Item.Kundendaten.Arbeitsamtsnummer;
        OrderName = Item.Massnahme.Bezeichnung;
        // A provider name with an addition is shown on two lines, name first.
        if ( !string.IsNullOrEmpty( Item.Traeger.Bezeichnung.Zusatz))
            CompanyName = Item.Traeger.Bezeichnung.Name + Environment.NewLine + Item.Traeger.Bezeichnung.Zusatz;
        else
            CompanyName = Item.Traeger.Bezeichnung.Name;

        TrfNumber = Item.Traeger.Traegernummer.ToString();
        OrderCosachID = Item.Massnahme.CoSachID;
        CompanyCosachID = Item.Traeger.CoSachID;
        TnCosachID = Item.Kundendaten.CoSachID;
        CommentCoSach = Item.BemerkungCoSach;
    }

    public override void WriteValues(TeilnehmerEmawDaten Item)
    {
    }

    #region Methods

    private void InitializeProcessItems( TeilnehmerEmawDaten Item)
    {
            ProcessItems = new List<EmawProcessItemBase>();
            FooterItems = new List<EmawProcessItemBase>();
            // Branch "06" gets the AGH chain, "09" the BerEb/ESF chain and "10" the AsA chain;
            // every other value, including null, gets the common chain.
            switch ( VerfahrenszweigNummer)
            {
                case "06":
                    InitializeAghProcess( Item);
                    break;

                case "09":
                    InitializeBerebEsfProcess( Item);
                    break;

                case "10":
                    InitializeAsaProcess( Item);
                    break;

                default:
                    InitializeCommonProcess( Item);
                    break;
            }

            // States are computed first because the badge evaluation reads the ShowBadge flags set
            // there, and the header reads the built steps.
            ComputeProcessItemsStates();
            EvaluateBadgeState();
            EvaluateTabHeaderDisplayName();
    }

    /// <summary>
    /// Each ProcessItems.Last() call runs before its Add, so it passes the preceding step. The
    /// feedback step gets the provider's rejection record when that has an ID, otherwise the
    /// acceptance record, plus whether an acceptance exists. The entry step does the same with the
    /// employment agency's records. The footer shows the premature exit when that record exists,
    /// otherwise the deletion from EMAW.
    /// </summary>
    private void InitializeAghProcess( TeilnehmerEmawDaten Item)
    {
            // 1) Anmeldung AA
            ProcessItems.Add( new OrderRegistrationProcessItem( Item.Anmeldung, null));
            /*
             * 2) Rückmeldung AA
             * Absage => AbsageTräger
             * Zusage => ZusageTräger
             */
            ProcessItems.Add( new AghContactFeedbackProcessItem( Item.AbsageTräger.ID.HasValue ? Item.AbsageTräger : Item.ZusageTräger, Item.ZusageTräger.ID.HasValue));
            /*
             * 3) Rückmeldung Eintritt
             * Absage => AbsageAA
             * Zusage => ZusageAA
             */
            ProcessItems.Add( new AghEntryProcessItem( Item.AbsageAA.ID.HasValue ? Item.AbsageAA : Item.ZusageAA, Item.ZusageAA.ID.HasValue, ProcessItems.Last()));
            // 4) Nichtantritt AGH
            ProcessItems.Add( new AghNonEntryProcessItem( Item.NichtantrittTräger, ProcessItems.Last(), true));
            /*
             * 5) Austritt vorzeitig / Löschung aus EMAW
             */
            if ( Item.AustrittVorzeitigTräger is not null)
                FooterItems.Add( new PrematureExitProcessItem( Item.AustrittVorzeitigTräger, ProcessItems.Last(), true));
            else
                FooterItems.Add( new DeletionProcessItem( Item.LöschungAusEmaw, true));
    }

    /// <summary>
    /// The footer exit and ESF steps both take the entry step as predecessor, because adding to
    /// FooterItems does not change ProcessItems.Last(). The contact feedback and entry steps get
    /// this view model through EmawInfoData.
    /// </summary>
    private void InitializeBerebEsfProcess( TeilnehmerEmawDaten Item)
    {
            // 1) Anmeldung Kontakt
            ProcessItems.Add( new ContactRegistrationProcessItem( Item.AnmeldungKontakt));
            // 2) Rückmeldung Kontakt
            ProcessItems.Add( new ContactFeedbackProcessItem( Item.RueckmeldungKontakt) { EmawInfoData = this});
            // 3) Anmeldung AA
            ProcessItems.Add( new OrderRegistrationProcessItem( Item.Anmeldung, ProcessItems.Last()));
            // 4) Eintrittsnachricht
            ProcessItems.Add( new EntryProcessItem( Item.Eintritt, ProcessItems.Last()) { EmawInfoData = this});
            // 5) Austritt
            FooterItems.Add( new ExitProcessItem( Item.Austritt, ProcessItems.Last()));
            // 6) ESF
            FooterItems.Add( new EsfProcessItem( Item.FragebogenEsf, ProcessItems.Last(), true));
    }

    /// <summary>
    /// The phase-one exit step is added only for an active registration whose order type is "AsA".
    /// The footer exit then links to that step, and otherwise to the entry step.
    /// </summary>
    private void InitializeAsaProcess( TeilnehmerEmawDaten Item)
    {
            // 1) Anmeldung Kontakt
            ProcessItems.Add( new ContactRegistrationProcessItem( Item.AnmeldungKontakt));
            // 2) Rückmeldung Kontakt
            ProcessItems.Add( new ContactFeedbackProcessItem( Item.RueckmeldungKontakt) { EmawInfoData = this});
            // 3) Anmeldung AA
            ProcessItems.Add( new OrderRegistrationProcessItem( Item.Anmeldung, ProcessItems.Last()));
            // 4) Eintritt
            ProcessItems.Add( new EntryProcessItem( Item.Eintritt, ProcessItems.Last()) { EmawInfoData = this});

            // May be null; the null-conditional chain below then skips the phase-one step.
            var ActiveReg = MainModule.TeilnehmerOperations.GetActiveRegistration();

            if ( ActiveReg?.Auftrag?.Typ is not null && ActiveReg.Auftrag.Typ.Kuerzel == "AsA")
            {
                    var AuftraegeStufen = default( TeilnahmeverlaufsStufen[]);

                    // Reads the non-deleted stages of the active registration, with their order
                    // stage loaded for the Kuerzel check. Results are read without tracking and
                    // materialised before the context is disposed.
                    using ( var Db = ConnectionManager.NewDataContext())
                            AuftraegeStufen = Db.TeilnahmeverlaufsStufen
                                    .Include( x => x.Auftragsstufe)
                                    .Where( x => x.TeilnahmeverlaufID == ActiveReg.ID && !x.TechDaten.Geloescht)
                                    .AsNoTracking()
                                    .ToArray();

                    // Captured once so every comparison uses the same instant. The query picks the
                    // stage running now: among stages already begun, open-ended or not yet ended
                    // ones first, then the latest real start. Only if none has begun is the stage
                    // with the earliest real start used. Example: stage A ran days 1–10 and stage
                    // B from day 11 with no end; on day 15 B is chosen, so HasPhase1Exit is true
                    // only if B's order stage is "AP".
                    var Time = DateTime.Now;

                    // Create ExitPhaseOneProcessItem nach 'AP'
                    var HasPhase1Exit = AuftraegeStufen
                            .Where( x => x.RealerZeitraum.Von is null || x.RealerZeitraum.Von.Value <= Time) // beginnen vor heute
                            .OrderByDescending( x => x.RealerZeitraum.Bis is null || x.RealerZeitraum.Bis.Value >= Time) // enden heute oder danach zuerst
                            .ThenByDescending( x => x.RealerZeitraum.Von) // bei mehreren Stufen innerhalb des gleichen Zeitraums den letzten Datensatz nehmen
                            .ThenBy( x => x.RealerZeitraum.Bis)
                            .ThenByDescending( x => x.GeplanterZeitraum.Von) // bei mehreren Stufen innerhalb des gleichen Zeitraums den letzten Datensatz nehmen
                            .ThenBy( x => x.GeplanterZeitraum.Bis)
                            .Take( 1)
                            // wenn keine vorhanden ist, dann die früheste Stufe nehmen
                            .Concat( AuftraegeStufen.OrderBy( x => x.RealerZeitraum.Von).Take( 1))
                            .Take( 1)
                            .Any( x => x.AuftraegeStufenID.HasValue && x.Auftragsstufe.Kuerzel == "AP");
                    
                    // Shows the connector from the entry step to the phase-one exit step added
                    // next.
                    ProcessItems.Last().LinkArrowVisibility = Visibility.Visible;
                    ProcessItems.Add( new ExitPhaseOneProcessItem( Item.AsaPhase1Ende, ProcessItems.Last(), HasPhase1Exit, true) { EmawInfoData = this});
            }
            // 5) Austritt
            FooterItems.Add( new ExitProcessItem( Item.Austritt, ProcessItems.Last(), true));
    }

    /// <summary>
    /// Common chain: four main steps, with the exit as the only footer step, linked to the entry
    /// step.
    /// </summary>
    private void InitializeCommonProcess( TeilnehmerEmawDaten Item)
    {
            // 1) Anmeldung Kontakt
            ProcessItems.Add( new ContactRegistrationProcessItem( Item.AnmeldungKontakt));
            // 2) Rückmeldung Kontakt
            ProcessItems.Add( new ContactFeedbackProcessItem( Item.RueckmeldungKontakt) { EmawInfoData = this});
            // 3) Anmeldung AA
            ProcessItems.Add( new OrderRegistrationProcessItem( Item.Anmeldung, ProcessItems.Last()));
            // 4) Eintritt
            ProcessItems.Add( new EntryProcessItem( Item.Eintritt, ProcessItems.Last()) { EmawInfoData = this});
            // 5) Austritt
            FooterItems.Add( new ExitProcessItem( Item.Austritt, ProcessItems.Last(), true));
    }

    /// <summary>
    /// Can be rerun when statuses change, because the first pass resets IsCancel on most steps. An
    /// unsent phase-one exit step whose IsInPhase2 is set is itself cancelled there.
    /// </summary>
    public void ComputeProcessItemsStates()
    {
            var FoundCompletedItem = false;
            var IsAbsageReceived = false;

            foreach ( var Item in AllProcessItems)
            {
                    var SupportsEmawAcceptDecline = Item as ISupportEmawAcceptDecline;

                    // After a decline, every later step in the main chain and footer is cancelled,
                    // except a deletion step, which stays visible as the end of the chain.
                    if ( IsAbsageReceived && !( Item is DeletionProcessItem)) // Vorgänger hatte Absage und man befindet sich nicht am Ende, der Item wird also als 'nicht existent' markiert
                            Item.IsCancel = true;
                    else
                    {
                            // A step supporting accept/decline that has a status but no true
                            // result counts as a decline; a null result counts as well. The
                            // declining step skips the reset below and keeps its previous
                            // IsCancel.
                            if ( SupportsEmawAcceptDecline is not null && Item.Status != MeldungStatus.None && !SupportsEmawAcceptDecline.Result.GetValueOrDefault())
                            {
                                    IsAbsageReceived = true;
                                    continue;
                            }

                            // Phase1-Ende vorhanden aber Austritt noch nicht gesendet, alle folgenden Elemente ausblenden
                            if ( Item.Status == MeldungStatus.None && Item is ExitPhaseOneProcessItem PhaseEnd && PhaseEnd.IsInPhase2)
                                    Item.IsCancel = true;
                            else
                                    Item.IsCancel = false;
                    }
            }

            // Scanning from the end, once a step with any status is found, every earlier step
            // still without status is cancelled. Example: statuses [Gesendet, None, Erhalten,
            // None] cancel only the second step, and the last stays open and becomes CurrentItem.
            foreach ( var Item in AllProcessItems.Reverse())
            {
                    if ( !FoundCompletedItem && Item.Status != MeldungStatus.None)
                            FoundCompletedItem = true;

                    if ( FoundCompletedItem && Item.Status == MeldungStatus.None)
                            Item.IsCancel = true;
            }

            EvaluateCurrenItemBadgeState();
            // Notifies bindings that CurrentItem and the command may have changed after the
            // IsCancel updates.
            RaisePropertiesChanged( nameof( CurrentItem), nameof( StartWizardCommand));
    }

    private void EvaluateCurrenItemBadgeState()
    {
            // The current step gets a badge unless it is an incoming message or an AGH non-entry
            // step; the flags of other steps are not touched here.
            if ( CurrentItem != null && !CurrentItem.IsCancel && !CurrentItem.IsIncomingMessage)
            {
                    if ( CurrentItem is AghNonEntryProcessItem)
                    {
                            CurrentItem.ShowBadge = false;
                    }
                    else
                    {
                            CurrentItem.ShowBadge = true;
                    }
            }
    }

    private void EvaluateBadgeState()
    {
            // Evaluated once during initialisation, after the step states have set the step
            // badges.
            ShowBadge = HasMultipleDataItems && AllProcessItems.Any( x => x.ShowBadge);
    }

    private void EvaluateTabHeaderDisplayName()
    {
            // SingleOrDefault throws if a chain holds two steps of the same type; each builder
            // adds at most one of each.
            var ContactRegistrationItem = ProcessItems.SingleOrDefault( x => x is ContactRegistrationProcessItem);
            var OrderRegistrationItem = ProcessItems.SingleOrDefault( x => x is OrderRegistrationProcessItem);

            if ( ContactRegistrationItem is not null || OrderRegistrationItem is not null)
            {
                    // The AA registration date takes precedence, and the contact registration date
                    // is used only when that step is missing or has no date. It is formatted with
                    // the current culture's short date pattern after "Anmeldung vom".
                    var Time = OrderRegistrationItem?.EventDate ?? ContactRegistrationItem?.EventDate;
                    TabHeaderDisplayName = $"Anmeldung vom {Time:d}";
            }
            else
                    TabHeaderDisplayName = "Weitere Anmeldung";
    }

    #endregion
}
