/*
 * Builds the form rows of a Zielvereinbarung for the Thb order type. The start, Verlauf and
 * Abschluss phases all delegate to one method, which adds three text rows and the period row
 * stored on zv. No tasks are produced, and the competence and result hooks add nothing. All six
 * base competences are declared with a predicate that always returns true.
 */
namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using System.Diagnostics.CodeAnalysis;

using Raldero.Types.Enums;

/// <summary>
/// The optional module number from the constructor is stored in a settable property and defaults to
/// null.
/// </summary>
public class ThbMnType<TLuvType>( Zielvereinbarung zv, int? ModuleNumber = null ) : MnTypeBase<TLuvType>( zv )
	where TLuvType : LuvTypeBase
{
	public int? ModuleNumber { get; set; } = ModuleNumber;

	internal override Auftragstyp AuftragstypMT => Auftragstyp.Thb;

	public override bool IsJobcenterSupported => true;

	public override bool IsAgenturSupported => true;

	/// <summary>
	/// Only the start LUV can be created without a previous Zielvereinbarung.
	/// </summary>
	public override bool NeedsPrevZv => !IsStartLuv;

	/// <summary>
	/// Every performer applies to both StartLuv and VerlaufLuv.
	/// </summary>
	internal override (AufgabenArten id, string text, Type[] luvTypen)[] Ausführende =>
	[
		( AufgabenArten.Teilnehmende, "Teilnehmer/-in", [ typeof(StartLuv), typeof(VerlaufLuv) ] ),
		( AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [ typeof(StartLuv), typeof(VerlaufLuv) ] ),
		( AufgabenArten.Sozialpaedagoge, "Sozialpädagoge/-in", [ typeof(StartLuv), typeof(VerlaufLuv) ] ),
		( AufgabenArten.Lehrkraefte, "Lehrkräfte", [ typeof(StartLuv), typeof(VerlaufLuv) ] ),
		( AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [ typeof(StartLuv), typeof(VerlaufLuv) ] )
	];

	/// <summary>
	/// Every predicate returns true, so all six competences count as required whatever the state.
	/// </summary>
	internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen =>
	[
		( Basiskompetenz.Schulische, "Schulische Basiskompetenzen", () => true ),
		( Basiskompetenz.Personale, "Personale Kompetenzen", () => true ),
		( Basiskompetenz.Methodische, "Methodische Basiskompetenzen", () => true ),
		( Basiskompetenz.SozialKommunikative, "Sozial-kommunikative Kompetenz", () => true ),
		( Basiskompetenz.Berufliche, "berufliche Kenntnisse", () => true ),
		( Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true )
	];

	public override void CreateStartSpecificZvFields()
	{
		CreateStartVerlaufAbschlussZvFields();
	}

	public override void CreateVerlaufSpecificZvFields()
	{
		CreateStartVerlaufAbschlussZvFields();
	}

	public override void CreateAbschlussSpecificZvFields()
	{
		CreateStartVerlaufAbschlussZvFields();
	}

	/// <summary>
	/// No tasks exist for this type, so callers get an empty array.
	/// </summary>
	public override AufgabenData[] GetAufgaben()
	{
		return [];
	}

	public override void CreateKompetenzenFields( AufgabenData[] aufgaben )
	{
	}

	public override void CreateErgebnisFields()
	{
	}

	// Dynamic Start/Abschluss Methoden
	[MemberNotNull( nameof( zv.ZeitraumRow ), nameof( zv.Zeitraum ) )]
	public void CreateStartVerlaufAbschlussZvFields()
	{
		ZielvereinbarungFields.Add( new ZvInhaltRow( "Förderbedarf", zv, LuvInhaltTypen.Foerderbedarf, 22, 100 ) );
		ZielvereinbarungFields.Add( new ZvInhaltRow( "Ziel (Bildungsträger)", zv, LuvInhaltTypen.Ziel, 22, 100 ) );
		// The note is stored under the BeiBeschaefitgungArtBegruendung content type.
		ZielvereinbarungFields.Add( new ZvInhaltRow( "Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.BeiBeschaefitgungArtBegruendung, 22, 100 ) );
		// The period row is created and subscribed only once per zv and reused on later calls, so
		// the change handler is not attached twice.
		if ( zv.ZeitraumRow is null )
		{
			zv.ZeitraumRow = new ZvFixedZeitraumRow( "Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100 );
			zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
			zv.ZeitraumRow.LoadAsync();
		}

		ZielvereinbarungFields.Add( zv.ZeitraumRow );
	}
}
