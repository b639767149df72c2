/*
 * Defines the ÜB measure type for goal agreements. It sets which Auftragstyp it maps to and that
 * job centre and agency cases support it. It also gives the heading texts, the roles that carry
 * tasks and the six base competencies. Start and Verlauf agreements get the same fields from
 * CreateStartVerlaufZvFields. The Abschluss, competence and result steps add nothing, and
 * GetAufgaben returns an empty array.
 */
using System;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

/// <summary>
/// Klasse für Zielvereinbarung/Training der Maßnahmetype ÜB
/// </summary>
public class UbMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
{
    internal override Auftragstyp AuftragstypMT => Auftragstyp.ÜberbetrieblichePraktika;
    public override bool IsJobcenterSupported => true;
    public override bool IsAgenturSupported => true;

    /// <summary>
    /// Every agreement except the start one requires a preceding agreement.
    /// </summary>
    public override bool NeedsPrevZv => !IsStartLuv;

    /// <summary>
    /// The first column gets the plain heading, and the last gets the end-of-measure heading only
    /// in an Abschluss LuV. Example: isFirst false, isLast true and no Abschluss LuV gives the
    /// interim heading.
    /// </summary>
    public override string GetEinschätzungTitle(bool isFirst, bool isLast, bool isCurrent)
    {
        if (isFirst)
            return "Einschätzung";
        return isLast && IsAbschlussLuv ? "Einschätzung zum Maßnahmeende (unter Berücksichtigung des Teilhabeziels)" : "Einschätzung zum bisherigen Unterstützungsbedarf/ Qualifizierungsziel";
    }

    public override string GetFörderbedarfTitle(bool isFirst, bool isLast, bool isCurrent)
    {
        if (isFirst)
            return "Aktueller Unterstützungs-/Qualifizierungsbedarf";
        return isLast ? "Aktueller Unterstützungsbedarf, aktuelles Qualifizierungs- bzw. Teilhabeziel" : "Aktueller/-s Unterstützungsbedarf/Qualifizierungsziel";
    }

    /// <summary>
    /// Each role may appear in StartLuv and VerlaufLuv only; the array is built anew on every read.
    /// </summary>
    internal override (AufgabenArten id, string text, Type[] luvTypen)[] Ausführende =>
    [
        (AufgabenArten.Member, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        (AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        (AufgabenArten.SozialArbeiter, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        (AufgabenArten.Ausbilder, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
        (AufgabenArten.GemeinsameAufgabe, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
    ];

    /// <summary>
    /// All six competencies are required for this type in every case.
    /// </summary>
    internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen =>
    [
        (Basiskompetenz.Schulische, "Schulische Basiskompetenzen", () => true),
        (Basiskompetenz.Personale, "Personale Kompetenzen", () => true),
        (Basiskompetenz.MethodischeBask, "Methodische Basiskompetenzen", () => true),
        (Basiskompetenz.Sozialkompetenz, "Sozial-kommunikative Kompetenz", () => true),
        (Basiskompetenz.BerufKenntnisse, "berufliche Kenntnisse", () => true),
        (Basiskompetenz.ArbVerhalten, "Arbeitsverhalten", () => true)
    ];

    public override void CreateStartSpecificZvFields()
    {
        CreateStartVerlaufZvFields();
    }

    public override void CreateVerlaufSpecificZvFields()
    {
        CreateStartVerlaufZvFields();
    }

    public override void CreateAbschlussSpecificZvFields()
    {
    }

    public override AufgabenData[] GetAufgaben()
    {
        return [];
    }

    public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
    {
    }

    public override void CreateErgebnisFields()
    {
    }

    public void CreateStartVerlaufZvFields()
    {
        ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Förderbedarf, 22));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Ziel, 22));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.Notiz, 22));

        // The period row is cached on the agreement, so it is created, subscribed to
        // ZeitraumChanged and loaded once. Later calls reuse it instead of adding a second
        // handler.
        if (zv.ZeitraumRow == null)
        {
            zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22);
            zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
            // LoadAsync is started here and not awaited.
            zv.ZeitraumRow.LoadAsync();
        }
        ZielvereinbarungFields.Add(zv.ZeitraumRow);
    }
}
