/*
 * Builds and wires up the eMAW wizard window, checks AGH message data before the wizard finishes,
 * and handles the wizard's two commands. Every public constructor chains down to the private one.
 * That one creates the EmawTyp message and the Ereignisse database row, loads the XAML and hooks
 * the wizard events; the outer constructors then store the order, send type, reference id and any
 * type-specific parameters. The ValidateAndFinish overloads take a page-change event and set its
 * Cancel flag when the model data is incomplete or inconsistent. The SetTyp command maps the
 * chosen send type to a variant and advances the wizard, and the Do command opens the document
 * that goes with the current send type.
 */
#pragma warning disable CS0114 // Member hides inherited member; missing override keyword
#nullable disable

using System;
using EreignisStatus = Raldero.Types.Enums.EreignisStatus;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Utils;
using Raldero.Components.Wizard;
using Raldero.Utils;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Messaging;
using Priletra.life.nTsmMas.TsmMasHelpers;
using Priletra.life.Shared;
using Priletra.life.Utils;
using Priletra.life.Utils.FormTools;


namespace Priletra.life.emawUi
{
    using Formulare = Priletra.life.data.EntityClasses.Formulare;
    /// <summary>
    /// EmawWizardWindow.xaml ist eine dynamische Bildschirmdarstellung für das neue eMAW-Meldewesen.
    /// Es gibt verschiedene Schalter für interaktives und/oder automatisches Ausfüllen.
    /// </summary>
    /// <remarks>Umstieg auf eMaw 2018/2019</remarks>
    public partial class EmawWizardWindow
    {
        #region Dependency Properties

        /// <summary>
        /// Gets or sets the value that indicates whether the comit button should be visible.
        /// <para />
        /// true, if one of the on-Propertys is true; otherwise false
        /// </summary>
        public Visibility CommitVisibility
        {
            // Wraps CommitVisibilityProperty, so bindings and styles see the same value as code
            // that reads or sets this property.
            get => (Visibility) GetValue(CommitVisibilityProperty);
            set => SetValue(CommitVisibilityProperty, value);
        }

        #endregion

        /// <summary>
        /// Checks every participant of a monthly AGH billing. The entry-date check does not end the
        /// loop, but the first participant missing monthly hours or travel costs shows one message
        /// and returns, so later participants are not checked in that pass.
        /// </summary>
        private void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AGHMonatsabrechnungTyp M)
        {
            foreach (TnAbrechnungTyp tn in M.teilnehmer)
            {
                // e.Cancel is a property and can't be passed by ref, so it is copied into a local.
                // DatumCheck gets the current value, and whatever DatumCheck leaves in the local
                // is written back.
                bool cancel = e.Cancel;
                DatumCheck(tn.eintritt, "Eintrittsdatum von " + tn.name, ref cancel);
                e.Cancel = cancel;
                // A missing monthly hour count is a hard stop: cancel the page change and leave.
                if (tn.tnstundenmonatlich == null)
                {
                    Msg.Show("Fehlende Daten", "Stunden im Monat fehlen", "Beim Teilnehmer " + tn.name + " fehlt die monatliche Stundenanzahl.");
                    e.Cancel = true;
                    return;
                }
                if (tn.fahrkostenmonatlich == null)
                {
                    Msg.Show("Fehlende Daten", "Fahrkosten fehlen", "Beim Teilnehmer " + tn.name + " fehlt die monatlichen Fahrkosten.");
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Cancellation of funding: both funding-period dates go through DatumCheck and must be in
        /// order. An equal start and end is allowed; for example, von 01.03. and bis 28.02. of the
        /// same year is rejected.
        /// </summary>
        private void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AGHAbsageTraegerTyp M)
        {
            bool cancelVon = e.Cancel;
            DatumCheck(M.foerderdauer.von, "Förderdauer von Datum", ref cancelVon);
            e.Cancel = cancelVon;
            bool cancelBis = e.Cancel;
            DatumCheck(M.foerderdauer.bis, "Förderdauer bis Datum", ref cancelBis);
            e.Cancel = cancelBis;
            // The order check runs only when neither date was flagged by DatumCheck, so ToDate is
            // only called on dates that passed their own check.
            if (!e.Cancel && M.foerderdauer.bis.ToDate() < M.foerderdauer.von.ToDate())
            {
                Msg.Show("Förderdauer fehlerhaft", "Das Ende der Förderdauer liegt vor dem Anfang", "Bitte tragen sie eine gültige Förderdauer ein.");
                e.Cancel = true;
            }
            // The binding is refreshed even when the page change was cancelled, so the screen
            // shows the current model state.
            UpdateEmawBinding();
        }

        /// <summary>
        /// Funding approval: checks the dates and the working days like the cancellation overload.
        /// After that it clears each "neu" field that equals its original value, so only real
        /// changes are kept in the model.
        /// </summary>
        private void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AGHZusageTraegerTyp M)
        {
            bool cancelVon = e.Cancel;
            DatumCheck(M.foerderdauer.von, "Förderdauer von Datum", ref cancelVon);
            e.Cancel = cancelVon;
            bool cancelBis = e.Cancel;
            DatumCheck(M.foerderdauer.bis, "Förderdauer bis Datum", ref cancelBis);
            e.Cancel = cancelBis;
            if (!e.Cancel && M.foerderdauer.bis.ToDate() < M.foerderdauer.von.ToDate())
            {
                Msg.Show("Förderdauer fehlerhaft", "Das Ende der Förderdauer liegt vor dem Anfang", "Bitte tragen sie eine gültige Förderdauer ein.");
                e.Cancel = true;
            }
            // An empty list of new working days is rejected. At least one weekday must remain
            // selected.
            if (!e.Cancel && M.regelmaessigearbeitstageneu.Length == 0)
            {
                Msg.Show("Arbeitstage fehlerhaft", "Kein Arbeitstag ausgewählt", "Bitte wählen Sie mindestens einen Arbeitstag für den Tn aus.");
                e.Cancel = true;
            }
            // The normalising steps run only when all checks passed, so a rejected page keeps the
            // user's input untouched.
            if (!e.Cancel)
            {
                // The old and new funding periods are compared part by part: year, month and day
                // of both start and end. Only a full match clears foerderdauerneu.
                if (M.foerderdauer.von.jahr == M.foerderdauerneu.von.jahr && M.foerderdauer.von.monat == M.foerderdauerneu.von.monat && M.foerderdauer.von.tag == M.foerderdauerneu.von.tag && M.foerderdauer.bis.jahr == M.foerderdauerneu.bis.jahr && M.foerderdauer.bis.monat == M.foerderdauerneu.bis.monat && M.foerderdauer.bis.tag == M.foerderdauerneu.bis.tag)
                {
                    M.foerderdauerneu = null;
                }
                // Weekly hours are held as separate integer and fractional parts, and both must
                // match before the new value is dropped.
                if (M.individuellewochenstunden.vorkomma == M.individuellewochenstundenneu.vorkomma && M.individuellewochenstunden.nachkomma == M.individuellewochenstundenneu.nachkomma)
                {
                    M.individuellewochenstundenneu = null;
                }
                // For these value fields, "unchanged" means the value is reset to 0 and its
                // Specified flag is cleared, instead of being set to null.
                if (M.zeitverteilungneu == M.zeitverteilung)
                {
                    M.zeitverteilungneu = 0;
                    M.zeitverteilungneuSpecified = false;
                }
                if (M.arbeitszeitformneu == M.arbeitszeitform)
                {
                    M.arbeitszeitformneu = 0;
                    M.arbeitszeitformneuSpecified = false;
                }
                // The regular working time counts as unchanged only if the start and end hour and
                // minute all match.
                if (M.regelmaessigearbeitszeit.zeitvon.stunde == M.regelmaessigearbeitszeitneu.zeitvon.stunde && M.regelmaessigearbeitszeit.zeitvon.minute == M.regelmaessigearbeitszeitneu.zeitvon.minute && M.regelmaessigearbeitszeit.zeitbis.stunde == M.regelmaessigearbeitszeitneu.zeitbis.stunde && M.regelmaessigearbeitszeit.zeitbis.minute == M.regelmaessigearbeitszeitneu.zeitbis.minute)
                {
                    M.regelmaessigearbeitszeitneu = null;
                }
                // The weekdays are compared as sets, checked in both directions. For example, {Mo,
                // Di} and {Di, Mo} are equal, so the new array is cleared. {Mo, Mo} and {Mo, Di}
                // pass the first direction but fail the second on Di. Arrays of the same length
                // that differ only in how often a day repeats still count as equal.
                if (M.regelmaessigearbeitstage.Length == M.regelmaessigearbeitstageneu.Length)
                {
                    bool gleich = true;
                    foreach (WochentagTyp tag in M.regelmaessigearbeitstage)
                    {
                        if (!M.regelmaessigearbeitstageneu.Contains(tag))
                        {
                            gleich = false;
                            break;
                        }
                    }
                    if (gleich)
                    {
                        foreach (WochentagTyp tag in M.regelmaessigearbeitstageneu)
                        {
                            if (!M.regelmaessigearbeitstage.Contains(tag))
                            {
                                gleich = false;
                                break;
                            }
                        }
                        if (gleich)
                        {
                            M.regelmaessigearbeitstageneu = null;
                        }
                    }
                }
                // In this overload the binding is refreshed only after a successful check, once
                // the cleared fields are final.
                UpdateEmawBinding();
            }
        }

        public int AHelperCount = 1;
        public string Err = "";
        /// <summary>
        /// Defaults to true. The constructors overwrite it from Params[0] for RueckmeldungKontakt;
        /// being readonly, it can only change there.
        /// </summary>
        private readonly bool RückmeldungZusage = true;

        /// <summary>
        /// Liste von EreignisArtTyp-Namen
        /// </summary>
        private readonly string[] AghBestätigungsBezugArten = {
            EreignisArtTyp.AGHDeckungsbeitragsbestaetigung.ToString()
            ,EreignisArtTyp.AGHFoerderzusage.ToString()
        };

        /// <summary>
        /// Base setup for every public constructor. It creates a new message with the current eMAW
        /// version, and an event row with a fresh Guid, the status Bearbeitung and the current
        /// client id. The row gets its enhanced properties before any outer constructor adds the
        /// order, participant or reference data.
        /// </summary>
        private EmawWizardWindow()
        {
            EmawTyp = new EmawTyp
            {
                version = Info.EmawVersion.ToString()
            };
            EreignisDbEntity = new Ereignisse
            {
                EmawVersion = Info.EmawVersion.ToString(),
                EreignisID = Guid.NewGuid(),
                Status = (int) EreignisStatus.Bearbeitung,
                MandantID = IdentityManager.ClientId
            };
            EmawManager.SetEnhancedProperties(EreignisDbEntity, new EreignisseEnhancedProperties("Priletra.life", App.Info.Version));
            // Must run before the event hookups below, because wizard, FillDaten, FillEreignis and
            // BezugEreignis are elements created from the XAML here.
            InitializeComponent();
            Owner = MainModule.GetMainWindow();
            wizard.Loaded += WizardWindow_Loaded;
            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;
            FillDaten.Selecting += FillDaten_Selecting;
            FillDaten.Unselecting += FillDaten_UnSelecting;
            FillEreignis.Selecting += FillEreignis_Selecting;
            FillEreignis.Unselecting += FillEreignis_UnSelecting;
            BezugEreignis.Unselected += BezugEreignis_UnSelected;
            wizard.Finish += wizard_Finish;
            wizard.SelectedPageChanged += wizard_SelectedPageChanged;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            Log.Info("EMAW-Assistent wird aufgerufen");
            // The resource can only be found after InitializeComponent. Outer constructors that
            // call KoopBetrieb.SetBetriebe depend on this line having run through the constructor
            // chain.
            KoopBetrieb = (KoopBetriebDaten) FindResource("KoopBetrieb");
        }

        /// <summary>
        /// Core public constructor. NoTypeSet and NoBezugId record whether the caller left the send
        /// type or the reference id open.
        /// </summary>
        public EmawWizardWindow(int AuftragID, EmawSendTypes? SendType = null, Guid? BezugsId = null) : this()
        {
            AuftragId = AuftragID;
            this.SendType = SendType;
            NoTypeSet = !SendType.HasValue;
            EreignisDbEntity.BezugID = BezugsId;
            NoBezugId = !BezugsId.HasValue;
        }

        /// <summary>
        /// Same as the core constructor, plus proposal items from the quota editor for a rejection
        /// with a counter-proposal.
        /// </summary>
        public EmawWizardWindow(int AuftragID, EmawSendTypes? SendType, Guid? BezugsId, KontingentEditViewModel[] ProposalItems = null) : this(AuftragID, SendType, BezugsId)
        {
            AblehnungGegenvorschlagItems = ProposalItems;
        }

        /// <summary>
        /// Participant variant with a single flex quota proposal. It chains through the
        /// Teilnahmeverlauf constructor below, so TnvId is set as well.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, EmawSendTypes? SendType, Guid? BezugsId, AsaFlexTnKontingentViewModel ProposalItem = null) : this(Tv, SendType, BezugsId)
        {
            AsaAblehnungGegenvorschlagItem = ProposalItem;
        }

        /// <summary>
        /// A participant history without an order id passes 0 as AuftragId through
        /// GetValueOrDefault.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, EmawSendTypes? SendType = null, Guid? BezugsId = null) : this(Tv.AuftragID.GetValueOrDefault(), SendType, BezugsId)
        {
            TnvId = Tv.ID;
        }

        /// <summary>
        /// Participant given by id only; as above, a missing order id becomes 0.
        /// </summary>
        public EmawWizardWindow(int TnvId, int? AuftragID, EmawSendTypes? typ = null, Guid? BezugsId = null) : this(AuftragID.GetValueOrDefault(), typ, BezugsId)
        {
            this.TnvId = TnvId;
        }

        /// <summary>
        /// Reads Params by send type after the base state exists; types not listed ignore Params.
        /// FragebogenESF requires Params and throws without it, but only takes Params[0] if it is a
        /// Massnahmeergebnisse. The cooperation and training-form types take Params[0] only if it
        /// is an IEnumerable&lt;KoopBetriebData&gt;.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, EmawSendTypes typ, object[] Params=null, Guid? BezugsId = null) : this(Tv.AuftragID.GetValueOrDefault(), typ, BezugsId)
        {
            switch (typ)
            {
                case EmawSendTypes.MitteilungPraktikumsverguetung:
                    if (Params != null)
                    {
                        PraktikumVerguetungData = Params;
                    }
                    break;
                case EmawSendTypes.Mitteilung:
                    if (Params != null)
                    {
                        // The cast works only if Params is really a string array; a plain object
                        // array holding strings throws InvalidCastException.
                        MitteilungAnlassBemerkung = (string[]) Params;
                    }
                    break;
                case EmawSendTypes.Austritt:
                case EmawSendTypes.AustrittBNF:
                case EmawSendTypes.AustrittBVB:
                    if (Params != null)
                    {
                        AustrittData = Params;
                    }
                    break;
                case EmawSendTypes.RueckmeldungKontakt:
                    if (Params != null)
                    {
                        // Params[0] must be a boxed bool. An empty array or another type throws.
                        // In this constructor the flag for calls from the measure assistant is
                        // also set.
                        RückmeldungZusage = (bool) Params[0];
                        RückmeldungVonMassnahmeassistent = true;
                    }
                    break;
                case EmawSendTypes.FragebogenESF:
                    if (Params == null)
                    {
                        throw new ArgumentNullException("FragebogenESF", "Der Fragebogen ESF benötigt die Maßnahmeergebnisse zum Ausfüllen der Nachricht und Speichern der Änderungen.");
                    }
                    if (Params!=null && Params.Length > 0)
                    {
                        if (Params[0] is Massnahmeergebnisse mnErg)
                            Massnahmeergebnis = mnErg;
                    }
                    break;
                case EmawSendTypes.KooperationBetrieb:
                    if (Params != null && Params.Length > 0)
                    {
                        if (Params[0] is IEnumerable<KoopBetriebData> ecount)
                             KoopBetrieb.SetBetriebe(ecount, EreignisType.Kooperationsbetrieb);
                    }
                    break;
                case EmawSendTypes.KooperationBetriebV2:
                    if (Params != null && Params.Length > 0)
                    {
                        if (Params[0] is IEnumerable<KoopBetriebData> ecount)
                            KoopBetrieb.SetBetriebe(ecount, EreignisType.Kooperationsbetrieb);
                    }
                    break;
                case EmawSendTypes.WechselAusbildungsform:
                    if (Params != null && Params.Length > 0)
                    {
                        if (Params[0] is IEnumerable<KoopBetriebData> ecount)
                             KoopBetrieb.SetBetriebe(ecount, EreignisType.WechselAusbildunbgsform);
                    }
                    break;
                case EmawSendTypes.WechselAusbildungsformV2:
                    if (Params != null && Params.Length > 0)
                    {
                        if (Params[0] is IEnumerable<KoopBetriebData> ecount)
                            KoopBetrieb.SetBetriebe(ecount, EreignisType.WechselAusbildunbgsform);
                    }
                    break;
            }
            // TnvId is set after the switch, from the participant history.
            TnvId = Tv.ID;
        }

        /// <summary>
        /// Same dispatch as the Teilnahmeverlauf version, but with direct casts. A wrong type in
        /// Params[0] throws InvalidCastException instead of being skipped. RueckmeldungKontakt here
        /// sets only RückmeldungZusage.
        /// </summary>
        public EmawWizardWindow(int TnvId, int? AuftragID, EmawSendTypes typ, object[] Params=null, Guid? BezugsID = null) : this(AuftragID.GetValueOrDefault(), typ, BezugsID)
        {
            switch (typ)
            {
                case EmawSendTypes.MitteilungPraktikumsverguetung:
                    if (Params != null)
                    {
                        PraktikumVerguetungData = Params;
                    }
                    break;
                case EmawSendTypes.Mitteilung:
                    if (Params != null)
                    {
                        MitteilungAnlassBemerkung = (string[]) Params;
                    }
                    break;
                case EmawSendTypes.Austritt:
                case EmawSendTypes.AustrittBNF:
                case EmawSendTypes.AustrittBVB:
                    if (Params != null)
                    {
                        AustrittData = Params;
                    }
                    break;
                case EmawSendTypes.RueckmeldungKontakt:
                    if (Params != null)
                    {
                        RückmeldungZusage = (bool) Params[0];
                    }
                    break;
                case EmawSendTypes.FragebogenESF:
                    if (Params == null)
                    {
                        throw new ArgumentNullException("FragebogenESF", "Der Fragebogen ESF benötigt die Maßnahmeergebnisse zum Ausfüllen der Nachricht und Speichern der Änderungen.");
                    }
                    // An empty Params array throws IndexOutOfRangeException here, since only null
                    // is checked above.
                    Massnahmeergebnis = (Massnahmeergebnisse) Params[0];
                    break;
                case EmawSendTypes.KooperationBetrieb:
                    if (Params != null)
                        KoopBetrieb.SetBetriebe((IEnumerable<KoopBetriebData>) Params[0], EreignisType.Kooperationsbetrieb);
                    break;
                case EmawSendTypes.KooperationBetriebV2:
                    if (Params != null)
                        KoopBetrieb.SetBetriebe((IEnumerable<KoopBetriebData>) Params[0], EreignisType.Kooperationsbetrieb);
                    break;
                case EmawSendTypes.WechselAusbildungsform:
                    if (Params != null)
                        KoopBetrieb.SetBetriebe((IEnumerable<KoopBetriebData>) Params[0], EreignisType.WechselAusbildunbgsform);
                    break;
                case EmawSendTypes.WechselAusbildungsformV2:
                    if (Params != null)
                        KoopBetrieb.SetBetriebe((IEnumerable<KoopBetriebData>) Params[0], EreignisType.WechselAusbildunbgsform);
                    break;
            }
            this.TnvId = TnvId;
        }

        /// <summary>
        /// Attendance message for one day; the date is kept in AHelperDate for later use by the
        /// wizard.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, DateTime Datum) : this(Tv.AuftragID.GetValueOrDefault(), EmawSendTypes.Anwesenheit)
        {
            TnvId = Tv.ID;
            AHelperDate = Datum;
        }

        public EmawWizardWindow(int TnvId, int? AuftragID, DateTime Datum) : this(AuftragID.GetValueOrDefault(), EmawSendTypes.Anwesenheit)
        {
            this.TnvId = TnvId;
            AHelperDate = Datum;
        }

        /// <summary>
        /// Because the enum argument matches exactly, this resolves to the (Teilnahmeverlauf,
        /// EmawSendTypes, object[]) constructor, with Params null. The report is kept so the Do
        /// command can open it.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, Berichte Bericht) : this(Tv, EmawSendTypes.Beurteilung, null)
        {
            this.Bericht = Bericht;
        }

        public EmawWizardWindow(Teilnahmeverlauf Tv, Berichte Bericht, EmawSendTypes SendTyp) : this(Tv, SendTyp, null)
        {
            this.Bericht = Bericht;
        }

        /// <summary>
        /// The request's id becomes the reference id. The form is stored so the Do command can open
        /// its document.
        /// </summary>
        public EmawWizardWindow(int AuftragID, AghBerichte Anforderung) : this(AuftragID, EmawSendTypes.AGHMassnahmebericht, Anforderung.Anforderung.ID)
        {
            Formular = Anforderung.Formular;
        }

        /// <summary>
        /// Chains through the Teilnahmeverlauf constructor with no send type, so NoTypeSet is true,
        /// and then records the special type.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, SpecialTyp typ) : this(Tv)
        {
            Special = typ;
        }

        /// <summary>
        /// AGH billing constructor; it chains straight to the private constructor. NoTypeSet is
        /// always false here, since the type cannot be null. Only the two "Neu" monthly billing
        /// types are accepted, and any other type throws after the fields were assigned.
        /// </summary>
        public EmawWizardWindow(AghAbrechnungen Abrechnung, EmawSendTypes Abrechnungstyp, AghAbrechnungenTn[] Tn) : this()
        {
            AuftragId = Abrechnung.AuftragID;
            SendType = Abrechnungstyp;
            NoTypeSet = !SendType.HasValue;
            EreignisDbEntity.BezugID = null;
            NoBezugId = true;
            this.Abrechnung = Abrechnung;
            AbrechnungTn = Tn;
            if (!(Abrechnungstyp == EmawSendTypes.AGHNeuMonatsabrechnung || Abrechnungstyp == EmawSendTypes.AGHNeuKorrekturMonatsabrechnung))
            {
                throw new ArgumentException("Given Abrechnungstyp is not allowed.");
            }
        }

        /// <summary>
        /// The event's art is cast to EmawSendTypes by its numeric value. Params is null, so the
        /// type switch stores nothing, and the given event then replaces the empty one in EmawTyp.
        /// </summary>
        public EmawWizardWindow(Teilnahmeverlauf Tv, EreignisTyp emaw, Guid? BezugsId = null) : this(Tv.ID, Tv.AuftragID, (EmawSendTypes)emaw.art, null, BezugsId)
        {
            EmawTyp.ereignis = emaw;
        }

        public EmawWizardWindow(int TnvId, int? AuftragID, EreignisTyp emaw, Guid? BezugsId = null) : this(TnvId, AuftragID, (EmawSendTypes)emaw.art, null, BezugsId)
        {
            EmawTyp.ereignis = emaw;
        }

        /// <summary>
        /// Static change callback for IsCommitCheckedProperty. It unboxes the old and new values
        /// and passes them to the instance method.
        /// </summary>
        private static void OnIsCommitCheckedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((EmawWizardWindow) o)?.OnIsCommitCheckedChanged((bool) e.OldValue, (bool) e.NewValue);
        }

        /// <summary>
        /// Empty hook that a derived window can override to react to changes of IsCommitChecked.
        /// </summary>
        protected virtual void OnIsCommitCheckedChanged(bool oldValue, bool newValue)
        {
        }

        #region Properties

        public bool IsCommitChecked
        {
            // Backed by IsCommitCheckedProperty; changes go through OnIsCommitCheckedChanged.
            get => (bool) GetValue(IsCommitCheckedProperty);
            set => SetValue(IsCommitCheckedProperty, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command parameter must be an EmawSendTypes. The type is then mapped to the variant
        /// for the measure type: Austritt becomes AustrittBNF for BAE or ABH, or AustrittBVB for
        /// BVB. The BVB check only runs when the first mapping did not already change it.
        /// KorrekturEreignisArt is renamed along with the type.
        /// </summary>
        private void SetTypCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SendType = (EmawSendTypes) e.Parameter;
            if ((int?) SendType == (int) EmawSendTypes.Austritt)
            {
                if (IsBAE || IsABH)
                {
                    SendType = EmawSendTypes.AustrittBNF;
                    if (KorrekturEreignisArt == "Austritt")
                        KorrekturEreignisArt = "AustrittBNF";
                }
            }
            if ((int?) SendType == (int) EmawSendTypes.Austritt && IsBVB)
            {
                SendType = EmawSendTypes.AustrittBVB;
                if (KorrekturEreignisArt == "Austritt")
                    KorrekturEreignisArt = "AustrittBVB";
            }
            // The AGH pilot is checked first and maps the "Neu" billing types back to the older
            // types. Plain AGH maps the older types to the "Neu" types.
            if (SendType != null && IsAGH_Pilot)
            {
                if ((int?) SendType == (int) EmawSendTypes.AGHNeuMonatsabrechnung)
                {
                    SendType = EmawSendTypes.AGHMonatsabrechnung;
                }
                if ((int?) SendType == (int) EmawSendTypes.AGHNeuKorrekturMonatsabrechnung)
                {
                    SendType = EmawSendTypes.AGHKorrekturMonatsabrechnung;
                }

            }
            else if (SendType != null && IsAGH)
            {
                if ((int?) SendType == (int) EmawSendTypes.AGHMonatsabrechnung)
                {
                    SendType = EmawSendTypes.AGHNeuMonatsabrechnung;
                }
                if ((int?) SendType == (int) EmawSendTypes.AGHKorrekturMonatsabrechnung)
                {
                    SendType = EmawSendTypes.AGHNeuKorrekturMonatsabrechnung;
                }
            }
            // Only a successfully created event moves the wizard on. Without a reference page it
            // goes back; otherwise it jumps to that page and removes the current one from the
            // history.
            if (CreateEreignis())
            {
                WizardPage bezug = DetectBezugAndNextPage();
                if (bezug == null)
                {
                    wizard.NavigationController.NavigateBackward();
                }
                else
                {
                    wizard.NavigationController.GoToPage(bezug, WizardPageSelectionFlags.Remove);
                }
            }
        }

        /// <summary>
        /// Opens the document for the current send type. For the report types, the report chosen in
        /// ActBericht wins, and the one given to the constructor is the fallback. Types not listed
        /// do nothing.
        /// </summary>
        private void DoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            switch (SendType)
            {
                case EmawSendTypes.AGHMassnahmebericht:
                    // An extra standalone file, when set, is opened instead of the form's
                    // document; its Item2 is the file id.
                    if (AdditionalAghBerichtFile != null)
                    {
                        OnlineDokumentenBibliothek.GetStandaloneFileByID(AdditionalAghBerichtFile.Value.Item2).Open();
                    }
                    else
                    {
                        BerichtLibrary.GetFileByID(Formular.DokumentID).Open();
                    }
                    break;
                case EmawSendTypes.Beurteilung:
                    BerichtLibrary.GetFileByID(((ActBericht.ObjectInstance as Berichte) ?? Bericht).DokumentID).Open();
                    break;
                case EmawSendTypes.KooperationBetriebV2:
                case EmawSendTypes.NachweisFörderzielbereich:
                case EmawSendTypes.AusbildungsvertragVonTraeger:
                case EmawSendTypes.AusbildungsvertragVonTraegerV2:
                        BerichtLibrary.GetFileByID(((ActBericht.ObjectInstance as Berichte) ?? Bericht).DokumentID).Open();
                        break;
                case EmawSendTypes.UebermittlungMassnahmeDokumente:
                    // Document uploads for a measure use a form, not a report, so ActBericht is
                    // read as Formulare.
                    BerichtLibrary.GetFileByID(((ActBericht.ObjectInstance as Formulare) ?? Formular).DokumentID).Open();
                    break;
                case EmawSendTypes.UebermittlungTeilnehmerDokumente:
                    BerichtLibrary.GetFileByID(((ActBericht.ObjectInstance as Berichte) ?? Bericht).DokumentID).Open();
                    break;
                case EmawSendTypes.AGHMonatsabrechnung:
                case EmawSendTypes.AGHKorrekturMonatsabrechnung:
                case EmawSendTypes.AGHNeuMonatsabrechnung:
                case EmawSendTypes.AGHNeuKorrekturMonatsabrechnung:
                    // Runs in the background because it waits for the viewer to close. The task is
                    // not awaited, so an exception rethrown below stays inside the task.
                    Task.Run(() =>
                    {
                        try
                        {
                            string ErzeugterPfad = "";
                            // GetTempFileName creates a .tmp file. Its name is turned into a .pdf
                            // name, and while that .pdf already exists, the .tmp is deleted and
                            // another name is drawn.
                            do
                            {
                                if (!string.IsNullOrEmpty(ErzeugterPfad))
                                    File.Delete(ErzeugterPfad.Replace(".pdf", ".tmp"));
                                ErzeugterPfad = Path.GetTempFileName().Replace(".tmp", ".pdf");
                            } while (File.Exists(ErzeugterPfad));
                            // The .tmp file from the last draw is no longer needed, since only the
                            // .pdf name is used.
                            File.Delete(ErzeugterPfad.Replace(".pdf", ".tmp"));
                            using (var t = File.Open(ErzeugterPfad, FileMode.Create, FileAccess.Write, FileShare.None))
                            {
                                // Rewinds the billing stream so the whole PDF is copied, even if
                                // it was read before.
                                MaStream.Seek(0, SeekOrigin.Begin);
                                MaStream.CopyTo(t);
                                t.Flush();
                            }
                            // The shell opens the file with the default PDF viewer. Process.Start
                            // may return null when no new process is started, and then the file is
                            // not deleted.
                            Process SystemProcess = Process.Start(new ProcessStartInfo(ErzeugterPfad)
                            {
                                UseShellExecute = true
                            });
                            if (SystemProcess != null && !SystemProcess.HasExited)
                            {
                                // After the viewer exits, this polls once a second until the file
                                // can be opened exclusively. That shows no other process still
                                // holds it, and only then is it deleted. The loop has no limit and
                                // keeps trying until it succeeds.
                                SystemProcess.WaitForExit();
                                while (true)
                                {
                                    try
                                    {
                                        Thread.Sleep(1000);
                                        using (var Stream = File.Open(ErzeugterPfad, FileMode.Open, FileAccess.Read, FileShare.None))
                                        {
                                            Stream.Close();
                                            break;
                                        }
                                    }
                                    catch (Exception)
                                    {}
                                }
                                try
                                {
                                    // A failed delete is ignored and the temporary PDF stays on
                                    // disk.
                                    File.Delete(ErzeugterPfad);
                                }
                                catch (Exception)
                                {}
                            }
                        }
                        catch (TaskCanceledException)
                        {}
                        catch (Exception)
                        {
                            throw;
                        }
                    });
                    break;
            }
        }

        #endregion Commands
    }
}
