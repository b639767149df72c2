/*
 * Holds the state of the EMAW message wizard window and the checks it runs before a message is
 * sent. The fields keep the database context, the participation id, the shown report, the message
 * type and the participant's EMAW data, and the check methods read them. CheckTnInProgress and
 * CheckTnLeft look up earlier acknowledged events of the participant by COSACH id through
 * TnEreignisSent. When the process order looks broken, they show a warning, and an Abort answer
 * makes them return false. CheckTnv and CheckMn validate required ids, and
 * TakeBeurteilungByBericht copies a stored assessment into the current event.
 */
using System.Net.NetworkInformation;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraRichEdit.API.Native;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.Setup.Helper;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Grids;
using Raldero.Components.Editors;
using Raldero.Components.Windows;
using System.Windows.Data;
using System.Xml.Serialization;
using DevExpress.Spreadsheet;
using seltania.controlsWPF;
using Priletra.connect.core.Odb;
using Priletra.connect.core.Odb.Models;
using Priletra.connect.core.Prom;
using Priletra.life.Content;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.OnlineDokumentenbibliothek;
using Priletra.life.Egov;
using Priletra.life.Egov.ManiTest.Interface;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Ereignislisten;
using Priletra.life.Infrastructure.Init;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure.Controls;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Infrastructure.Ui;
using Raldero.Components.ModelComponents;
using Priletra.life.Infrastructure.Services.Grids;
using Priletra.life.Content.Doku.Leistungserfassung.Controls;
using SWS = System.Windows.Shapes;
using DevExpress.Xpf.RichEdit;
using DatenaustauschTyp =Priletra.emaw.Core.emaw218.DatenaustauschTyp;

using System.Data.SqlTypes;
using System.IO;
using Raldero.Components;
using static System.Net.Mime.MediaTypeNames;
using Priletra.life.Infrastructure.Loader;
using WindowStartupLocation = System.Windows.WindowStartupLocation;
using Priletra.life.Infrastructure.Persistence;
using Priletra.life.Infrastructure.Persistence.Queries;
using Priletra.life.Infrastructure.Persistence.Intern.Queries;
using emaw218 = Priletra.emaw.Core.emaw218;
using Strings = Priletra.life.Resources.Strings;
using KundeTyp = Priletra.life.data.ValueTypeClasses.KundeTyp;

namespace Priletra.life.emawUi;

using Formulare = Priletra.life.data.EntityClasses.Formulare;
using Microsoft.EntityFrameworkCore;

public partial class EmawWizardWindow : ThemedWindow
{
    public (string Bericht, int ReportId)? AdditionalAghBerichtFile;

    private readonly bool RückmeldungVonMassnahmeassistent;
    private readonly object[] PraktikumVerguetungData;
    private readonly object[] AustrittData;
    private readonly string[] MitteilungAnlassBemerkung;
    private readonly Massnahmeergebnisse Massnahmeergebnis;

    public DateTime? AHelperDate = null;

    private SpecialTyp? Special;

    /// <summary>
    /// Metadaten eines Ereignisses sollen unverändert bleiben. Z.B. beim Massnahmeassistent.
    /// </summary>
    private readonly bool EmawEreignisFixed;

    private MemoryStream MaStream = new MemoryStream();
    /// <summary>
    /// Every query in this file reads through this context with AsNoTracking, so the checks attach
    /// no entities to its change tracker.
    /// </summary>
    internal QlDataContext db;
    /// <summary>
    /// Null when the window has no participation; CheckTnv rejects that case with a dialog, because
    /// participant messages need one.
    /// </summary>
    internal readonly int? TnvId;

    /// <summary>Angezeigtes Bezugsereignis</summary>
    internal Berichte Bericht = null;

    private readonly int AuftragId;

    /// <summary>Festlegung wird im Step-Verlauf gesetzt.</summary>
    private bool Auftragsbezogen;

    private bool NoTypeSet = true;
    private readonly bool NoBezugId;

    private ObjectDataProvider EmawProvider;
    private CollectionViewSource EmawBezugVs;
    private ObjectDataProvider ActBericht;

    internal EmawTyp EmawTyp;
    private readonly Ereignisse EreignisDbEntity;

    private Triple<TeilnehmerEmawDaten, DatenaustauschTyp, string>[] EmawNummern;

    private EmawSendTypes? SendType;
    private TeilnehmerEmawDaten TnEmawDaten;
    /// <summary>
    /// Static, so one value is shared by every instance of the window, not held per wizard.
    /// </summary>
    internal static Ereignisse LastEreignis;
    internal bool SupressSuccessMessage;
    private EmawWindowAnwesenheitsHelper AwHelper;
    private CollectionViewSource BerichteVs;
    private DateTime Today;
    private bool IsBVB = false;
    private bool IsBAE = false;
    private bool IsABH = false;
    private bool IsASAFLEX = false;
    private bool IsAGH = false;
    private bool IsAGH_Pilot = false;
    public bool IsAustrittAw = false;
    internal Formulare Formular;

    #region Abrechnung (AGH)

    private readonly AghAbrechnungen Abrechnung;
    private readonly AghAbrechnungenTn[] AbrechnungTn;

    #endregion

    #region Dokumente

    private OnlineDokumentenBibliothek _Library;
    private OnlineDokumentenBibliothek _BerichtLibrary;

    #endregion

    private bool _IsKorrektur;

    #region Koop-Betrieb (KEINE EXTERNEN)

    private readonly KoopBetriebDaten KoopBetrieb;

    #endregion

    #region AsaFlex Kontingentspositionen

    private readonly KontingentEditViewModel[] AblehnungGegenvorschlagItems;
    private readonly AsaFlexTnKontingentViewModel AsaAblehnungGegenvorschlagItem;

    #endregion

    #region Methoden Prüfung

    /// <summary>
    /// Only one warning is shown per call, because of the else-if chain. With CheckEintritt, an
    /// acknowledged Nichtantritt wins over a missing Eintritt. The Austritt check is reached only
    /// when the Eintritt checks raise nothing. For example, with both flags set and both Eintritt
    /// and Austritt already sent, only the third warning appears. Answering Ok continues and
    /// returns true.
    /// </summary>
    private bool CheckTnInProgress(Guid KundeCosachId, bool CheckEintritt, bool CheckAustritt)
    {
        // Only MsgResult.Abort stops the send; any other answer falls through to return true.
        if(CheckEintritt && TnEreignisSent(KundeCosachId, new[] {"Nichtantritt"}))
        {
            if(Msg.Show(Strings.EmawSchnittstelle,
                   "Tn nicht eingetreten",
                   "Es wurde bereits eine Nichtantrittsmeldung an die BA übermittelt, daher können nur noch Mitteilungen übermittelt werden.<br /><br />" +
                   "Das Senden dieser Nachricht verstößt ggfs. gegen den Prozessablauf, sollten Sie diese Meldung ignorieren.",
                   MsgButtons.OkAbort,
                   MsgIcons.Warning) == MsgResult.Abort)
                return false;
        }
        else if(CheckEintritt && !TnEreignisSent(KundeCosachId, new[] {"Eintritt"}))
        {
            if(Msg.Show(Strings.EmawSchnittstelle,
                   "Fehlende Eintrittsmeldung",
                   "Es wurde noch keine Eintrittsmeldung an die BA übertragen, oder die Übertragung war nicht erfolgreich.<br /><br />" +
                   "Das Senden dieser Nachricht verstößt ggfs. gegen den Prozessablauf, sollten Sie diese Meldung ignorieren.",
                   MsgButtons.OkAbort,
                   MsgIcons.Warning) == MsgResult.Abort)
                return false;
        }
        else if(CheckAustritt && TnEreignisSent(KundeCosachId, new[] {"Austritt"}))
        {
            if(Msg.Show(Strings.EmawSchnittstelle,
                   "Tn ist ausgetreten",
                   "Es wurde bereits eine Austrittsmeldung übertragen.<br/><br/>Daher dürfen nur noch Mitteilungen, " +
                   "die Abschlussbeurteilung und die letzten Anwesenheiten übermittelt werden.<br /><br />" +
                   "Das Senden dieser Nachricht verstößt ggfs. gegen den Prozessablauf, sollten Sie diese Meldung ignorieren.",
                   MsgButtons.OkAbort,
                   MsgIcons.Warning) == MsgResult.Abort)
                return false;
        }

        return true;
    }

    /// <summary>
    /// The reverse of the Austritt check above: it warns when no acknowledged Austritt exists yet,
    /// for messages that belong after the participant left. Abort returns false.
    /// </summary>
    private bool CheckTnLeft(Guid KundeCosachId)
    {
        if(!TnEreignisSent(KundeCosachId, new[] {"Austritt"}))
        {
            if(Msg.Show(Strings.EmawSchnittstelle,
                   "Fehlende Austrittsmeldung",
                   "Es wurde noch keine Austrittsmeldung an die BA übertragen, oder die Übertragung war nicht erfolgreich.<br/><br/>" +
                   "Das Senden dieser Nachricht verstößt ggfs. gegen den Prozessablauf, sollten Sie diese Meldung ignorieren.",
                   MsgButtons.OkAbort,
                   MsgIcons.Warning) == MsgResult.Abort)
                return false;
        }

        return true;
    }

    /// <summary>
    /// True only when a participation with this id exists and its order's EMAW data has AutoSendAW
    /// set. An id with no matching row gives false.
    /// </summary>
    private bool GetAutoSendAw(int TnvId)
    {
        return db.Teilnahmeverlauf.AsNoTracking()
                 .Where(tv => tv.ID == TnvId && tv.Auftrag.EmawDaten.AutoSendAW)
                 .Any();
    }

    /// <summary>
    /// Runs three checks in order and stops at the first failure. Missing EMAW data only sets Err,
    /// without a dialog. The other two failures show a dialog, and EreignisArt is used only to name
    /// the message type in its text.
    /// </summary>
    private bool CheckTnv(string EreignisArt)
    {
        if(TnEmawDaten == null)
        {
            Err = "Fehlende EMAW-Daten";
            return false;
        }

        if(!TnvId.HasValue)
        {
            Msg.Show(Strings.EmawSchnittstelle,
                     "Fehlender Teilnehmer",
                     "Der Nachrichtentyp \"" + EmawData.ArtToText(EreignisArt) + "\" benötigt eine Teilnahme. Diese wurde nicht angegeben. Evtl. handelt es sich um einen Programmfehler.");
            return false;
        }

        KundeTyp temp;
        // The assignment and the null test come first, so CoSachID is read only when Kundendaten
        // exists; short-circuit evaluation prevents a null access.
        if((temp = TnEmawDaten.Kundendaten) == null || !temp.CoSachID.HasValue)
        {
            Msg.Show(Strings.EmawSchnittstelle,
                     "Fehlende EMAW-Daten",
                     "Der aktuelle Teilnehmer hat keine gültige COSACH-Id. Entweder sind die Daten fehlerhaft oder die Maßnahmeanmeldung war veraltet.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks only that the measure's COSACH id is present. A missing id sets Err and shows no
    /// dialog.
    /// </summary>
    private bool CheckMn(Guid? MaßnahmeCosachId, string EreignisArt)
    {
        if(!MaßnahmeCosachId.HasValue)
        {
            Err = "Fehlende EMAW-Daten";
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when an event of one of the given kinds went to the BA for the participant and was
    /// acknowledged (status OK, as for the registrations below); deleted events are skipped.
    /// </summary>
    private bool TnEreignisSent(Guid KundeCosachId, string[] EreignisArten)
    {
        // Events are matched by the customer's CoSachID and not by TnvId, so acknowledged events
        // from every participation of that participant count.
        return db.Ereignisse.AsNoTracking()
                 .Any(erg => erg.Status == (int)Raldero.Types.Enums.EreignisStatus.OK && !erg.TechDaten.Geloescht &&
                             EreignisArten.Contains(erg.EreignisArt) && erg.Kunde.CoSachID == KundeCosachId);
    }

    /// <summary>
    /// Counts registrations whose kind starts with "Anmeldung" or equals "AGHAnmeldung".
    /// "AnmeldungKontakt" is excluded even though it matches the prefix. With IgnoreStatus true,
    /// registrations without OK status also count; deleted ones never do.
    /// </summary>
    private bool TnAnmeldungExists(Guid KundeCosachId, bool IgnoreStatus = false)
    {
        return db.Ereignisse.AsNoTracking()
                 .Where(erg => (IgnoreStatus || erg.Status == (int)Raldero.Types.Enums.EreignisStatus.OK) &&
                               !erg.TechDaten.Geloescht &&
                               (erg.EreignisArt.StartsWith("Anmeldung") || erg.EreignisArt == "AGHAnmeldung") &&
                               erg.EreignisArt != "AnmeldungKontakt" &&
                               erg.Kunde.CoSachID == KundeCosachId)
                 .Any();
    }

    #endregion

    /// <summary>
    /// Both overloads return null for a null argument through the null-conditional access. The
    /// overload is picked by the argument's static type.
    /// </summary>
    private string GetDokBeschreibungFromBericht(Berichte bericht) => bericht?.Bezeichnung;
    private string GetDokBeschreibungFromBericht(Formulare formular) => formular?.Bezeichnung;

    /// <summary>
    /// A BeurteilungTyp event is first reset to SonstigerAnlass, an empty period and no decision
    /// proposal, so nothing from an earlier report stays on it. Then the values of the
    /// Beurteilungen row with the report's DokumentID are applied. An
    /// AusbildungsvertragVonTraegerTyp event is left unchanged, and any other event type throws
    /// NotImplementedException.
    /// </summary>
    private void TakeBeurteilungByBericht(Berichte Bericht)
    {
        // Sonderfunktion
        if(EmawTyp.ereignis is BeurteilungTyp typ)
        {
            typ.anlass = AnlassTyp.SonstigerAnlass;
            typ.zeitraum = new DatumsbereichTyp();
            typ.entscheidungsvorschlag = null;
            // Uses the parameter, which hides the Bericht field of the window. When no row
            // matches, the reset defaults from above are kept.
            var beurteilung = db.Beurteilungen.AsNoTracking().FirstOrDefault(b => b.DokumentID == Bericht.DokumentID);
            if(beurteilung != null)
            {
                // The period is set only when both Von and Bis are present; with either one
                // missing it stays the empty DatumsbereichTyp. .Date drops the time of day from
                // both bounds.
                if(beurteilung.Gültigkeit.Von != null)
                    if(beurteilung.Gültigkeit.Bis != null)
                        typ.zeitraum = new DatumsbereichTyp
                        {
                            von = new DatumTyp(beurteilung.Gültigkeit.Von!.Value.Date),
                            bis = new DatumTyp(beurteilung.Gültigkeit.Bis!.Value.Date)
                        };

                // The stored number is cast directly to AnlassTyp, so the values in the database
                // must match the enum's numeric values.
                if(beurteilung.Anlass != null)
                    typ.anlass = (AnlassTyp)beurteilung.Anlass.Value;
                // An empty or null proposal leaves entscheidungsvorschlag at null, as set by the
                // reset above.
                if(!string.IsNullOrEmpty(beurteilung.Entscheidungsvorschlag))
                    typ.entscheidungsvorschlag = beurteilung.Entscheidungsvorschlag;
            }
        }
        else if(!(EmawTyp.ereignis is AusbildungsvertragVonTraegerTyp))
        {
            throw new NotImplementedException("Das Senden eines Berichtes mit diesem EreignisTyp ist nicht vorgesehen.");
        }
    }
}
