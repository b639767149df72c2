/*
 * Builds the form rows of a Zielvereinbarung for the Startklar order type, one method per phase.
 * The start and Verlauf builders first call CreateStartVerlaufZvFields for the shared rows and
 * then append their own rows, while the Abschluss builder adds only one result row. Rows go into
 * the inherited ZielvereinbarungFields, KompetenzenFields and ZielvereinbarungErgebnisFields
 * lists. The period row is kept on zv itself, so it is reused across calls on the same zv.
 * GetAufgaben feeds the task rows that CreateStartVerlaufZvFields attaches to each competence.
 */
namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using System.Diagnostics.CodeAnalysis;

using Raldero.Types.Enums;

public class StartklarMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv)
	where TLuvType : LuvTypeBase
{
	internal override Auftragstyp AuftragstypMT => Auftragstyp.Startklar;

	public override bool IsJobcenterSupported => true;

	public override bool IsAgenturSupported => true;

	/// <summary>
	/// Only the start LUV can be created without a previous Zielvereinbarung; Verlauf and Abschluss
	/// need one.
	/// </summary>
	public override bool NeedsPrevZv => !IsStartLuv;

	/// <summary>
	/// Each performer is bound to StartLuv only. The order of this array sets the order of the task
	/// tables in CreateStartSpecificZvFields and of the entries GetAufgaben returns.
	/// </summary>
	internal override (AufgabenArten id, string text, Type[] luvTypen)[] Ausführende =>
	[
		( AufgabenArten.Teilnehmende, "Aufgaben der teilnehmenden Person", [ typeof(StartLuv) ] ),
		( AufgabenArten.Ausbildungsbegleiter, "Ausbilderin/Ausbilder", [ typeof(StartLuv) ] ),
		( AufgabenArten.Lehrkraefte, "Lehrkraft", [ typeof(StartLuv) ] ),
		( AufgabenArten.Sozialpaedagoge, "Sozialpädagogin/Sozialpädagoge", [ typeof(StartLuv) ] ),
		( AufgabenArten.Psychologe, "Psychologin/Psychologe", [ typeof(StartLuv) ] ),
		( AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [ typeof(StartLuv) ] )
	];

	/// <summary>
	/// No base competences are declared for this order type.
	/// </summary>
	internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen => [];

	/// <summary>
	/// Picks the list of occasions by phase, checked in the order start, Verlauf, Abschluss; for
	/// example a Verlauf LUV yields three entries. If none of the three flags is set, null is
	/// returned.
	/// </summary>
	public override string[]? GetAnlässe()
	{
		if ( IsStartLuv )
        {
            return [ "Spätestens vier Wochen nach Eintritt in die Maßnahme" ];
        }
		if ( IsVerlaufLuv )
        {
            return [
				"Vierzehn Tage vor dem geplanten Teilnahmeende",
				"Maßnahmeverlängerung",
				"Sonstiger Anlass"
			];
        }
		if ( IsAbschlussLuv )
        {
            return [
				"Reguläres Ende der Maßnahme (spätestens am letzten Tag der Teilnahme)",
				"Vorzeitige Beendigung der Maßnahme (Übergang in Ausbildung/Arbeit, Abbruch)"
			];
        }

        return null!;
	}

	/// <summary>
	/// Shared rows come first. Without own competences, a header and one standalone task table per
	/// performer follow. The "Andere Aspekte" row is always added last.
	/// </summary>
	public override void CreateStartSpecificZvFields()
	{
		CreateStartVerlaufZvFields();

		if ( !HatEigeneKompetenzen )
		{
			ZielvereinbarungFields.Add( new ZvHeaderRow( "Schritte zur Zielerreichung", zv, 22, 100 ) );
			foreach ( (AufgabenArten Type, string Title, Type[] _) in Ausführende )
			{
				// Keeps only tasks of this performer that are bound to neither a competence nor an
				// alternative; for example, a Lehrkraft task with a BasiskompetenzID is left out
				// here.
				AufgabenLoadObject[] loadRows = zv.LoadAufgaben
					.Where( Aufgabe => Aufgabe.Ausfuehrender == ( int )Type &&
						Aufgabe.BasiskompetenzID == null && Aufgabe.AlternativeID == null )
					.ToArray();
				// The template load object carries the zv ID and the performer code, so a task
				// added through this table belongs to this zv and this performer.
				ZielvereinbarungFields.Add( new ZvStandAloneAufgabenTableRow( Title, zv,
					new AufgabenLoadObject { ZielvereinbarungID = zv.ID, Ausfuehrender = ( int )Type },
					loadRows, 22, 1000 )
				{
					BasiskompetenzID = 0,
					Ausführender = Type
				} );
			}
		}

		ZvInhaltRow andereAspekteRow = new( "Andere Aspekte, die einer Entscheidung bedürfen (zum Beispiel " +
				"drohender Abbruch, Teilzeit, Hinweise zu einem notwendigen Maßnahmewechsel, Maßnahmeverlängerung, " +
				"inklusive Begründung und gegebenenfalls bisher erfolgte Aktivitäten, um einen Abbruch zu vermeiden)",
			zv, LuvInhaltTypen.AndereAspekte, 100, 100 );
		ZielvereinbarungFields.Add( andereAspekteRow );
	}

	/// <summary>
	/// Verlauf adds the reachability question, its dependent rows and the "Andere Aspekte" row
	/// after the shared rows.
	/// </summary>
	public override void CreateVerlaufSpecificZvFields()
	{
		CreateStartVerlaufZvFields();
		ZielvereinbarungFields.Add( new ZvHeaderRow( "Schritte zur Zielerreichung", zv, 22, 100 ) );
		// The dependent rows are built before the switch because each option holds references to
		// them.
		ZvInhaltRow vorgesehSchritteRow = new( "Vorgesehene Schritte zur Zielerreichung", zv,
			LuvInhaltTypen.Begruendung, 100, 100 );
		ZvInhaltRow foerderbedarfeRow = new( "Bestehende Förderbedarfe", zv, LuvInhaltTypen.BestehendeFoerderbedarfe,
			100, 100 );
		ZvInhaltRow begruendungRow = new( "Begründung", zv, LuvInhaltTypen.Begruendung, 100, 100 );
		ZvInhaltRow begruendungAbbruchRow = new( "Begründung (einschließlich der bisherigen " +
				"Aktivitäten zur Vermeidung eines Abbruchs)", zv, LuvInhaltTypen.Begruendung, 100, 100 );
		ZvDateRow verlaengerungRow = new( "Verlängerung bis zum", zv, LuvInhaltTypen.VerlaengerungBis, 22, 100 );
		ZvInhaltRow empfehlungenRow = new( "Empfehlung für die nächsten Qualifizierungs- und " +
				"Eingliederungsschritte nach Maßnahmeende", zv, LuvInhaltTypen.Begruendung, 100, 100 );
		// Each option pairs a stored value with the rows tied to it. For example, value 2 is tied
		// to the extension date, the existing support needs and the planned steps.
		ZvSwitchInhaltRow erreichbarRow = new(
			"Ist das Maßnahmeziel erreichbar?", zv, LuvInhaltTypen.Erreichbar,
			[
				new( "Ja, im vorgesehenen Teilnahmezeitraum erreichbar.", 1, [ empfehlungenRow ] ),
				new( "Nein, eine Verlängerung wird als sinnvoll angesehen.", 2,
					[ verlaengerungRow, foerderbedarfeRow, vorgesehSchritteRow ] ),
				new( "Nein, eine Verlängerung wird als nicht sinnvoll angesehen.", 3, [ begruendungRow ] ),
				new( "Nein, eine vorzeitige Beendigung wird als sinnvoll angesehen.", 4, [ begruendungAbbruchRow ] )
			], 22, 100 );

		// The switch is added first, followed by each of its dependent rows in a fixed order, so
		// they are also part of the field list.
		ZielvereinbarungFields.Add( erreichbarRow );
		ZielvereinbarungFields.Add( empfehlungenRow );
		ZielvereinbarungFields.Add( verlaengerungRow );
		ZielvereinbarungFields.Add( foerderbedarfeRow );
		ZielvereinbarungFields.Add( vorgesehSchritteRow );
		ZielvereinbarungFields.Add( begruendungRow );
		ZielvereinbarungFields.Add( begruendungAbbruchRow );

		ZvInhaltRow andereAspekteRow = new( "Andere Aspekte, die einer Entscheidung bedürfen (zum Beispiel " +
				"drohender Abbruch, Teilzeit, Hinweise zu einem notwendigen Maßnahmewechsel, Maßnahmeverlängerung, " +
				"inklusive Begründung und gegebenenfalls bisher erfolgte Aktivitäten, um einen Abbruch zu vermeiden)",
			zv, LuvInhaltTypen.AndereAspekte, 100, 100 );
		ZielvereinbarungFields.Add( andereAspekteRow );
	}

	/// <summary>
	/// Abschluss adds nothing to ZielvereinbarungFields, only one result row keyed by zv.TvID.
	/// </summary>
	public override void CreateAbschlussSpecificZvFields()
	{
		ZielvereinbarungErgebnisFields.Add( new ZvErgebnisRow( "Aussagen zum Verbleib des Teilnehmers", zv, zv.TvID ) );
	}

	/// <summary>
	/// Returns one AufgabenData per performer (six) for a start LUV or when own competences exist.
	/// In every other case it returns an empty array.
	/// </summary>
	public override AufgabenData[] GetAufgaben()
	{
		List<AufgabenData> list = [];
		if ( IsStartLuv || HatEigeneKompetenzen )
		{
			list.AddRange( Ausführende.Select( Ausführender => new AufgabenData( Ausführender.text, zv,
				Ausführender.id, zv.LoadAufgaben ) ) );
		}

		return [ .. list ];
	}

	/// <summary>
	/// No competence or result fields are built by these hooks; the competence rows come from
	/// CreateStartVerlaufZvFields.
	/// </summary>
	public override void CreateKompetenzenFields( AufgabenData[] aufgaben )
	{
	}

	public override void CreateErgebnisFields()
	{
	}

	// Dynamic Start/Abschluss Methoden
	[MemberNotNull( nameof( zv.ZeitraumRow ), nameof( zv.Zeitraum ) )]
	public void CreateStartVerlaufZvFields()
	{
		ZvInhaltRow auftragRow = new( "Förderbedarf", zv, LuvInhaltTypen.Foerderbedarf, 22, 100 );
		ZielvereinbarungFields.Add( auftragRow );
		// FillWithEmptyValue looks up the row whose Art is Massnahmeziel through Single, so when
		// it runs the field list must hold exactly one such row, or it throws.
		ZvInhaltComboBoxRow zielRow = new( "Ziel (Bildungsträger)", zv, LuvInhaltTypen.Ziel,
			[
				new Tuple<string, string>( "Berufsausbildung", "Berufsausbildung" ),
				new Tuple<string, string>( "Sozialversicherungspflichtige Beschäftigung",
					"Sozialversicherungspflichtige Beschäftigung" ),
				new Tuple<string, string>( "Weiterführende berufliche Qualifizierung",
					"Weiterführende berufliche Qualifizierung" )
			], 22, 100 )
		{
			FillWithEmptyValue = () => ZielvereinbarungFields.OfType<ZvInhaltRow>()
				.Single( x => x.Art == LuvInhaltTypen.Massnahmeziel ).Value
		};
		ZielvereinbarungFields.Add( zielRow );
		ZvInhaltRow persoenlichRow = new( "Bei Ziel \"Beschäftigung\": Begründung, warum Berufsausbildung " +
				"voraussichtlich nicht erreichbar",
			zv, LuvInhaltTypen.BeiBeschaefitgungArtBegruendung, 22, 100 );
		ZielvereinbarungFields.Add( persoenlichRow );

		// The period row is created and subscribed only once per zv. Later calls reuse it, so
		// ZeitraumChanged is not attached twice.
		if ( zv.ZeitraumRow is null )
		{
			zv.ZeitraumRow = new ZvFixedZeitraumRow( "Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100 );
			zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
			zv.ZeitraumRow.LoadAsync();
		}

		ZielvereinbarungFields.Add( zv.ZeitraumRow );

		// The wording depends on the phase: the starting situation for a start LUV, the
		// development so far otherwise.
		ZvInhaltRow entwicklungsRow = new( IsStartLuv
				? "Darstellung der Ausgangssituation der teilnehmenden Person (insbesondere Auswertung der Informationen zur persönlichen Lern- und Arbeitsbiographie, persönliche, soziale, methodische " +
				  "Kompetenzen, lebenspraktische Fertigkeiten)"
				: "Darstellung der individuellen Entwicklung der teilnehmenden Person während der Maßnahme "
				  + "(persönliche, soziale, methodische Kompetenzen, lebenspraktische Fertigkeiten, Rahmenbedingungen, Ausbildungsplatzsuche, betriebliches Kurzpraktikum und so weiter)",
			zv, LuvInhaltTypen.EntwicklungsbedarfeGesamt, 100, 100 );

		ZielvereinbarungFields.Add( entwicklungsRow );

		// With own competences, a leading row holds the cross-competence tasks; without tasks it
		// is added with no header and an empty task list.
		AufgabenData[] aufgaben = GetAufgaben();
		if ( HatEigeneKompetenzen )
		{
			if ( aufgaben.Any() )
			{
				KompetenzenFields.Add( new ZvDoubleRow
				{
					Zv = zv,
					Header = "Kompetenzübergreifende Aufgaben",
					SharedSizeGroup = "SGAufgaben",
					Aufgaben = aufgaben.Select( x => x.CreateRow( null, null ) ).ToArray()
				} );
			}
			else
			{
				KompetenzenFields.Add( new ZvDoubleRow
				{
					Zv = zv,
					SharedSizeGroup = "SGAufgaben",
					Aufgaben = []
				} );
			}
		}

		// Kompetenzen
		foreach ( KompetenzPrintModel kompetenz in AnwendbareKompetenzen )
		{
			// The size group is the competence ID with a K prefix, so ID 7 gives "K7". Both side
			// rows share it.
			string sharedSizeGroup = $"K{kompetenz.ID}";
			string expanderHeader = kompetenz.Bezeichnung;
			// Only the first line of a multi-line name is used as the header, while the full name
			// is kept in KompetenzBezeichnung. For example, a name whose first line is "Personale"
			// gets "Personale - bearbeiten" as its edit header.
			string headerStart = expanderHeader.Contains( Environment.NewLine, StringComparison.Ordinal )
				? expanderHeader[ ..expanderHeader.IndexOf( Environment.NewLine, StringComparison.Ordinal ) ]
				: expanderHeader;
			string editHeader = headerStart + " - bearbeiten";

			// Each competence gets an assessment on the left, a support need on the right, and one
			// task row per AufgabenData bound to this competence's ID and enum ID.
			KompetenzenFields.Add( new ZvDoubleRow
			{
				Zv = zv,
				KompetenzID = kompetenz.ID,
				KompetenzEnumID = kompetenz.EnumID == null ? null : ( Basiskompetenz )kompetenz.EnumID.Value,
				Header = headerStart,
				KompetenzBezeichnung = expanderHeader,
				EditHeader = editHeader,
				LeftSide = new ZvFoerderbedarfRow( "Einschätzung", zv, kompetenz.ID, kompetenz.EnumID,
					LuvTextTypen.Einschaetzung, sharedSizeGroup, 40, 100 ),
				RightSide = new ZvFoerderbedarfRow( "Förderbedarf", zv, kompetenz.ID, kompetenz.EnumID,
					LuvTextTypen.Foerderbedarf, sharedSizeGroup, 40, 100 ),
				SharedSizeGroup = sharedSizeGroup,
				Aufgaben = aufgaben.Select( x => x.CreateRow( kompetenz.ID, kompetenz.EnumID ) ).ToList()
			} );
		}
	}
}
