/*
 * Supports the form-template page in three ways: it builds the rows of placement reports,
 * distributes a template to every customer database, and loads print data off the UI thread before
 * printing on it. The report builders copy one record shape into the next, adding today's date or
 * a flag that tells whether any placement proposals exist. Distribution saves the template
 * database by database and returns a (completed, saved, total) tuple of the kind VerteilungBeendet
 * reports. Printing starts from the variables dialog through FormularVariableCallback and the
 * Druck field, moves to a worker thread that calls LadePrintDaten, and returns to the dispatcher
 * for StartPrint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PriletraLifeData.SecondaryWindow;
using seltania.controlsWPF;
using Raldero.Types.Enums;
using System.Threading;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.MainModule;

namespace Priletra.life.Formulare
{
    public partial class FormularVorlagenPage
    {
        private sealed partial class Lambdas
        {
            /// <summary>
            /// Starts a report from header data only. The one sample row is dropped by the
            /// always-false Where, which leaves a typed list with zero rows. Both counts are 0, the
            /// placement type and effective date are null, the texts are empty, the address is new,
            /// and the date is today at midnight.
            /// </summary>
            internal Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String> ErstelleLeereBerichtsdaten(Kopfdaten<System.String,System.String,ZeitraumType,System.String> d)
            {
                return new Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String>(d.Auftraggeber, d.Massnahmenummer, d.Teilnahmezeitraum, (new[]
          {
            new VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>(default(Nullable<System.DateTime>), default(Nullable<System.DateTime>), "", "", "", "")
          }).Where(x =>
            false).ToList(), 0, 0, default(Nullable<System.Int32>), "", default(Nullable<System.DateTime>), "", "", new AdressenType(), DateTime.Now.Date, d.Benutzername);
            }
            /// <summary>
            /// Copies every field unchanged and appends HatVermittlungsvorschläge as the last
            /// member. It is true when the proposal list holds at least one row, so a report from
            /// ErstelleLeereBerichtsdaten gets false. The list is passed on as the same instance.
            /// </summary>
            internal BerichtsdatenMitFlag<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String,System.Boolean> ErgaenzeVorschlagsFlag(Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String> d)
            {
                return new BerichtsdatenMitFlag<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String,System.Boolean>(d.Auftraggeber, d.Massnahmenummer, d.Teilnahmezeitraum, d.Vermittlungsvorschläge, d.Fehlzeiten, d.Unentschuldigt, d.Vermittlungsart, d.VermittlungBegruendung, d.VermittlungWirksamAb, d.Taetigkeit, d.Betrieb, d.BetriebAdr, d.Datum, d.Benutzername, d.Vermittlungsvorschläge.Any());
            }
            /// <summary>
            /// Turns a report without a date into a full one by stamping DateTime.Now.Date. ToList
            /// gives the result a new list of its own, so later changes to the input's list don't
            /// reach it.
            /// </summary>
            internal Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String> ErgaenzeDatum(BerichtsdatenOhneDatum<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.String> d)
            {
                return new Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String>(d.Auftraggeber, d.Massnahmenummer, d.Teilnahmezeitraum, d.Vermittlungsvorschläge.ToList(), d.Fehlzeiten, d.Unentschuldigt, d.Vermittlungsart, d.VermittlungBegruendung, d.VermittlungWirksamAb, d.Taetigkeit, d.Betrieb, d.BetriebAdr, DateTime.Now.Date, d.Benutzername);
            }
            /// <summary>
            /// Gives the same flag as ErgaenzeVorschlagsFlag but places it fifth, straight after
            /// the proposal list, to match the parameter order of BerichtsdatenMitVorschlagsFlag.
            /// Every later field moves one place back.
            /// </summary>
            internal BerichtsdatenMitVorschlagsFlag<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Boolean,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String> FuegeVorschlagsFlagEin(Berichtsdaten<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String> d)
            {
                return new BerichtsdatenMitVorschlagsFlag<System.String,System.String,ZeitraumType,global::System.Collections.Generic.List<VorschlagZeile<Nullable<System.DateTime>,Nullable<System.DateTime>,System.String,System.String,System.String,System.String>>,System.Boolean,System.Int32,System.Int32,Nullable<System.Int32>,System.String,Nullable<System.DateTime>,System.String,System.String,AdressenType,System.DateTime,System.String>(d.Auftraggeber, d.Massnahmenummer, d.Teilnahmezeitraum, d.Vermittlungsvorschläge, d.Vermittlungsvorschläge.Any(), d.Fehlzeiten, d.Unentschuldigt, d.Vermittlungsart, d.VermittlungBegruendung, d.VermittlungWirksamAb, d.Taetigkeit, d.Betrieb, d.BetriebAdr, d.Datum, d.Benutzername);
            }
            /// <summary>
            /// Filter that keeps EMAW numbers whose TechDaten isn't marked deleted. Both the entry
            /// and its TechDaten must be non-null, or the call throws.
            /// </summary>
            internal bool IstNichtGeloescht(AuftraegeEmawNummern e)
            {
                return !e.TechDaten.Geloescht;
            }
            /// <summary>
            /// Massnahme must be non-null. LadePrintDaten's query includes it for the same mapping
            /// in MassnahmenummerAlsText.
            /// </summary>
            internal string MassnahmenummerText(AuftraegeEmawNummern n)
            {
                return n.Massnahme.Massnahmenummer.ToString();
            }
            /// <summary>
            /// Picks the variable that holds the report period's start. The name comparison is
            /// exact and case-sensitive.
            /// </summary>
            internal bool IstZeitraumVon(Variable v)
            {
                return v.LLName == "ZeitraumVon";
            }
            /// <summary>
            /// Counterpart of IstZeitraumVon for the period's end, with the same exact match.
            /// </summary>
            internal bool IstZeitraumBis(Variable v)
            {
                return v.LLName == "ZeitraumBis";
            }
            /// <summary>
            /// Does the same test as IstNichtGeloescht. LadePrintDaten uses it to skip deleted
            /// numbers when it chooses the AGH number.
            /// </summary>
            internal bool IstAktiv(AuftraegeEmawNummern e)
            {
                return !e.TechDaten.Geloescht;
            }
            internal string MassnahmenummerAlsText(AuftraegeEmawNummern n)
            {
                return n.Massnahme.Massnahmenummer.ToString();
            }
            /// <summary>
            /// Returns the enum's underlying integer. There is no range check, so any value cast
            /// into VorlagenModus passes through.
            /// </summary>
            internal int ModusAlsZahl(VorlagenModus x)
            {
                return (Int32)x;
            }
            /// <summary>
            /// Takes the result of distribution and reports it. The splash screen is closed before
            /// any message is shown.
            /// </summary>
            internal void VerteilungBeendet(object Parameter)
            {
                MainModule.DeactivateSplashScreen();
                if (Parameter is Tuple<Boolean,Int32,Int32> r)
                {
                    // Item1 true means every database was visited. The count shows alone when all
                    // were saved, e.g. 5 of 5 gives "5"; otherwise it shows as saved/total, e.g.
                    // "3/5" when two failures were ignored. A cancelled run always shows
                    // saved/total.
                    if (r.Item1) Msg.Show("Formularvorlage verteilen", "Verteilung Abgeschlossen.", $"Die Formularvorlage wurde auf {(r.Item2 == r.Item3 ? $"{r.Item2}" : $"{r.Item2}/{r.Item3}")} Datenbanken übertragen. Bitte nicht vergessen die Auswertungsdefinition auch zu verteilen, falls dies noch nicht geschehen ist!", MsgButtons.OK, MsgIcons.Info, MsgResult.None, null);
                    else Msg.Show("Formularvorlage verteilen", "Verteilung Abgebrochen.", $"Die Formularvorlage wurde auf {r.Item2}/{r.Item3} Datenbanken übertragen. Bitte nicht vergessen die Auswertungsdefinition auch zu verteilen, falls dies noch nicht geschehen ist!", MsgButtons.OK, MsgIcons.Info, MsgResult.None, null);
                    return;
                }
                // Any value other than the result tuple is treated as the exception the background
                // work ended with, and it goes to the message as its details. A value of any other
                // type makes this cast throw.
                Exception e = (Exception)Parameter;
                Msg.Show("Formularvorlage verteilen", "Unerwarteter Fehler.", $"Es ist ein unerwarteter Fehler aufgetreten. Überprüfen Sie die Details.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK, e);
            }
        }

        private sealed class AnmeldedatenClosure
        {
            public BamfAnmeldedatenPageViewModel AO;
            public FormularVorlagenPage page;

            /// <summary>
            /// Matches an ISCED enum member whose name ends with the level text stored in the
            /// school data, e.g. the text "2" matches any member whose name ends in 2. An empty
            /// text matches every member, and a null text makes EndsWith throw.
            /// </summary>
            internal bool PasstIscedLevel(ISCEDLevels e)
            {
                return e.ToString().EndsWith(AO.Schulisch.IscedLevel);
            }
            /// <summary>
            /// Uses the same name-suffix rule as PasstIscedLevel, against the stored language-skill
            /// text, with the same empty and null cases.
            /// </summary>
            internal bool PasstSprachlevel(Sprachlevels e)
            {
                return e.ToString().EndsWith(AO.Schulisch.Sprachkundigkeit);
            }
        }

        private sealed class ReferenznummerClosure
        {
            public Referenznummerarten refNrArt;
            public AnmeldedatenClosure anmeldedaten;
        }

        /// <summary>
        /// The page supplies the dispatcher, and that dispatcher decides whether an error can ask
        /// the user for an answer.
        /// </summary>
        private sealed class VerteilenClosure
        {
            public int VorlageID;
            public FormularVorlagenPage page;

            /// <summary>
            /// Saves the template into each customer database in turn and returns (completed,
            /// saved, total). Each attempt opens its own context, so a retry starts clean after a
            /// failed SaveChanges. On the UI thread, Cancel ends the run, Retry repeats the same
            /// database, and any other answer moves on and leaves that database uncounted. Example:
            /// with 4 databases and the third ignored, the result is (true, 3, 4).
            /// </summary>
            internal object VerteileVorlage(object Parameter)
            {
                Formularvorlagen vorlage = (Formularvorlagen)Parameter;
                MainModule.CustomerDb[] kundenDbs = MainModule.GetCustomerDbsFromCrm();
                int verteilt = 0;
                foreach (MainModule.CustomerDb kundenDb in kundenDbs)
                {
                    bool wiederholen;
                    do
                    {
                        wiederholen = false;
                        try
                        {
                            using (QlDataContext db = ConnectionManager.NewDataContext("Formularvorlage in " + kundenDb.DbName + " speichern.", kundenDb.ConnectionString))
                            {
                                // An existing copy means an internal template for the same
                                // document with no MandantID. Client-specific or non-internal rows
                                // are left untouched, and a new template is added beside them.
                                Formularvorlagen vorhanden = db.Formularvorlagen.FirstOrDefault(x => x.DokumentID == vorlage.DokumentID && x.IstIntern == true && x.MandantID == null);
                                if (vorhanden == null)
                                {
                                    // The same entity instance is added to each new context in
                                    // turn; its key is reset first, so each database assigns
                                    // its own instead of getting the source's or the last one.
                                    vorlage.ID = 0;
                                    db.Formularvorlagen.Add(vorlage);
                                }
                                else
                                {
                                    // Updates the existing row field by field. It keeps its own
                                    // ID, IstIntern and MandantID.
                                    vorhanden.Bezeichnung = vorlage.Bezeichnung;
                                    vorhanden.Beschreibung = vorlage.Beschreibung;
                                    vorhanden.DokumentID = vorlage.DokumentID;
                                    vorhanden.Gültigkeitszeitraum = vorlage.Gültigkeitszeitraum;
                                    vorhanden.Modus = vorlage.Modus;
                                    vorhanden.TechDaten = vorlage.TechDaten;
                                    vorhanden.Versionsnummer = vorlage.Versionsnummer;
                                }
                                db.SaveChanges();
                            }
                            // The count rises only after SaveChanges has succeeded, so "saved"
                            // counts only the databases that now hold the template.
                            verteilt++;
                        }
                        catch (Exception ex)
                        {
                            string meldung = "Beim Speichern der Vorlage in der Datenbank: " + kundenDb.DbName + " gab es einen Fehler. Siehe Details.";
                            // Off the UI thread, the message offers only OK and no choice can come
                            // back, so the first failure ends the whole run.
                            if (!page.Dispatcher.CheckAccess())
                            {
                                Msg.ShowThread("Formularvorlage verteilen", "Fehler beim Verteilen", meldung, MsgButtons.OK, MsgIcons.Info, MsgResult.Ignore, ex);
                                // The total is the length of the database array, e.g. a failure on
                                // the second of 5 returns (false, 1, 5).
                                return new Tuple<bool, int, int>(false, verteilt, kundenDbs.Count());
                            }
                            MsgResult antwort = Msg.Show("Formularvorlage verteilen", "Fehler beim Verteilen", meldung, MsgButtons.AbortRetryIgnore, MsgIcons.Info, MsgResult.Ignore, ex);
                            if (antwort == MsgResult.Cancel)
                            {
                                return new Tuple<bool, int, int>(false, verteilt, kundenDbs.Count());
                            }
                            wiederholen = antwort == MsgResult.Retry;
                        }
                    }
                    while (wiederholen);
                }
                // Completed is true even when failures were ignored; only saved < total shows
                // them.
                return new Tuple<bool, int, int>(true, verteilt, kundenDbs.Count());
            }
        }

        /// <summary>
        /// Holds the context and page that KategorieClosure and FehlzeitenClosure link to;
        /// VerfasserClosure and ErgebnisClosure reach them through KategorieClosure.
        /// </summary>
        private sealed class DatenContextClosure
        {
            public QlDataContext db;
            public FormularVorlagenPage page;
        }

        private sealed class KategorieClosure
        {
            public string CategoryName;
            public DatenContextClosure datenContext;
        }

        private sealed class VerfasserClosure
        {
            public int tvid;
            public int AktenzeichenArt;
            public string Verfasser;
            public KategorieClosure kategorie;
        }

        private sealed class ErgebnisClosure
        {
            public int tvid;
            public int AktenzeichenArt;
            public Massnahmeergebnisse massnahmeErgebnis;
            public KategorieClosure kategorie;
        }

        private sealed class FehlzeitenClosure
        {
            public int tvid;
            public int AktenzeichenArt;
            public string Verfasser;
            public int _Fehlzeiten;
            public int _UFehlzeiten;
            public DatenContextClosure datenContext;
        }

        private sealed class AuftragClosure
        {
            public int AuftragID;
        }

        private sealed class AuftragIdClosure
        {
            public int AuftragID;
        }

        /// <summary>
        /// Describes one print request: the template, the preview and design flags, the cursor to
        /// restore, and a cached callback. VariablenGeladen and LadeUndDrucke are the two ways into
        /// the background load, and both end in StartPrint on the UI thread.
        /// </summary>
        private sealed class DruckClosure
        {
            public FormularVorlagenPage page;
            public bool Preview;
            public bool Design;
            /// <summary>
            /// The cursor override to restore once loading ends. Null clears the override and
            /// brings back the default cursor.
            /// </summary>
            public Cursor old;
            public Formularvorlagen Formularvorlage;
            public Action<Formularvorlagen, object, bool, bool> druckStarten;
            public Action<Formularvorlagen, object, bool, bool> druckFortsetzen;

            /// <summary>
            /// Runs from the dialog's callback once the variables are known. It restores the
            /// cursor, then starts a worker thread so that LadePrintDaten's database queries don't
            /// block the UI. The template and flags go along as one Triple because a thread start
            /// takes a single object.
            /// </summary>
            internal void VariablenGeladen(Variable[] Variablen)
            {
                VariablenClosure variablen = new VariablenClosure();
                variablen.druck = this;
                variablen.Variablen = Variablen;
                Mouse.OverrideCursor = old;
                Thread thread = new Thread(new ParameterizedThreadStart(variablen.LadeUndDrucke));
                thread.Start(new Triple<Formularvorlagen, bool, bool>(Formularvorlage, Preview, Design));
            }
            /// <summary>
            /// The UI-thread end of VariablenClosure.LadeUndDrucke. The cursor is reset only while
            /// the wait cursor is showing, so a cursor that other code set in the meantime stays.
            /// </summary>
            internal void DruckStarten(Formularvorlagen Vorlage, object Data, bool Prev, bool Des)
            {
                if (Mouse.OverrideCursor == Cursors.Wait)
                {
                    Mouse.OverrideCursor = old;
                }
                page.StartPrint(Vorlage, Data, Prev, Des);
            }
            /// <summary>
            /// The dialog was cancelled, so nothing is printed and only the cursor goes back.
            /// </summary>
            internal void CursorZuruecksetzen()
            {
                Mouse.OverrideCursor = old;
            }
            /// <summary>
            /// Loads without a variables dialog. It uses the page's own Variablen and continues on
            /// App.Dispatcher through DruckFortsetzen, which works like DruckStarten.
            /// </summary>
            internal void LadeUndDrucke(object d)
            {
                Triple<Formularvorlagen, bool, bool> daten = (Triple<Formularvorlagen, bool, bool>)d;
                object printDaten = page.LadePrintDaten(daten.First, page.Variablen);
                App.Dispatcher.BeginInvoke(new Action<Formularvorlagen, object, bool, bool>(DruckFortsetzen), DispatcherPriority.Normal, daten.First, printDaten, daten.Second, daten.Third);
            }
            internal void DruckFortsetzen(Formularvorlagen Vorlage, object Data, bool Prev, bool Des)
            {
                if (Mouse.OverrideCursor == Cursors.Wait)
                {
                    Mouse.OverrideCursor = old;
                }
                page.StartPrint(Vorlage, Data, Prev, Des);
            }
        }

        private sealed class VariablenClosure
        {
            public Variable[] Variablen;
            public DruckClosure druck;

            /// <summary>
            /// The worker-thread body. It loads data with the variables the dialog returned, then
            /// queues DruckStarten on the application dispatcher, because cursor changes and
            /// StartPrint belong on the UI thread. The delegate is created once and cached in
            /// druck.druckStarten, so later loads for the same request reuse it.
            /// </summary>
            internal void LadeUndDrucke(object d)
            {
                Triple<Formularvorlagen, bool, bool> daten = (Triple<Formularvorlagen, bool, bool>)d;
                object printDaten = druck.page.LadePrintDaten(daten.First, Variablen);
                Dispatcher dispatcher = Application.Current.Dispatcher;
                Action<Formularvorlagen, object, bool, bool> callback = druck.druckStarten;
                if (callback == null)
                {
                    callback = druck.druckStarten = new Action<Formularvorlagen, object, bool, bool>(druck.DruckStarten);
                }
                dispatcher.BeginInvoke(callback, DispatcherPriority.Normal, daten.First, printDaten, daten.Second, daten.Third);
            }
        }

        private sealed class KostentraegerClosure
        {
            public int KostenträgerID;
        }

        private sealed class AktivAuftragClosure
        {
            public int AktivAuftragID;
        }

        // The rows the placement-report builders above take and give (type arguments in the order
        // the builders name them), and the page members that hand on to the closures.
        private record Kopfdaten<T1, T2, T3, T4>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Benutzername);
        private record VorschlagZeile<T1, T2, T3, T4, T5, T6>(T1 Datum, T2 WirksamAb, T3 Betrieb, T4 Taetigkeit, T5 Vermittlungsart, T6 Ergebnis);
        /// <summary>
        /// Holds the members of Berichtsdaten without Datum; ErgaenzeDatum supplies that date.
        /// </summary>
        private record BerichtsdatenOhneDatum<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Benutzername);
        private record Berichtsdaten<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Datum, T14 Benutzername);
        /// <summary>
        /// Places the flag last, after Benutzername. It is filled by ErgaenzeVorschlagsFlag.
        /// </summary>
        private record BerichtsdatenMitFlag<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Datum, T14 Benutzername, T15 HatVermittlungsvorschläge);
        /// <summary>
        /// Places the flag fifth, straight after the list. It is filled by FuegeVorschlagsFlagEin.
        /// </summary>
        private record BerichtsdatenMitVorschlagsFlag<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 HatVermittlungsvorschläge, T6 Fehlzeiten, T7 Unentschuldigt, T8 Vermittlungsart, T9 VermittlungBegruendung, T10 VermittlungWirksamAb, T11 Taetigkeit, T12 Betrieb, T13 BetriebAdr, T14 Datum, T15 Benutzername);

        // The print request waiting for its variables in the dialog that Print opens.
        private DruckClosure Druck;

        /// <summary>
        /// Druck must be set before the dialog calls back; with Druck null, this throws a
        /// NullReferenceException.
        /// </summary>
        private void FormularVariableCallback(Variable[] Variablen) => Druck.VariablenGeladen(Variablen);

        /// <summary>
        /// The cancel path of the same dialog, which needs Druck set as well.
        /// </summary>
        private void FormularVariableCanceld() => Druck.CursorZuruecksetzen();

        // Thread start of Print: loads the print data off the UI thread and prints on it.
        private void ActivatePrintPage(object Daten) => new DruckClosure { page = this, old = null }.LadeUndDrucke(Daten);

        // Background work of distributing a template to the customer databases.
        private object VorlageVerteilenBackground(object Vorlage) => new VerteilenClosure { page = this }.VerteileVorlage(Vorlage);

        public delegate void FormularCallback(Formularvorlagen Vorlage, Nullable<int> PersonId, Nullable<int> tvid, Stream Formular);

        /// <summary>
        /// Loads the data a template prints with (read by GetPrintNavigation and GetPrintVariables):
        /// the participant's school and BAMF data for the BAMF registrations and proofs, the order's
        /// report data for the AGH measure report lists over the ZeitraumVon/ZeitraumBis variables,
        /// else the participant's active registration.
        /// </summary>
        internal object LadePrintDaten(Formularvorlagen Formularvorlage, Variable[] Variablen)
        {
            // The template's DokumentID is read as a FormularEnum. An ID with no case of its own
            // takes the default branch.
            switch ((FormularEnum)Formularvorlage.DokumentID)
            {
                case FormularEnum.Anmeldung_IntKurs:
                case FormularEnum.Anmeldung_Leistung:
                case FormularEnum.Hko_Antrag:
                case FormularEnum.Einladung_Orientierungskurs:
                case FormularEnum.Nachweis_Konversion:
                case FormularEnum.Nachweis_Leistung:
                case FormularEnum.Nachweis_Leistung_Pa:
                case FormularEnum.Nachweis_Niederschwellig:
                case FormularEnum.Nachweis_Partizipation:
                case FormularEnum.Nachweis_Stadtteilmütter:
                case FormularEnum.Nachweis_Neutral:
                case FormularEnum.Nachweis_Neutral_Det:
                case FormularEnum.Nachweis_Teilzeit:
                case FormularEnum.TeilAghNachweis:
                    // All BAMF registrations and proofs print from the participant's school data,
                    // loaded through the page's context for TnData.ID. TnData must not be null
                    // here, unlike in the default branch.
                    return new BamfAnmeldedatenPageViewModel { Schulisch = BamfAnmeldedatenPage.LoadSchuldaten(db, TnData.ID) };
                case FormularEnum.Tnliste_Massnahmebericht:
                case FormularEnum.Anwesenheitsliste_Massnahmebericht:
                    var l = new Lambdas();
                    // A missing array or variable gives null. A Value that is neither a DateTime
                    // nor null makes the cast throw.
                    var Von = (DateTime?)Variablen?.FirstOrDefault(l.IstZeitraumVon)?.Value;
                    var Bis = (DateTime?)Variablen?.FirstOrDefault(l.IstZeitraumBis)?.Value;
                    // TnData and its active registration must both exist, or this throws.
                    var AuftragID = TnData.ActiveRegistration.AuftragID;
                    // Single throws unless exactly one order has this ID. Standort and the EMAW
                    // numbers with their measures are loaded in the same query because the report
                    // reads them.
                    var Auftrag = db.Auftraege.Include(x => x.Standort).Include(x => x.EmawNummern).ThenInclude(x => x.Massnahme).Single(x => x.ID == AuftragID);
                    // Each end of Zeitraum falls back to the order's period on its own, e.g. with
                    // only ZeitraumVon set the report gets that start and the order's end. The
                    // count filters on the variables alone, so without them every non-deleted
                    // participation of the order counts. Open ends count as overlapping: for 1–31
                    // March, a participation from 15 Feb to 10 Mar counts, and so does one with no
                    // end, but one from 1 April does not.
                    return new DatenAghMaßnahmebericht
                    {
                        Leistungstitel = Auftrag.Leistungstitel,
                        Zeitraum = new ZeitraumType { Von = Von ?? Auftrag.Zeitraum?.Von, Bis = Bis ?? Auftrag.Zeitraum?.Bis },
                        AghNummer = Auftrag.EmawNummern.Where(l.IstAktiv).Select(l.MassnahmenummerAlsText).FirstOrDefault(),
                        Standort = Auftrag.Standort,
                        // the participations of the order that overlap the period
                        Teilnehmer = db.Teilnahmeverlauf.Count(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false
                                                                   && (Bis == null || x.Zeitraum.Von == null || x.Zeitraum.Von <= Bis)
                                                                   && (Von == null || x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Von))
                    };
                // Every other document prints from the active registration; the result is null
                // when no participant is loaded.
                default:
                    return TnData?.ActiveRegistration;
            }
        }
    }
}
