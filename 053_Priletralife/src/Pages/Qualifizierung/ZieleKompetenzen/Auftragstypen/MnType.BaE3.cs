using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Images;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Reporting.Models;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
	/// <summary>
	/// Maßnahmentyp für Berufsausbildungsbegleitende Hilfen: BaE III
	/// </summary>
	public class Bae3MnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
	{
		public Bae3MnType(Zielvereinbarung zv) : base(zv)
		{
		}

		/// <summary>
		/// Kenndzeichnet eine fortgeführte Bae-3-Betreuung.
		/// </summary>
		public bool IstFortgeführteBetreuung { get; set; }

		/// <summary>
		/// Enthält die aktuelle Ausbildung des Teilnehmers.
		/// </summary>
		public BerufsdatenAusbildungen AktuelleAusbildung { get; set; }

		#region Initialisierung mit Bae-3-spezifischen Feldern
		/// <summary>
		/// Queries with its own short-lived context, which is disposed when the method ends. It
		/// needs an active registration.
		/// </summary>
		internal override async Task InitializeAsync()
		{
			await using var context = ConnectionManager.NewDataContext();

			var tn = MainModule.TeilnehmerOperations.GetActiveRegistration();
			// SingleOrDefaultAsync yields null when no current, undeleted training matches, and
			// throws if more than one does. The match accepts either the active registration's ID
			// or its participant's ID. AsNoTracking fits because the record is only read here.
			AktuelleAusbildung = await context.BerufsdatenAusbildungen
				.AsNoTracking()
				.Where(x => x.IstAktuell && !x.TechDaten.Geloescht
				   && (x.TeilnahmeverlaufID == tn.ID || x.BerufsdatenTeilnehmerID == tn.TeilnehmerID))
				.SingleOrDefaultAsync();
			// A missing training leaves the comparison false, so no training counts as no
			// continued support. This flag picks the occasion lists and goes into the print data.
			IstFortgeführteBetreuung = AktuelleAusbildung?.Ausbildungsform == (int)Raldero.Enums.Ausbildungsform.F;

			// The flag and the training are set before the base initialisation runs, so anything
			// it calls that reads them sees the loaded values.
			await base.InitializeAsync();
		}
		#endregion

		#region Basisdaten für Profil-Entität
		/// <summary>
		/// Der Maßnahmentyp des von der Zielvereinbarung unterstützten Auftrags.
		/// </summary>
		internal override Auftragstyp AuftragstypMT => Auftragstyp.BAE3Maßnahme;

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

		/// <summary>
		/// Erstellt die Liste der in einer Liste der überwiegend vermittelten Anlässe enthaltenen angeboten Anlässe.
		/// Die Basisklasse verwendet eine hardcodierte Liste. Das ist Nacharbeit üblich.
		/// Abgeleitete Klassen können diese jedoch alternativ spezifischen Nachverarbeiten.
		/// </summary>
		/// <returns>Alle Anlässe der Liste</returns>
		public override string[] GetAnlässe()
		{
			// The lists depend on both the generic LuV type and IstFortgeführteBetreuung. That
			// flag is only correct after InitializeAsync has run. Every LuV type outside Start,
			// Verlauf and Abschluss reaches the throwing default arm.
			return (typeof(TLuvType) switch
			{
				{ } t when t == typeof(StartLuv) && !IstFortgeführteBetreuung => ["Ende der Probezeit"],
				{ } t when t == typeof(StartLuv) && IstFortgeführteBetreuung => ["4 Wochen nach Beginn"],
				{ } t when t == typeof(VerlaufLuv) => ["Spätestens 4 Monate vor Abschluss des ersten Ausbildungsjahres",
												"Spätestens 4 Monate vor Abschluss des zweiten Ausbildungsjahres",
												"Spätestens 4 Monate vor Abschluss des dritten Ausbildungsjahres",
												"Sonstiger Anlass"],
				{ } t when t == typeof(AbschlussLuv) && !IstFortgeführteBetreuung => ["Übergang in betriebliche Ausbildung",
															"Reguläres Ende der Ausbildung",
															"Abbruch der Ausbildung"],
				{ } t when t == typeof(AbschlussLuv) && IstFortgeführteBetreuung => ["Übergang in betriebliche Ausbildung",
															"Reguläres Ende der Ausbildung",
															"Abbruch der Ausbildung",
															"Verbleib in betrieblicher Ausbildung ohne weiteren Förderbedarf"],
				_ => throw new ArgumentException("Dies ist eine unmögliche Exception.")
			});
		}

		/// <summary>
		/// Erstellt die Liste der möglichen Entscheidungsvorschläge.
		/// Die Standardimplementierung erzeugt eine hardkodierte Liste. Abgeleitete Klassen können diese überschreiben.
		/// </summary>
		/// <returns>Die Liste der Vorschläge.</returns>
		public override string[] GetEntscheidungsvorschläge()
		{
			// The same nine proposals are offered for every LuV type and whether or not support is
			// continued.
			return
			[
				"Verlängerung bis zum nächsten Prüfungstermin",
				"Verlängerung um ein weiteres Ausbildungsjahr",
				"Prüfung der Tatbestände",
				"Persönliches Gespräch",
				"Vorzeitige Beendigung der Maßnahme",
				"Fortsetzung der Maßnahme",
				"Verlängerung der Maßnahme",
				"Übergang in eine andere Maßnahme",
				"Übergang in fortgeführte Betreuung"
			];
		}

		#endregion

		#region Ausprägung LuV-Felder

		/// <summary>
		/// Erzeugt die für eine Start-LuV spezifischen Felder.
		/// </summary>
		public override void CreateStartSpecificZvFields()
		{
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
			// An empty array means this measure type supplies no own tasks.
			return [];
		}

		/// <summary>
		/// Erzeugt den Teil der Zielvereinbarung, der die Kompetenzfelder enthält.
		/// </summary>
		/// <param name="aufgaben">Die für diesen Teilnahmeverlauf vorhandenen aktiven Aufgaben je Ausführende.</param>
		public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
		{
			//BaE-III-Maßnamen verwenden hier die Standard-Felder, die im Wesentliche innerhalb der jeweiligen LuV-Typen ausgeprägt werden.
		}

		/// <summary>
		/// Erstellt die Felder für den Ergebnisteil der Zielvereinbarung.
		/// </summary>
		public override void CreateErgebnisFields()
		{
			//BaE-III-Maßnamen verwenden hier die Standard-Felder, die im Wesentliche innerhalb der jeweiligen LuV-Typen ausgeprägt werden.
		}
		#endregion

		#region Helferfunktionen
		public override string GetLuvPrintTitle()
		{
			string subKurzname = null;

			// Only the forms KL, KK and F get their own title prefix. Any other form, or no
			// training, leaves subKurzname null.
			var ausbildung = AktuelleAusbildung is not null
					&& (Raldero.Enums.Ausbildungsform?)AktuelleAusbildung.Ausbildungsform is Raldero.Enums.Ausbildungsform.KL or Raldero.Enums.Ausbildungsform.KK or Raldero.Enums.Ausbildungsform.F
					? AktuelleAusbildung
					: null;

			if (ausbildung is not null)
			{
				// The cast is safe to switch on because the filter above only let KL, KK or F
				// through. The switch has no default arm.
				switch ((Raldero.Enums.Ausbildungsform)ausbildung.Ausbildungsform)
				{
					case Raldero.Enums.Ausbildungsform.KK:
						subKurzname = "BaE integrativ"; break;
					case Raldero.Enums.Ausbildungsform.KL:
						subKurzname = "BaE kooperativ"; break;
					case Raldero.Enums.Ausbildungsform.F:
						subKurzname = "Fortgeführte Betreuung"; break;
				}
			}

			//Falls es das nicht gibt, wäre das ein unbehebbarer Fehler.
			var tn = MainModule.TeilnehmerOperations.GetActiveRegistration();

			// With a sub name, the title becomes e.g. "BaE kooperativ: Start-LuV". Without one,
			// the short name from the contract type of the active registration is used.
			return typeof(TLuvType) switch
			{
				{ } t when t == typeof(StartLuv) => $"{(subKurzname is not null ? $"{subKurzname}: Start-LuV" : tn.Auftrag.Typ.KurznameStartLuV)}",
				{ } t when t == typeof(VerlaufLuv) => $"{(subKurzname is not null ? $"{subKurzname}: Verlauf-LuV" : tn.Auftrag.Typ.KurznameVerlaufLuV)}",
				{ } t when t == typeof(AbschlussLuv) => $"{(subKurzname is not null ? $"{subKurzname}: Abschluss-LuV" : tn.Auftrag.Typ.KurznameAbschlussLuV)}",
				_ => throw new ArgumentException("Dies ist eine unmögliche Exception.")
			};
		}

		public override async Task PreparePrintDataAsync(ZvPrintModel printObject)
		{
			// The flag is set before the base call, so the base preparation already sees it on the
			// print model.
			printObject.IstBaeFortgeführteBetreuung = IstFortgeführteBetreuung;

			await base.PreparePrintDataAsync(printObject);
		}
		#endregion

		/// <summary>
		/// Start and Verlauf LuVs share these three note fields and the agreement period. Abschluss
		/// adds none of them.
		/// </summary>
		public void CreateStartVerlaufZvFields()
		{
			//Zielvereinbarung-Felder initialisieren
			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Notizfeld1, 22, 100));

			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Notizfeld2, 22, 100));

			this.ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.Notizfeld3, 22, 100));

			// The period row hangs on the shared agreement and is built only once. When Start and
			// Verlauf fields are created again, the existing row and its PropertyChanged handler
			// are reused, so the handler is not attached a second time.
			if (zv.ZeitraumRow == null)
			{
				zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100);
				zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
				// The load is started here but not awaited, so the row may still be loading when
				// it is added below.
				zv.ZeitraumRow.LoadAsync();
			}
			this.ZielvereinbarungFields.Add(zv.ZeitraumRow);
		}
	}
}
