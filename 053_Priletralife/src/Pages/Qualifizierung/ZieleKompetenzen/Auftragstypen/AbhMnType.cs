/*
 * Builds the goal-agreement form fields for the AbH order type, which is available to both
 * Jobcenter and Agentur. Start and Verlauf phases add the same rows through
 * CreateStartVerlaufZvFields, while the Abschluss, task, competence and result hooks add nothing.
 * The period row is stored on the shared Zielvereinbarung, so it is created once and reused by
 * later calls.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

public class AbhMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase {
	internal override Auftragstyp AuftragstypMT => Auftragstyp.AbH;

	public override bool IsJobcenterSupported => true;
	public override bool IsAgenturSupported => true;

	/// <summary>
	/// A previous agreement is required for every phase except the start phase.
	/// </summary>
	public override bool NeedsPrevZv => !IsStartLuv;

	/// <summary>
	/// Each of the five executor groups is offered in both StartLuv and VerlaufLuv.
	/// </summary>
	internal override (AufgabenArten id, string text, Type[]? luvTypen)[] Ausführende => [
		new(AufgabenArten.Teilnehmende, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
		new(AufgabenArten.Ausbildungsbegleitende, "Ausbildungsbegleiter/-in",
			[typeof(StartLuv), typeof(VerlaufLuv)]),
		new(AufgabenArten.Sozialpädagoginnen, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
		new(AufgabenArten.Lehrkräfte, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
		new(AufgabenArten.Gemeinsam, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
	];

	/// <summary>
	/// All six base competences are required unconditionally, since every predicate returns true.
	/// </summary>
	internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen => [
		(Basiskompetenz.Schulische, "Schulische Basiskompetenzen", () => true),
		(Basiskompetenz.Personale, "Personale Kompetenzen", () => true),
		(Basiskompetenz.Methodische, "Methodische Basiskompetenzen", () => true),
		(Basiskompetenz.Sozialkommunikative, "Sozial-kommunikative Kompetenz", () => true),
		(Basiskompetenz.Berufliche, "berufliche Kenntnisse", () => true),
		(Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true),
	];

	public override void CreateStartSpecificZvFields() {
		CreateStartVerlaufZvFields();
	}

	public override void CreateVerlaufSpecificZvFields() {
		CreateStartVerlaufZvFields();
	}

	public override void CreateAbschlussSpecificZvFields() { }

	public override AufgabenData[] GetAufgaben() => [];
	public override void CreateKompetenzenFields(AufgabenData[] aufgaben) { }
	public override void CreateErgebnisFields() { }

	public void CreateStartVerlaufZvFields() {
		ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Foerderbedarf));
		ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.BezugTrp));
		ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.MassnahmeNotiz));

		// Creating the row only when missing means repeated calls reuse one instance, so
		// ZeitraumChanged is subscribed and loading started only once per agreement.
		if (zv.ZeitraumRow == null) {
			zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
			zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
			zv.ZeitraumRow.LoadAsync();
		}

		ZielvereinbarungFields.Add(zv.ZeitraumRow);
	}
}
