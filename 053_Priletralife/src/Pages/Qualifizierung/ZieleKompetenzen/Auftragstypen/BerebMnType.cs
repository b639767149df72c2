/*
 * Defines the BEREB order type for the goal-agreement pages. It supplies the order-type value,
 * five Ausführende entries and six Kompetenzen entries, and builds the agreement fields. Both the
 * Start and Verlauf hooks call CreateStartVerlaufZvFields, which fills ZielvereinbarungFields and
 * shares the Zeitraum row stored on the Zielvereinbarung. The Abschluss, Kompetenzen and Ergebnis
 * hooks add nothing, and GetAufgaben returns no tasks.
 */
using Raldero.Types.Enums;
using Priletra.Resources;
using Priletra.life.Ziele;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
  public class BerebMnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
  {
    public BerebMnType(Zielvereinbarung zv) : base(zv) { }

    internal override Auftragstyp AuftragstypMT => Auftragstyp.BEREB;

    public override bool IsJobcenterSupported => true;

    public override bool IsAgenturSupported => true;

    /// <summary>
    /// Returns the negation of IsStartLuv: false for a start Luv and true for any other.
    /// </summary>
    public override bool NeedsPrevZv => !this.IsStartLuv;

    /// <summary>
    /// Each tuple is a performer kind, its display label and the Luv types it appears for; all five
    /// list StartLuv and VerlaufLuv.
    /// </summary>
    internal override (AufgabenArten, string, Type[])[] Ausführende =>
    [
      (AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
      (AufgabenArten.Bildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
      (AufgabenArten.SozialPaed, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
      (AufgabenArten.Lehrkraft, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
      (AufgabenArten.gemeinsam, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)]),
    ];

    /// <summary>
    /// Each predicate is a constant true, so inclusion of the six competences never depends on
    /// state.
    /// </summary>
    internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen =>
    [
      (Basiskompetenz.SchulischeBsk, "Schulische Basiskompetenzen", () => true),
      (Basiskompetenz.Personale, "Personale Kompetenzen", () => true),
      (Basiskompetenz.Methodische, "Methodische Basiskompetenzen", () => true),
      (Basiskompetenz.SozialeKommunikation, "Sozial-kommunikative Kompetenz", () => true),
      (Basiskompetenz.BeruflicheKenntnisse, "berufliche Kenntnisse", () => true),
      (Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true)
    ];

    public override void CreateStartSpecificZvFields()
    {
      this.CreateStartVerlaufZvFields();
    }

    public override void CreateVerlaufSpecificZvFields()
    {
      this.CreateStartVerlaufZvFields();
    }

    public override void CreateAbschlussSpecificZvFields()
    {
    }

    public override AufgabenData[] GetAufgaben()
    {
      // Yields an empty array rather than null, so callers see zero tasks.
      return [];
    }

    public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
    {
    }

    public override void CreateErgebnisFields()
    {
    }

    /// <summary>
    /// Adds the three content rows in fixed order and then the shared Zeitraum row as the final
    /// field.
    /// </summary>
    public void CreateStartVerlaufZvFields()
    {
      this.ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", this.zv, LuvInhaltTypen.Information, 22, 100));
      this.ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", this.zv, LuvInhaltTypen.Ziel, 22, 100));
      this.ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", this.zv, LuvInhaltTypen.Notiz, 22, 100));

      // The Zeitraum row is held by zv, so it is created once and later calls reuse it rather than
      // adding a second row and a second PropertyChanged handler.
      if (this.zv.ZeitraumRow == null)
      {
        this.zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", this.zv, "Zeitraum", 22, 100);
        // The handler is attached before LoadAsync so that change notifications raised by loading
        // are not missed.
        this.zv.ZeitraumRow.PropertyChanged += this.zv.ZeitraumChanged;
        this.zv.ZeitraumRow.LoadAsync();
      }

      // Appended on every call, whether the row is fresh or reused.
      this.ZielvereinbarungFields.Add(this.zv.ZeitraumRow);
    }
  }
}
