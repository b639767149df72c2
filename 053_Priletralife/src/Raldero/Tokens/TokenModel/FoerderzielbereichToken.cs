using static Priletra.common.MainClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Attributes;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Ziele;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Registers this type as a report data type with display, plural and singular names; the
/// description marks it as context-bound, so it only yields data after LoadData has run for a
/// participation record.
/// </summary>
[DataType("Erfasste Förderzielbereiche", "Förderzielbereiche", "Förderzielbereich")]
[Description("Ermöglicht den Zugriff auf die Daten aus der Förderzielbereichserfassung. " + "Der Platzhalter ist kontextbezogen.")]


public class FörderzielbereicheToken : TokenBase, IExternalFörderzielbereicheToken
{
	/// <summary>
	/// Stays null until LoadData runs; Standard and the single-area properties enumerate it, so
	/// reading them earlier throws instead of returning an empty result.
	/// </summary>
	private IEnumerable<FörderzielbereichKompaktViewModel> data;

	/// <summary>
	/// Die Standardausgabe dieses Tokens enthält eine Auflistung aller Förderzielbereiche für einen Förderzieleplan.
	/// </summary>
	private ListToken<FörderzielbereichToken> _Standard;

	/// <summary>
	/// Gibt die Art des primären Schlüssels des Token an. Beim FoerderzielbereicheToken muss der
	/// Typ Long konvertierbar sein.
	/// </summary>
	[DontShowInReport]
	public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Zielvereinbarung;

	/// <summary>
	/// Erstellt eine neue Instanz.
	/// </summary>
	/// <param name="Tokenizer">Erforderlich, da die Geschäftslogik benötigt wird.</param>
	public FörderzielbereicheToken(Tokenizer Tokenizer)
		: base(Tokenizer)
	{
	}

	/// <summary>
	/// Die Standardausgabe dieses Tokens enthält eine Auflistung aller Förderzielbereiche für einen Förderzieleplan.
	/// </summary>
	[Description("Beinhaltet alle Förderzielbereiche.")]
	public ListToken<FörderzielbereichToken> Standard =>
		_Standard ?? (_Standard = new ListToken<FörderzielbereichToken>(Tokenizer, data
			.Select(x => new FörderzielbereichToken(Tokenizer, x))
			.ToArray()));

	/// <summary>
	/// Der FördezielbereichsToken auf Grundkompetenzen.
	/// </summary>
	[Description("Beinhaltet den Förderzielbereich für Grundkompetenzen.")]
	public FörderzielbereichToken Grundkompetenzen =>
		new FörderzielbereichToken(Tokenizer, data.FirstOrDefault(x => x.IsGrundkompetenz));

	/// <summary>
	/// Der BerufswahlToken.
	/// </summary>
	[Description("Beinhaltet den Förderzielbereich für Berufsorientierung/Berufswahl.")]
	public FörderzielbereichToken Berufswahl =>
		new FörderzielbereichToken(Tokenizer, data.FirstOrDefault(x => x.IsBerufswahl));

	/// <summary>
	/// Der BeruflicheGrundfähigkeitenToken.
	/// </summary>
	[Description("Beinhaltet den Förderzielbereich für Berufliche Grundfähigkeiten.")]
	public FörderzielbereichToken BeruflicheGrundfähigkeiten =>
		new FörderzielbereichToken(Tokenizer, data.FirstOrDefault(x => x.IsBeruflicheGrundfähigkeiten));

	/// <summary>
	/// Der BerufsqualifizierungToken.
	/// </summary>
	[Description("Beinhaltet den Förderzielbereich für Berufsspezifische Qualifizierung.")]
	public FörderzielbereichToken Berufsqualifizierung =>
		new FörderzielbereichToken(Tokenizer, data.FirstOrDefault(x => x.IsBerufsQualifizierung));

	/// <summary>
	/// Der HauptschulabschlussToken.
	/// </summary>
	[Description("Beinhaltet den Förderzielbereich für Erwerb Hauptschulabschluss.")]
	public FörderzielbereichToken HSA =>
		new FörderzielbereichToken(Tokenizer, data.FirstOrDefault(x => x.IsErwerbHauptschulabschluss));
    /// <summary>
    /// The attribute stands before the doc comment, so the summary is not attached as XML
    /// documentation to this member.
    /// </summary>
    [DontShowInReport]
    /// <summary>
    /// Gibt den Namen des zugehörigen Primärtoken zurück.
    /// </summary>
    public override string PrimaryTokenname => "Fzb";

	/// <summary>
	/// True so the tokenizer calls LoadData with the primary key before the token is read.
	/// </summary>
	[DontShowInReport]
	public override bool SupportsLoadData => true;

	/// <summary>
	/// Not a root token; it is only reached through a parent token that supplies the participation
	/// key.
	/// </summary>
	[DontShowInReport]
	public override bool IsRootToken => false;

	/// <summary>
	/// Laden der Tokendaten für einen Primärschlüssel (Teilnahmeverlauf).
	/// </summary>
	public override async Task LoadData(object PrimaryKey)
	{
		// The key must be set before the query, because the filter reads PrimaryKeyInt, which is
		// derived from it.
		this.PrimaryKey = PrimaryKey;
		// The context is disposed at the end of the method; this is fine because the rows are
		// materialized with ToArrayAsync and AsNoTracking before grouping.
		using var dataContext = ConnectionManager.NewDataContext();
        // Only entries of this participation that are visible and not marked deleted are loaded;
        // grouping by Thema then runs in memory, so for example five rows over two topics yield
        // two compact view models.
        data = (await dataContext.MassnahmeplanungTn
				.AsNoTracking()
                .Where(x =>
						x.TeilnahmeverlaufID == this.PrimaryKeyInt &&
						x.LuvSichtbar &&
						!x.TechDaten.Geloescht)
				.ToArrayAsync())
			.GroupBy(x => x.Thema)
			.Select(x => new FörderzielbereichKompaktViewModel(x.Key,
				x.Select(y => new FörderzielbereichViewModel(y,true))
					.ToArray(),true)).ToArray();
	}

	/// <summary>
	/// Gibt eine Stringrepräsentation des Tokens zurück.
	/// </summary>
	public override string ToString()
		=> $"Förderzielbereiche: {Standard?.Count().SelectCase("keine Einträge", "ein Eintrag", "{} Einträge") ?? "unbekannte Anzahl Einträge"}";

	/// <summary>
	/// Explicit interface implementation that exposes the same key as the base class to callers
	/// holding only IExternalToken.
	/// </summary>
	object IExternalToken.PrimaryKey => base.PrimaryKey;
}
