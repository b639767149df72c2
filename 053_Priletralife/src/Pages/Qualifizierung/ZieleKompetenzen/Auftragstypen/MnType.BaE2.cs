using Raldero.Types.Enums;
using Priletra.life.Datenhaltung;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Reporting.Models;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
	/// <summary>
	/// Maßnahmentyp für Berufsausbildungsbegleitende Hilfen: BaE II
	/// </summary>
	public class Bae2MnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
	{
		public Bae2MnType(Zielvereinbarung zv) : base(zv)
		{
		}

		#region Basisdaten für Profil-Entität
		/// <summary>
		/// Der Maßnahmentyp des von der Zielvereinbarung unterstützten Auftrags.
		/// </summary>
		internal override Auftragstyp AuftragstypMT => Auftragstyp.BAE2Maßnahme;

		/// <summary>
		/// Kennzeichnet, ob Zielvereinbarungen für diese Maßnahme in Jobcenter-Trägern erlaubt sind.
		/// </summary>
		public override bool IsJobcenterSupported => true;

		/// <summary>
		/// Kennzeichnet, ob Zielvereinbarungen für diese Maßnahme für Teilnehmende in einer Agenturfinanzierung erlaubt sind.
		/// </summary>
		public override bool IsAgenturSupported => true;

		/// <summary>
		/// Kennzeichnet, ob ein Vorgänger-Zielvereinbarung benötigt wird.
		/// Nur Start-Zielvereinbarungen benötigen keinen Vorgänger.
		/// </summary>
		public override bool NeedsPrevZv => !IsStartLuv;

		/// <summary>
		/// Liefert die Namen der Ausführenden, also der Teilnehmer/-innen, 
		/// der Lehrkräfte und weiterer Funktionsgruppen (Dozent/-innen etc.) 
		/// sowie der aktiven/inaktiven Aufgabentypen im Auftrag, gruppiert nach Funktionsgruppen.
		/// </summary>
		internal override (AufgabenArten id, string text, System.Type[] luvTypen)[] Ausführende =>
		[
			(AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
			(AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
			(AufgabenArten.Sozialpädagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
			(AufgabenArten.Lehrkräfte, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
			(AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
		];

		/// <summary>
		/// Liefert die aktiven und inaktiven Basiskompetenzen im Auftrag.
		/// </summary>
		internal override (Basiskompetenz id, string text, System.Func<bool> istErforderlich)[] Kompetenzen =>
		[
			(Basiskompetenz.SchulischeBasiskompetenzen, "Schulische Basiskompetenzen", () => true),
			(Basiskompetenz.Personale, "Personale Kompetenzen", () => true),
			(Basiskompetenz.Methodische, "Methodische Basiskompetenzen", () => true),
			(Basiskompetenz.SozialKommunikative, "Sozial-kommunikative Kompetenz", () => true),
			(Basiskompetenz.Fachlich, "berufliche Kenntnisse", () => true),
			(Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true)
		];

		#endregion

		#region Ausprägung LuV-Felder

		/// <summary>
		/// Erzeugt die für eine Start-LuV spezifischen Felder.
		/// </summary>
		public override void CreateStartSpecificZvFields()
		{
			// Start and Verlauf fields are identical for this measure type.
			CreateStartVerlaufZvFields();
		}

		/// <summary>
		/// Erzeugt die für eine Verlauf-LuV spezifischen Felder.
		/// </summary>
		public override void CreateVerlaufSpecificZvFields()
		{
			CreateStartVerlaufZvFields();
		}

		/// <summary>
		/// Erzeugt die für eine Abschluss-LuV spezifischen Felder.
		/// </summary>
		public override void CreateAbschlussSpecificZvFields()
		{
			//Keine
		}

		#endregion

		#region Ausprägung der EKOKO-Felder

		/// <summary>
		/// Liefert alle Aufgaben für den Teilnahmeverlauf.
		/// </summary>
		/// <returns>Array der Aufgaben</returns>
		public override AufgabenData[] GetAufgaben()
		{
			// An empty array means this measure type supplies no own tasks for the participation
			// history.
			return [];
		}

		/// <summary>
		/// Erzeugt den Teil der Zielvereinbarung, der die Kompetenzfelder enthält.
		/// </summary>
		/// <param name="aufgaben">Die für diesen Teilnahmeverlauf vorhandenen aktiven Aufgaben je Ausführende.</param>
		public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
		{
			//BaE-II-Maßnamen verwenden hier die Standard-Felder, die im Wesentliche innerhalb der jeweiligen LuV-Typen ausgeprägt werden.
		}

		/// <summary>
		/// Erstellt die Felder für den Ergebnisteil der Zielvereinbarung.
		/// </summary>
		public override void CreateErgebnisFields()
		{
			//BaE-II-Maßnamen verwenden hier die Standard-Felder, die im Wesentliche innerhalb der jeweiligen LuV-Typen ausgeprägt werden.
		}

		#endregion

		/// <summary>
		/// Start and Verlauf LuVs share these fields: three note fields, 1 to 3, and the agreement
		/// period. Abschluss LuVs get none of them.
		/// </summary>
		public void CreateStartVerlaufZvFields()
		{
			//Zielvereinbarung-Felder initialisieren
			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Notizfeld1, 22, 100));

			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Notizfeld2, 22, 100));

			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.Notizfeld3, 22, 100));

			// The period row belongs to the agreement, not to this type. It is built only once, so
			// repeated Start or Verlauf field creation reuses the row and its single
			// PropertyChanged subscription.
			if (zv.ZeitraumRow == null)
			{
				zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100);
				zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
				// The load is started without awaiting it. The row is added to the fields while it
				// may still be loading.
				zv.ZeitraumRow.LoadAsync();
			}
			// The row is added every time, whether it is new or already existed.
			this.ZielvereinbarungFields.Add(zv.ZeitraumRow);
		}
	}
}
