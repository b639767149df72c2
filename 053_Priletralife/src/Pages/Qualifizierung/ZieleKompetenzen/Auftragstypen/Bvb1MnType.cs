/*
 * Defines the BVB_I order type for the goal-agreement pages. It supplies seven Ausführende
 * entries, among them Coaching and Psychologe, and six Kompetenzen entries, in which Fachkompetenz
 * takes the place of berufliche Kenntnisse. Start and Verlauf both build their fields through
 * CreateStartVerlaufZvFields, which reuses the Zeitraum row stored on the Zielvereinbarung. The
 * remaining hooks add nothing. Bvb2MnType inherits all of this and changes only the order-type
 * value.
 */
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.Resources;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Priletra.life.Components;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
  public class Bvb1MnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
  {
    public Bvb1MnType(Zielvereinbarung zv) : base(zv) { }

    /// <summary>
    /// Virtual override, so Bvb2MnType can replace this value while keeping every other member.
    /// </summary>
    internal override Auftragstyp AuftragstypMT => Auftragstyp.BVB_I;
    
    public override bool IsJobcenterSupported => true;

    public override bool IsAgenturSupported => true;

    /// <summary>
    /// False for a start Luv and true otherwise.
    /// </summary>
    public override bool NeedsPrevZv => !this.IsStartLuv;

    /// <summary>
    /// Each tuple holds a performer kind, its label and the Luv types it applies to. The list has
    /// seven entries, each limited to StartLuv and VerlaufLuv.
    /// </summary>
    internal override (AufgabenArten, string, Type[])[] Ausführende =>
    [
      (AufgabenArten.Teilnehmer, "Aufgaben der teilnehmenden Person", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.Coaching, "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.Bildungsbegleiter, "Ausbilderin/ Ausbilder", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.Lehrkraft, "Lehrkraft", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.SozialPaed, "Sozialpädagogin/ Sozialpädagoge", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.Psychologe, "Psychologin/ Psychologe", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
      (AufgabenArten.gemeinsam, "Gemeinsame Aufgaben", new[] { typeof(StartLuv), typeof(VerlaufLuv) }),
    ];

    /// <summary>
    /// All six predicates return true, so no entry depends on runtime state.
    /// </summary>
    internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen =>
    [
      (Basiskompetenz.SchulischeBsk, "Schulische Basiskompetenzen", () => true),
      (Basiskompetenz.Personale, "Personale Kompetenzen", () => true),
      (Basiskompetenz.Methodische, "Methodische Basiskompetenzen", () => true),
      (Basiskompetenz.SozialeKommunikation, "Sozial-kommunikative Kompetenz", () => true),
      (Basiskompetenz.Fachkompetenz, "fachliche Basiskompetenzen / Ergebnis der Erprobung in den Berufsfeldern", () => true),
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
      // Returns an empty array, not null, so callers iterate over no tasks.
      return [];
    }

    public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
    {
    }

    public override void CreateErgebnisFields()
    {
    }

    /// <summary>
    /// Uses the same order and row sizes as the other order types, but with BVB-specific labels for
    /// the goal and the note rows.
    /// </summary>
    public void CreateStartVerlaufZvFields()
    {
      this.ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", this.zv, LuvInhaltTypen.Information, 22, 100));
      this.ZielvereinbarungFields.Add(new ZvInhaltRow("Eingliederungsziel ((Ausbildungs-)Zielberuf und ggf. Alternativen)", this.zv, LuvInhaltTypen.Ziel, 22, 100));
      this.ZielvereinbarungFields.Add(new ZvInhaltRow(@"Erläuterung bei Zielsetzung ""Beschäftigung""", this.zv, LuvInhaltTypen.Notiz, 22, 100));

      // The Zeitraum row is stored on zv and created only if missing, so Start and Verlauf calls
      // share one instance and one PropertyChanged subscription.
      if (this.zv.ZeitraumRow == null)
      {
        this.zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", this.zv, "Zeitraum", 22, 100);
        // Subscribing before LoadAsync lets zv.ZeitraumChanged receive any change raised during
        // loading.
        this.zv.ZeitraumRow.PropertyChanged += this.zv.ZeitraumChanged;
        this.zv.ZeitraumRow.LoadAsync();
      }

      // Added on every call, so the Zeitraum row always comes after the three content rows.
      this.ZielvereinbarungFields.Add(this.zv.ZeitraumRow);
    }

  }

}
