/*
 * Builds the form rows of a Zielvereinbarung for the AHJ order type, separately for the start,
 * progress (Verlauf) and closing (Abschluss) stages, by appending row objects to the field
 * collections inherited from MnTypeBase. The start and Verlauf builders both call
 * CreateStartVerlaufZvFields first, which adds the shared text rows, the period row cached on zv,
 * and the competence rows with their tasks. Task data comes from GetAufgaben, whose result depends
 * on IsStartLuv and HatEigeneKompetenzen. Some text rows get a FillWithEmptyValue delegate that
 * opens its own data context and joins stored Foerderbedarf texts into one prefill string.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Infrastructure;
using Priletra.life.Ziele;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using seltania.controlsWPF;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;
/// <summary>
/// Generic over the LuV type, which must derive from LuvTypen.LuvTypeBase. All stage-specific
/// behaviour is given through the base class overrides below.
/// </summary>
public class AhjMnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypen.LuvTypeBase
{
    public AhjMnType(Zielvereinbarung zv) : base(zv)
    {
    }
    internal override Auftragstyp AuftragstypMT => Auftragstyp.AHJ;
    public override bool IsJobcenterSupported => true;
    public override bool IsAgenturSupported => true;
    /// <summary>
    /// A start LuV needs no previous Zielvereinbarung, and every other LuV does.
    /// </summary>
    public override bool NeedsPrevZv => !IsStartLuv;
    /// <summary>
    /// Each entry holds the task kind, its display label and a list of LuV types. All five entries
    /// list only StartLuv.
    /// </summary>
    internal override (AufgabenArten, string, Type[])[] Ausführende => [
        (AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(LuvTypen.StartLuv)]),
        (AufgabenArten.Ausbilder, "Ausbilder/-in", [typeof(LuvTypen.StartLuv)]),
        (AufgabenArten.Lehrkraft, "Lehrkraft", [typeof(LuvTypen.StartLuv)]),
        (AufgabenArten.Sozialpädagage, "Sozialpädagoge/ Sozialpädagogin", [typeof(LuvTypen.StartLuv)]),
        (AufgabenArten.GemeinsameAufgaben, "gemeinsame Aufgaben", [typeof(LuvTypen.StartLuv)]) ];
    /// <summary>
    /// Empty, so this type defines no predefined Basiskompetenzen with conditions.
    /// </summary>
    internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen => [];
    public override void CreateStartSpecificZvFields()
    {
        // The shared rows are added before the start-only rows.
        CreateStartVerlaufZvFields();
        #region Schritte zur Zielerreichung
        ZvInhaltRow Field_Schritte_zur_Zielerreichung = new ZvInhaltRow("Schritte zur Zielerreichung (geplante Fördereinheiten, Projektansätze unter Berücksichtigung festgestellter individueller Kompetenzen/Förderbedarfe s. Ziffer 2)", zv, LuvInhaltTypen.Freitextfeld7, 100, 100)
        {
            FillWithEmptyValue = () => {
                using QlDataContext db = ConnectionManager.NewDataContext(nameof(CreateStartSpecificZvFields));
                // The Any subquery depends only on the Zielvereinbarung ID, not on the individual
                // entry. So if any non-deleted Inhalte row of Art 16 with non-blank Wert exists
                // for this zv, no entries match and the result is "". Otherwise all Inhaltstyp 2
                // texts are joined.
                return db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(Foerderbedarf => Foerderbedarf.Inhaltstyp == 2
                        && Foerderbedarf.ZielvereinbarungID == zv.ID
                        && !db.ZielvereinbarungenInhalte.Any(x => x.ZielvereinbarungID == Foerderbedarf.ZielvereinbarungID 
                            && x.TechDaten.Geloescht == false
                            && x.Art == 16 && x.Wert != null && !String.IsNullOrEmpty(x.Wert.Trim())))
                        .Select(Foerderbedarf => Foerderbedarf.Inhalt)
                        .ToArray()
                        .Aggregate(new StringBuilder(), (sb, s) => {
                            // Blank texts are skipped, and the separator goes only between kept
                            // texts. For example, ["A", " ", "B"] gives "A", two line breaks (one
                            // blank line), then "B".
                            if (string.IsNullOrWhiteSpace(s) == false) {
                                if (sb.Length > 0) {
                                    sb.AppendLine("");
                                    sb.AppendLine("");
                                }
                                sb.Append(s);
                            }
                            return sb;
                        }, sb => sb.ToString());
            },
        };
        ZielvereinbarungFields.Add(Field_Schritte_zur_Zielerreichung);
        #endregion
        #region Ziele und Aufgaben
        // Only without own competences do tasks get per-executor tables here. With own competences
        // they appear in the KompetenzenFields rows built by CreateStartVerlaufZvFields.
        if (HatEigeneKompetenzen == false)
        {
            ZielvereinbarungFields.Add(new ZvHeaderRow("Ziele und Aufgaben", zv, 22, 100));
            foreach ((AufgabenArten, string, Type[]) Ausführender in Ausführende)
            {
                // Keeps the tasks of this executor that belong to no Basiskompetenz and no
                // alternative. The enum is cast to Int32 to compare with the stored column.
                AufgabenLoadObject[] aufgabenLoadObjects = zv.LoadAufgaben.Where(Aufgabe => Aufgabe.Ausfuehrender == (Int32)Ausführender.Item1
                    && Aufgabe.BasiskompetenzID == null && Aufgabe.AlternativeID == null).ToArray();
                // The new AufgabenLoadObject carries the zv ID and the executor as a template.
                // BasiskompetenzID 0 marks the table as not tied to a competence.
                ZielvereinbarungFields.Add(new ZvStandAloneAufgabenTableRow(Ausführender.Item2, zv, new AufgabenLoadObject() { ZielvereinbarungID = zv.ID, Ausfuehrender = (Int32)Ausführender.Item1 }, aufgabenLoadObjects, 22, 1000)
                {
                    BasiskompetenzID = 0,
                    Ausführender = Ausführender.Item1,
                });
            }
        }
        #endregion
    }
    public override void CreateVerlaufSpecificZvFields()
    {
        CreateStartVerlaufZvFields();
        #region Vorschlag für weiteres Vorgehen
        // The Verlauf stage adds its proposal section after the shared rows.
        ZielvereinbarungFields.Add(new ZvHeaderRow("Vorschlag für das weitere Vorgehen", zv, 22, 100));
        ZvInhaltRow Field_Schritte_zur_Zielerreichung = new ZvInhaltRow("Folgende Schritte zur Zielerreichung sind vorgesehen", zv, LuvInhaltTypen.Freitextfeld2, 100, 100);
        ZvInhaltRow Field_Foerderbedarfe = new ZvInhaltRow("Es bestehen weiterhin folgende Förderbedarfe", zv, LuvInhaltTypen.Freitextfeld6, 100, 100);
        ZvInhaltRow Field_Begruendung = new ZvInhaltRow("Begründung", zv, LuvInhaltTypen.Freitextfeld2, 100, 100);
        ZvInhaltRow Field_Begruendung2 = new ZvInhaltRow("Begründung (einschließlich der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)", zv, LuvInhaltTypen.Freitextfeld2, 100, 100);
        ZvDateRow Field_Verlaengerung = new ZvDateRow("Verlängerung bis zum", zv, LuvInhaltTypen.Datumsangabe2, 22, 100);
        ZvInhaltRow Field_Empfehlung = new ZvInhaltRow("Empfehlung für anschließende Qualifizierungs- und Eingliederungsschritte", zv, LuvInhaltTypen.Freitextfeld2, 100, 100);
        // Each of the four options carries a stored value (1 to 4) and the rows linked to it.
        // Option 2 links three rows, and each of the others links one.
        ZvSwitchInhaltRow Field_Einschaetzung_Massnahmeziel = new ZvSwitchInhaltRow("Ist das Maßnahmeziel im vorgesehenen Zeitraum erreichbar?", zv, LuvInhaltTypen.CheckBox, new[]{
            new Triple<string, int, ZvRowBase[]>("Ja", 1, [Field_Empfehlung]),
            new Triple<string, int, ZvRowBase[]>("Nein, eine Verlängerung wird vorgeschlagen.", 2, [Field_Verlaengerung, Field_Foerderbedarfe, Field_Schritte_zur_Zielerreichung]),
            new Triple<string, int, ZvRowBase[]>("Nein, eine Verlängerung wird nicht vorgeschlagen.", 3, [Field_Begruendung]),
            new Triple<string, int, ZvRowBase[]>("Nein, eine vorzeitige Beendigung wird vorgeschlagen.", 4, [Field_Begruendung2]) }, 22, 100);
        // The linked rows are also added to the field list on their own, after the switch row
        // itself.
        ZielvereinbarungFields.Add(Field_Einschaetzung_Massnahmeziel);
        ZielvereinbarungFields.Add(Field_Empfehlung);
        ZielvereinbarungFields.Add(Field_Verlaengerung);
        ZielvereinbarungFields.Add(Field_Foerderbedarfe);
        ZielvereinbarungFields.Add(Field_Schritte_zur_Zielerreichung);
        ZielvereinbarungFields.Add(Field_Begruendung);
        ZielvereinbarungFields.Add(Field_Begruendung2);
        #endregion
    }
    public override void CreateAbschlussSpecificZvFields()
    {
        // The closing stage adds only one result row, built from zv.TvID.
        ZielvereinbarungErgebnisFields.Add(new ZvErgebnisRow("Aussagen zum Verbleib des Teilnehmers", zv, zv.TvID));
    }
    /// <summary>
    /// Returns one AufgabenData per entry of Ausführende (five) for a start LuV or when own
    /// competences exist. Otherwise, as for a Verlauf without own competences, it returns an empty
    /// array.
    /// </summary>
    public override AufgabenData[] GetAufgaben()
    {
        List<AufgabenData> result = [];
        if (IsStartLuv || HatEigeneKompetenzen)
        {
            result.AddRange(Ausführende.Select(Ausführender => new AufgabenData(Ausführender.Item2, zv, Ausführender.Item1, zv.LoadAufgaben)));
        }
        return result.ToArray();
    }
    public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
    {
    }
    public override void CreateErgebnisFields()
    {
    }
    /// <summary>
    /// Shared by the start and Verlauf builders. It adds the text rows, the period row and the
    /// Kompetenzen rows in that order.
    /// </summary>
    public void CreateStartVerlaufZvFields()
    {
        #region Foerderbedarfe
        ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Freitextfeld3, 22, 100));
        #endregion
        #region Ziel
        ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Freitextfeld4, 22, 100));
        #endregion
        #region Zeitraum
        ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.Freitextfeld5, 22, 100));
        // The period row is created once per zv and then reused. The ZeitraumChanged handler is
        // attached and loading is started only on that first creation, so later calls just add the
        // same row again.
        if (zv.ZeitraumRow == null)
        {
            zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100);
            zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
            zv.ZeitraumRow.LoadAsync();
        }
        ZielvereinbarungFields.Add(zv.ZeitraumRow);
        #endregion
        #region Laufvorschlag
        // The label switches on IsStartLuv. The prefill works like the one in the start builder,
        // but uses Inhaltstyp 1 and Art 13.
        ZielvereinbarungFields.Add(new ZvInhaltRow(IsStartLuv ? "Darstellung der individuellen Ausgangssituation (insbesondere Auswertung der Informationen zur persönlichen Lern- und Arbeitsbiographie)" :
                "Darstellung der individuellen Entwicklung während der Maßnahme (gegenüber der vorherigen LuV)",
                zv, LuvInhaltTypen.Freitextfeld1, 100, 100)
        {
            FillWithEmptyValue = () => {
                using QlDataContext db = ConnectionManager.NewDataContext(nameof(CreateStartVerlaufZvFields));
                return db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(Foerderbedarf => Foerderbedarf.Inhaltstyp == 1
                        && Foerderbedarf.ZielvereinbarungID == zv.ID
                        && !db.ZielvereinbarungenInhalte.Any(x => x.ZielvereinbarungID == Foerderbedarf.ZielvereinbarungID
                            && x.TechDaten.Geloescht == false
                            && x.Art == 13 && x.Wert != null && !String.IsNullOrEmpty(x.Wert.Trim())))
                        .Select(Foerderbedarf => Foerderbedarf.Inhalt)
                        .ToArray()
                        .Aggregate(new StringBuilder(), (sb, s) => {
                            if (string.IsNullOrWhiteSpace(s) == false) {
                                if (sb.Length > 0) {
                                    sb.AppendLine("");
                                    sb.AppendLine("");
                                }
                                sb.Append(s);
                            }
                            return sb;
                        }, sb => sb.ToString());
            },
        });
        #endregion
        // Computed once and used both for the cross-competence row and for every competence row.
        AufgabenData[] aufgaben = GetAufgaben();
        #region Aufgaben
        if (HatEigeneKompetenzen)
        {
            // With tasks present, CreateRow gets null competence IDs. Without tasks, an empty row
            // with the same SharedSizeGroup is still added.
            if (aufgaben.Any())
            {
                KompetenzenFields.Add(new ZvDoubleRow()
                {
                    Zv = zv,
                    KompetenzID = null,
                    Header = "Kompetenzübergreifende Aufgaben",
                    SharedSizeGroup = "SGAufgaben",
                    Aufgaben = aufgaben.Select(x => x.CreateRow(null, null, false)).ToArray()
                });
            }
            else
            {
                KompetenzenFields.Add(new ZvDoubleRow() { Zv = zv, SharedSizeGroup = "SGAufgaben", Aufgaben = new List<ZvAufgabenTableRow>() });
            }
        }
        #endregion
        #region Kompetenzen
        // One double row per applicable competence, with its Einschätzung on the left and its
        // Förderbedarf on the right.
        foreach (KompetenzPrintModel kompetenz in AnwendbareKompetenzen)
        {
            // The size group ties both sides of one competence together. For example, ID 7 gives
            // "K7".
            string sg = $"K{kompetenz.ID}";
            string continueHeader = kompetenz.Bezeichnung;
            // The header keeps only the text before the first Environment.NewLine. For example,
            // "Lernen" + NewLine + "Details" gives "Lernen", and the full text stays in
            // KompetenzBezeichnung.
            string header = continueHeader.Contains(Environment.NewLine) ? continueHeader.Substring(0, continueHeader.IndexOf(Environment.NewLine, StringComparison.Ordinal)) : continueHeader;
            // For the same example this gives "Lernen - bearbeiten".
            string editHeader = header + " - bearbeiten";
            KompetenzenFields.Add(new ZvDoubleRow()
            {
                Zv = zv,
                KompetenzID = kompetenz.ID,
                KompetenzEnumID = kompetenz.EnumID == null ? null : (Basiskompetenz)kompetenz.EnumID.Value,
                Header = header,
                KompetenzBezeichnung = continueHeader,
                EditHeader = editHeader,
                LeftSide = new ZvFoerderbedarfRow("Einschätzung", zv, kompetenz.ID, kompetenz.EnumID, LuvTextTypen.Einschaetzung, sg, 40, 100),
                RightSide = new ZvFoerderbedarfRow("Förderbedarf", zv, kompetenz.ID, kompetenz.EnumID, LuvTextTypen.Foerderbedarf, sg, 40, 100),
                SharedSizeGroup = sg,
                Aufgaben = aufgaben.Select(x => x.CreateRow(kompetenz.ID, kompetenz.EnumID, false)).ToList()
            });
        }
        #endregion
    }
}
