/*
 * Defines a simpler order type than AsaMnType. Start and Verlauf add the same agreement rows plus
 * the shared Zeitraum row, with no competence section, no tasks and no after-agreement block.
 * Abschluss adds nothing. Every listed competence applies unconditionally, and each LuV other than
 * a start one needs a previous agreement.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using ValueType = (Raldero.Types.Enums.AufgabenArten id, string text, System.Type[] luvTypen);
using KompetenzType = (Raldero.Types.Enums.Basiskompetenz id, string text, System.Func<bool> istErforderlich);

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

public class Bae1MnType<TLuvType>(Ziele.Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
{
    internal override Auftragstyp AuftragstypMT => Auftragstyp.KooperatiVersorg;
    public override bool IsJobcenterSupported => true;
    public override bool IsAgenturSupported => true;
    public override bool NeedsPrevZv => !IsStartLuv;

    internal override ValueType[] Ausführende =>
    [
        new(AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Sozialpaedagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Lehrkraefte, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
    ];

    /// <summary>
    /// Every condition returns true, so each competence applies in every LuV phase.
    /// </summary>
    internal override KompetenzType[] Kompetenzen =>
    [
        new(Basiskompetenz.SchulischeBaskomp, "Schulische Basiskompetenzen", () => true),
        new(Basiskompetenz.PersonaleKomp, "Personale Kompetenzen", () => true),
        new(Basiskompetenz.MethodischeBaskomp, "Methodische Basiskompetenzen", () => true),
        new(Basiskompetenz.SozialKommunikativeKomp, "Sozial-kommunikative Kompetenz", () => true),
        new(Basiskompetenz.Rahmenbedingungen, "berufliche Kenntnisse", () => true),
        new(Basiskompetenz.Arbeitshaltung, "Arbeitsverhalten", () => true)
    ];

    /// <summary>
    /// Start and Verlauf produce identical fields.
    /// </summary>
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
    /// <summary>
    /// Always an empty array, so this type supplies no task data.
    /// </summary>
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

    /// <summary>
    /// Adds three content rows and the shared Zeitraum row to ZielvereinbarungFields; unlike
    /// AsaMnType it builds no competence rows.
    /// </summary>
    public void CreateStartVerlaufZvFields()
    {
        // Add additional fields
        ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Erlaeuterungen));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Probezeit));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.NotizZiel));
        // The Zeitraum row is created once on zv and its handler is attached only then, so
        // repeated calls reuse it. LoadAsync is not awaited, so the row is added while loading may
        // still be running.
        if (zv.ZeitraumRow == null)
        {
            zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
            zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
            zv.ZeitraumRow.LoadAsync();
        }

        ZielvereinbarungFields.Add(zv.ZeitraumRow);
    }
}
