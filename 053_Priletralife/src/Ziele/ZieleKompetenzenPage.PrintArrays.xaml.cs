/*
 * Builds dictionaries of named values for printing a Zielvereinbarung report. Each Get method
 * turns the page's loaded state (assessments, competence items, comparison rows and tasks) into
 * print models and stores them under fixed keys. It adds the "Master" part of a TechDatenModule,
 * passes the dictionary to ReportingPage with "!PrepareValues" set to true, and returns it. The
 * two competence-based methods call LoadKompetenzAsync first when FixKompetenzItemsSource is still
 * null, so they depend on ViewedUser and the page's state. LongString_CalledBack turns a row's
 * DbEntry into text for GetPrintItems. Any exception is reported through Fehler, and the caller
 * gets null.
 */
using Raldero.Components.UI;
using Raldero.Diagnostics;
using Raldero.life.Components;
using Raldero.life.Createable;
using Raldero.life.Gebundene;
using Raldero.Reporting;
using Priletra.ai.Desktop;
using Priletra.life.Motivation;
using Priletra.life.data;
using Priletra.life.extensions;
using DevExpress.Xpf.Scheduling;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using static System.Collections.Specialized.BitVector32;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting.Main;
using System.Windows;
using Priletra.life;
using Priletra.life.Management;
using System.Windows.Markup;

#nullable disable
namespace Priletra.life.Ziele
{
    /// <summary>
    /// Interaction logic for ZieleKompetenzenPage.xaml
    /// </summary>
    public partial class ZieleKompetenzenPage : BasePage
    {
        /// <summary>
        /// Maps each entry of ZieleEinschaetzungen.Einschaetzungen one to one into an
        /// EinschaetzungPrintModel, in the same order, and publishes the list under "Kompetenzen".
        /// ZielV is only used for its technical data.
        /// </summary>
        public async Task<Dictionary<string, object>> GetEinschaetzungPrintArray(Zielvereinbarung ZielV)
        {
            try
            {
                Dictionary<string, object> preparedValues = [];

                List<EinschaetzungPrintModel> kompList = [];

                foreach (var einsch in this.ZieleEinschaetzungen.Einschaetzungen)
                {
                    // Each person column holds that person's BenutzerLogin, or null when there is
                    // no person. Each date column holds the ToGermanDate text, or an empty string
                    // when the date is unset. Priorität is filled from Zielarbeit.
                    kompList.Add(new EinschaetzungPrintModel()
                    {
                        CaptionKompetenz = einsch.CaptionKompetenz,
                        CaptionKompetenzberiech = einsch.CaptionKompetenzberiech,
                        CaptionSkala = einsch.CaptionSkala,
                        Chef1 = einsch.Chef1?.BenutzerLogin,
                        Chef1Datum = einsch.Chef1Datum != null ? einsch.Chef1Datum.Value.ToGermanDate() : "",
                        Chef2 = einsch.Chef2?.BenutzerLogin,
                        Chef2Datum = einsch.Chef2Datum != null ? einsch.Chef2Datum.Value.ToGermanDate() : "",
                        Kommentar = einsch.Kommentar,
                        Mitarbeiter = einsch.Mitarbeiter?.BenutzerLogin,
                        MitarbeiterDatum = einsch.MitarbeiterDatum != null ? einsch.MitarbeiterDatum.Value.ToGermanDate() : "",
                        Priorität = einsch.Zielarbeit,
                        Role = einsch.Role,
                        Skala = einsch.Skala,
                        Übungsrichtung = einsch.Übungsrichtung
                    });

                }

                preparedValues["Kompetenzen"] = kompList;
                // Only the "Master" entry of the module built from ZielV.TechDatenWritable goes
                // into the dictionary.
                var dat = new TechDatenModule(ZielV.TechDatenWritable);
                preparedValues["TechDatenModule"] = dat["Master"];
                // With no ReportingPage, nothing is forwarded, but the dictionary is still
                // returned.
                ReportingPage?.SetArguments([new Argument("!PrepareValues", true), new Argument("PreparedValues", preparedValues)]);
                return preparedValues;
            }
            catch (Exception ex)
            {
                // On failure, the error goes to Fehler and null is returned, so callers must
                // handle null instead of a dictionary.
                Fehler("Fehler beim Abrufen der Werte für die Kompetenzen", ex);
                return null;
            }
        }
        /// <summary>
        /// Prepares the competence report. It builds a print model per competence item, a
        /// previous-year list when one exists, and a left/right comparison per comparison row. It
        /// also fills deduplicated task lists plus fixed three-slot task lists split by
        /// KompetenzRichtung, then publishes everything under fixed keys.
        /// </summary>
        public async Task<Dictionary<string, object>> GetKompetenzPrintArray(Zielvereinbarung ZielV)
        {
            try
            {
                Dictionary<string, object> preparedValues = [];
                // Competences are loaded lazily on first use, so a second call reuses
                // FixKompetenzItemsSource without reloading.
                if (FixKompetenzItemsSource == null)
                {
                    await LoadKompetenzAsync(ViewedUser, ZielV, false, false);
                }
                List<KompetenzPrintModel> kompList = [];
                // ToList takes a snapshot, so the loop is unaffected if the source collection
                // changes during the awaits below.
                foreach (var komp in FixKompetenzItemsSource.ToList())
                {
                    if (komp.KompetenzId == null && komp.AlternativId != null)
                    {
                        //Delayed / Alternate Kompetenzen nicht hinzufügen
                        continue;
                    }
                    // Matches by KompetenzId, or by the ZielKompetenz Id equal to the item's
                    // AlternativId. An item whose two ids are both null matches the first
                    // ZielKompetenz with a null KompetenzId.
                    var komppetenz = ZielV.ZielKompetenzen.FirstOrDefault(x => x.KompetenzId == komp.KompetenzId || x.Id == komp.AlternativId);
                    // The selected Zielarbeit is awaited for each competence in turn, so the items
                    // load one after another.
                    kompList.Add(new KompetenzPrintModel(komp, komppetenz) { ZielarbeitSelected = await komppetenz.GetZielarbeitSelectedAsync() });
                }
                // The previous-year list is only published when ViewedUserZielv is set. Its print
                // models get null as the first argument and the existing competence as the second.
                if (ViewedUserZielv != null)
                {
                    //Vorjahresvereinbarung
                    List<KompetenzPrintModel> kompListVorjahr = [];
                    foreach (var komp in VorhandeneKompetenzen.ToList())
                    {
                        kompListVorjahr.Add(new KompetenzPrintModel(null, komp));
                    }
                    preparedValues["KompetenzenVorjahr"] = kompListVorjahr;
                }
                List<KompetenzVergleichPrintModel> kompVergl = [];
                // Only comparison rows with a positive KompetenzID produce a comparison entry.
                foreach (var da in Vergleichsleiste.ZvDoubleRows.Where(x => x.KompetenzID > 0).ToList())
                {
                    // Finds the print model whose ID is the left side's KompetenzId or, when that
                    // is null, the negated AlternativId. For example, AlternativId 7 searches for
                    // ID -7. Without a match, FirstOrDefault's default goes into the comparison
                    // model.
                    var komp = kompList.FirstOrDefault(x => x.ID == (da.LeftSide.KompetenzId ?? -da.LeftSide.AlternativId.Value));

                    KompetenzVergleichPrintModel kv = new KompetenzVergleichPrintModel(komp);

                    // The left side's results from both calls (without and with true) are combined
                    // into one sequence, and this feeds the Vorh fields.
                    var ResultCollectionVorh =
                        (await da.LeftSide.GetResultItemsCollectionAsync())
                        .Concat(await da.LeftSide.GetResultItemsCollectionAsync(true))
                        ;
                        // GetPrintItems gets a test for whether a value is the NA value of the
                        // Förderbedarf enum, a selector for the row's NA, and
                        // LongString_CalledBack to render each row's text.
                        kv.VorhFörderbedarf = ResultCollectionVorh.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragFoerderbedarf?>() == Raldero.Types.Enums.SelectEintragFoerderbedarf.NA, x => x.NA, LongString_CalledBack);
                        kv.VorhEinschätzung = ResultCollectionVorh.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragEigenschaft?>() == Raldero.Types.Enums.SelectEintragEigenschaft.NA, x => x.NA, LongString_CalledBack);

                        // The right side supplies the current values in the same way as the left
                        // side above.
                        var ResultCollectionAkt =
                        (await da.RightSide.GetResultItemsCollectionAsync())
                        .Concat(await da.RightSide.GetResultItemsCollectionAsync(true))
                        ;

                    kv.Förderbedarf = ResultCollectionAkt.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragFoerderbedarf?>() == Raldero.Types.Enums.SelectEintragFoerderbedarf.NA, x => x.NA, LongString_CalledBack);
                    kv.Einschätzung = ResultCollectionAkt.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragEigenschaft?>() == Raldero.Types.Enums.SelectEintragEigenschaft.NA, x => x.NA, LongString_CalledBack);

                    kompVergl.Add(kv);
                }

                // Collects one AufgabePrintModel per Zielbemerkung of every ZielKompetenz, before
                // any filtering.
                List<AufgabePrintModel> allAufgaben = [];
                foreach (var ka in ZielV.ZielKompetenzen)
                {
                    foreach (var bez in await ka.Zielbemerkungen())
                    {
                        // The predicate captures ka. A C# foreach gives each pass its own
                        // variable, so each task's predicate compares against its own competence.
                        allAufgaben.Add(new AufgabePrintModel(bez.Zielbemerkung, [], se => se.Kompetenz == ka));
                    }
                }
                var AlleKompAufgaben = allAufgaben.ToList();

                // Keeps every Aufg_FZF task. An Aufg task is kept only when no Aufg_FZF task has
                // the same ZieleArbeit, and all other kinds are dropped. For example, FZF for work
                // A plus Aufg for A and B gives FZF A and Aufg B.
                var aufg = AlleKompAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF).ToList();
                var aufgneu = AlleKompAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                    .Where(x => !AlleKompAufgaben.Any(y => y.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF && y.ZieleArbeit == x.ZieleArbeit))
                    .ToList();

                AlleKompAufgaben = aufg.Concat(aufgneu).ToList();



                preparedValues["Aufgaben"] = AlleKompAufgaben;

                {
                    // This query is lazy and ordered by the competence's Ordnungswert. It is
                    // enumerated once for each of the two direction filters below, and tasks
                    // without a ZieleArbeit or Kompetenz are left out.
                    var aufgConn = AlleKompAufgaben
                                .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                                .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF)
                                .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert);

                    var aufgKonn = aufgConn
                                .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Konnte)
                    .ToList();

                    List<AufgabePrintModel> aufgModKonn = [];

                    // Pads or cuts the list to exactly three slots for a fixed report layout. One
                    // match gives [a, null, null], and five matches keep only the first three.
                    for (int i = 0; i < 3; ++i)
                        aufgModKonn.Add(i < aufgKonn.Count ? aufgKonn[i] : null);

                    var aufgMot = aufgConn
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Wollte)
                    .ToList();

                    List<AufgabePrintModel> AufgModMot = [];
                    for (int i = 0; i < 3; ++i)
                        AufgModMot.Add(i < aufgMot.Count ? aufgMot[i] : null);

                    preparedValues["AufgabenK"] = aufgModKonn;
                    preparedValues["AufgabenM"] = AufgModMot;
                }
                {
                    //DF:
                    var aufgnK = AlleKompAufgaben
                        .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                        .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Konnte)
                        .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert)
                        .ToList();

                    // Unlike the FZF block above, the DF lists take plain Aufg tasks and split
                    // them by direction and Ordnungswert in the same way.
                    var aufgnM = AlleKompAufgaben
                        .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                        .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Wollte)
                        .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert)
                        .ToList();


                    // Padded to exactly three entries, with null for empty slots.
                    List<AufgabePrintModel> aufgModKonnDF = [];
                    for (int i = 0; i < 3; ++i)
                        aufgModKonnDF.Add(i < aufgnK.Count ? aufgnK[i] : null);

                    List<AufgabePrintModel> AufgModMotDF = [];
                    for (int i = 0; i < 3; ++i)
                        AufgModMotDF.Add(i < aufgnM.Count ? aufgnM[i] : null);

                    preparedValues["AufgabenKDF"] = aufgModKonnDF;
                    preparedValues["AufgabenMDF"] = AufgModMotDF;
                }
                // "Kompetenzen" is written last, so the report gets the competence list built at
                // the start of this method.
                preparedValues["Kompetenzen"] = kompList;
                preparedValues["Kompetenzvergleiche"] = kompVergl;
                var dat = new TechDatenModule(ZielV.TechDatenWritable);
                preparedValues["TechDatenModule"] = dat["Master"];
                ReportingPage?.SetArguments([new Argument("!PrepareValues", true), new Argument("PreparedValues", preparedValues)]);
                return preparedValues;
            }
            catch (Exception ex)
            {
                Fehler("Fehler beim Abrufen der Werte für die Kompetenzen", ex);
                return null;
            }
        }

        /// <summary>
        /// Picks the text by the type of the row's DbEntry. KompetenzEintrag uses Text,
        /// ZielKompetenz uses Text or else Option, a string is used as is, and a sequence of
        /// strings is converted item by item and joined. Anything else uses ToString, and a null
        /// DbEntry gives null.
        /// </summary>
        private string LongString_CalledBack(ZvContentRow z)
        {
            if (z.DbEntry is KompetenzEintrag d)
            {
                return d.Text.ToLongString(true);
            }
            if (z.DbEntry is ZielKompetenz c)
            {
                return (c.Text ?? c.Option).ToLongString(true);
            }
            if (z.DbEntry is string b)
            {
                return b.ToLongString(true);
            }
            if (z.DbEntry is IEnumerable<string> s)
            {
                return s.Select(x => x.ToLongString(true)).Join();
            }
            return z.DbEntry?.ToString();
        }

        /// <summary>
        /// Prepares the full agreement report. It covers the same competence and comparison data as
        /// GetKompetenzPrintArray, with Dauer tasks included in the task lists. It also adds
        /// separate Dauer, Fördermassnahmen, Ziel and Arbeitshilfen lists, the confirmation date
        /// and text, and motivation items. The Preview flag is passed on as "IsPreview".
        /// </summary>
        public async Task<Dictionary<string, object>> GetVereinbarungArray(Zielvereinbarung ZielV, bool Preview, bool Design)
        {
            try
            {
                Dictionary<string, object> preparedValues = [];
                Raldero.Tokens.Tokenizer ql = new();

                var KompAufgaben = new Dictionary<int, List<AufgabePrintModel>>();

                List<KompetenzPrintModel> kompList = [];

                if (FixKompetenzItemsSource == null)
                {
                    await LoadKompetenzAsync(ViewedUser, ZielV, false, false);
                }

                foreach (var komp in FixKompetenzItemsSource.ToList())
                {
                    if (komp.KompetenzId == null && komp.AlternativId != null)
                    {
                        //Delayed / Alternate Kompetenzen nicht hinzufügen
                        continue;
                    }
                    var komppetenz = ZielV.ZielKompetenzen.FirstOrDefault(x => x.KompetenzId == komp.KompetenzId || x.Id == komp.AlternativId);
                    kompList.Add(new KompetenzPrintModel(komp, komppetenz) { ZielarbeitSelected = await komppetenz.GetZielarbeitSelectedAsync() });
                }

                // The previous-year list is skipped when ViewedUserZielv is the agreement being
                // printed.
                if (ViewedUserZielv != null &&  ViewedUserZielv != ZielV)
                {
                    //Vorjahresvereinbarung
                    List<KompetenzPrintModel> kompListVorjahr = [];
                    foreach (var komp in VorhandeneKompetenzen.ToList())
                    {
                        kompListVorjahr.Add(new KompetenzPrintModel(null, komp));
                    }
                    preparedValues["KompetenzenVorjahr"] = kompListVorjahr;
                }

                List<KompetenzVergleichPrintModel> kompVergl = [];
                // The comparison rows are built the same way as in GetKompetenzPrintArray: the
                // left side fills the Vorh fields and the right side fills the current ones.
                foreach (var da in Vergleichsleiste.ZvDoubleRows.Where(x => x.KompetenzID>0).ToList())
                {
                    var komp = kompList.FirstOrDefault(x => x.ID == (da.LeftSide.KompetenzId ?? -da.LeftSide.AlternativId.Value));

                    KompetenzVergleichPrintModel kv = new KompetenzVergleichPrintModel(komp);

                    var ResultCollectionVorh =
                        (await da.LeftSide.GetResultItemsCollectionAsync())
                        .Concat(await da.LeftSide.GetResultItemsCollectionAsync(true))
                        ;
                    {
                        kv.VorhFörderbedarf = ResultCollectionVorh.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragFoerderbedarf?>() == Raldero.Types.Enums.SelectEintragFoerderbedarf.NA, x => x.NA, LongString_CalledBack);
                        kv.VorhEinschätzung = ResultCollectionVorh.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragEigenschaft?>() == Raldero.Types.Enums.SelectEintragEigenschaft.NA, x => x.NA, LongString_CalledBack);
                    }
                    var ResultCollectionAkt =
                        (await da.RightSide.GetResultItemsCollectionAsync())
                        .Concat(await da.RightSide.GetResultItemsCollectionAsync(true))
                        ;
                    {
                        kv.Förderbedarf = ResultCollectionAkt.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragFoerderbedarf?>() == Raldero.Types.Enums.SelectEintragFoerderbedarf.NA, x => x.NA, LongString_CalledBack);
                        kv.Einschätzung = ResultCollectionAkt.GetPrintItems(x => x.Value.As<Raldero.Types.Enums.SelectEintragEigenschaft?>() == Raldero.Types.Enums.SelectEintragEigenschaft.NA, x => x.NA, LongString_CalledBack);
                    }
                    kompVergl.Add(kv);
                }

                List<DaueraufgabePrintModel> dauerAufgaben = [];
                // Each Dauerbemerkung becomes a DaueraufgabePrintModel whose predicate accepts
                // entries with the ProMitarbeiter role.
                foreach (var da in ZielV.ZielDauerbemerkungen)
                {
                    dauerAufgaben.Add(new DaueraufgabePrintModel(da.Zielbemerkung, [], se => se.Role == Context.Extensions.ZvRole.ProMitarbeiter));
                }
                preparedValues["AufgabenDauer"] = dauerAufgaben;
                List<AufgabePrintModel> allAufgaben = [];
                // The Dauerbemerkungen are also added to the general task list. They take part in
                // the deduplication and direction filters below and in the Fördermassnahmen, Ziel
                // and Arbeitshilfen lists.
                foreach (var komp in ZielV.ZielDauerbemerkungen){
                    allAufgaben.Add(new AufgabePrintModel(komp.Zielbemerkung, [], se => se.Role == Context.Extensions.ZvRole.ProMitarbeiter));
                }
                foreach (var ka in ZielV.ZielKompetenzen)
                {
                    foreach (var bez in await ka.Zielbemerkungen())
                    {
                        allAufgaben.Add(new AufgabePrintModel(bez.Zielbemerkung, [], se => se.Kompetenz == ka));
                    }
                }
                var AlleKompAufgaben = allAufgaben.ToList();

                // Same rule as in GetKompetenzPrintArray: all Aufg_FZF tasks, plus Aufg tasks
                // whose ZieleArbeit has no Aufg_FZF counterpart.
                var aufg = AlleKompAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF).ToList();
                var aufgneu = AlleKompAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                    .Where(x => !AlleKompAufgaben.Any(y => y.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF && y.ZieleArbeit == x.ZieleArbeit))
                    .ToList();

                AlleKompAufgaben = aufg.Concat(aufgneu).ToList();

                {
                    var aufgConn = AlleKompAufgaben
                                .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                                .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg_FZF)
                                .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert);

                    var aufgKonn = aufgConn
                                .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Konnte)
                    .ToList();

                    List<AufgabePrintModel> aufgModKonn = [];

                    // Always exactly three entries, with null filling the unused slots.
                    for (int i = 0; i < 3; ++i)
                        aufgModKonn.Add(i < aufgKonn.Count ? aufgKonn[i] : null);

                    var aufgMot = aufgConn
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Wollte)
                    .ToList();

                    List<AufgabePrintModel> AufgModMot = [];
                    for (int i = 0; i < 3; ++i)
                        AufgModMot.Add(i < aufgMot.Count ? aufgMot[i] : null);

                    preparedValues["AufgabenK"] = aufgModKonn;
                    preparedValues["AufgabenM"] = AufgModMot;
                }
                {
                    //DF:
                    var aufgnK = AlleKompAufgaben
                        .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                        .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Konnte)
                        .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert)
                        .ToList();

                    // Plain Aufg tasks of the Wollte direction, ordered by Ordnungswert, for the
                    // three-slot DF list.
                    var aufgnM = AlleKompAufgaben
                        .Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Aufg)
                        .Where(x => x.ZieleArbeit != null && x.ZieleArbeit.Kompetenz != null)
                        .Where(x => x.ZieleArbeit.Kompetenz.Kompetenzberiech.Kompetenzgruppe.KompetenzRichtung == (int)Raldero.Types.Enums.KompetenzRichtung.Wollte)
                        .OrderBy(x => x.ZieleArbeit.Kompetenz.Ordnungswert)
                        .ToList();


                    List<AufgabePrintModel> aufgModKonnDF = [];
                    for (int i = 0; i < 3; ++i)
                        aufgModKonnDF.Add(i < aufgnK.Count ? aufgnK[i] : null);

                    List<AufgabePrintModel> AufgModMotDF = [];
                    for (int i = 0; i < 3; ++i)
                        AufgModMotDF.Add(i < aufgnM.Count ? aufgnM[i] : null);

                    preparedValues["AufgabenKDF"] = aufgModKonnDF;
                    preparedValues["AufgabenMDF"] = AufgModMotDF;
                }

                preparedValues["Aufgaben"] = AlleKompAufgaben;

                // These three lists come from the full task list, since the deduplicated list
                // holds only Aufg_FZF and Aufg tasks.
                preparedValues["AufgabenP"] = allAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Fördermassnahmen).ToList();
                preparedValues["AufgabenG"] = allAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Ziel).ToList();
                preparedValues["AufgabenA"] = allAufgaben.Where(x => x.Art == Raldero.Types.Enums.AufgabenArten.Arbeitshilfen).ToList();

                // Falls back from ZiAb2 to ZiDatum to the current time, so the key always holds a
                // date.
                preparedValues["BestätigtAm"] = ZielV.ZiAb2 ?? ZielV.ZiDatum ?? DateTime.Now;
                // Both branches look up the supervisor of ViewedUser's team in TeamDaten. The
                // display name and title go on two lines, or the plain word "Aufsicht" is used
                // when the team has no entry.
                if (ZielV.ZiDatum == null)
                {
                    var auf = TeamDaten.FirstOrDefault(x => x.TeamId == ViewedUser.TeamId);
                    string Aufsicht = auf != null ? $"{auf.Benutzer.DisplayName}\n({auf.AufsichtsTitel})" : "Aufsicht";
                    // With ZiDatum unset, the date shown is ZiAb2, or the current time when ZiAb2
                    // is also unset.
                    preparedValues["vonAufsicht"] = $"Bestätigt von {Aufsicht} am " + (ZielV.ZiAb2 ?? DateTime.Now).ToGermanDate();
                }
                else
                {
                    var auf = TeamDaten.FirstOrDefault(x => x.TeamId == ViewedUser.TeamId);
                    string Aufsicht = auf != null ? $"{auf.Benutzer.DisplayName}\n({auf.AufsichtsTitel})" : "Aufsicht";

                    preparedValues["vonAufsicht"] = $"Bestätigt von {Aufsicht} am " + (ZielV.ZiAb2 ?? ZielV.ZiDatum ?? DateTime.Now).ToGermanDate();
                }


                preparedValues["Kompetenzen"] = kompList;
                preparedValues["Kompetenzvergleiche"] = kompVergl;
                // Motivation check and goal items come from GetProcessingItemsAsync for their tab,
                // restricted by the editor's two filters.
                preparedValues["Motivationsüberpruefungen"] = await GetProcessingItemsAsync(Input.MotivationUndSelbstmanagement.SwitchTab.Überprüfungen, [this.ZielvereinbarungenEditor.forderfeldFilter,this.ZielvereinbarungenEditor.foerderKompetenzFilter]);
                preparedValues["Motivationsziele"] = await GetProcessingItemsAsync(Input.MotivationUndSelbstmanagement.SwitchTab.Ziele, [this.ZielvereinbarungenEditor.forderfeldFilter, this.ZielvereinbarungenEditor.foerderKompetenzFilter]);
                var dat = new TechDatenModule(ZielV.TechDatenWritable);
                preparedValues["TechDatenModule"] = dat["Master"];
                // Unlike the other two methods, this call also passes the Preview flag to the
                // reporting page.
                ReportingPage?.SetArguments([new Argument("!PrepareValues", true), new Argument("PreparedValues", preparedValues), new Argument("IsPreview", Preview)]);
                return preparedValues;
            }
            catch (Exception ex)
            {
                // Errors are reported through Fehler, and null is returned.
                Fehler("Fehler beim Abrufen der Werte für die Vereinbarung", ex);
                return null;
            }
        }
    }
}
