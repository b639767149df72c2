// The values of this enum are those of the data service client (023); the data layer maps the
// same column to it.
namespace Raldero.Enums
{
	/// <summary>
	/// Besonderheiten bei der Organisation der Bildungseinrichtung.
	/// </summary>
	public enum BildungOrganisationsform
	{
		
		/// <summary>
		/// Staatliche Bildungseinrichtung
		/// </summary>
		StaatlicheBildungseinrichtung = 1,
		
		/// <summary>
		/// Private Bildungseinrichtung
		/// </summary>
		PrivateBildungseinrichtung = 2,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft der Industrie- und Handelskammern.
		/// </summary>
		BildungseinrichtungIndustrieHandelskammern = 3,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft der Handwerkskammern.
		/// </summary>
		BildungseinrichtungHandwerkskammern = 4,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft sonstiger Kammern.
		/// </summary>
		BildungseinrichtungSonstigerKammern = 5,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft von Arbeitgeber- und Wirtschaftsfachverbänden sowie von
		/// einzelnen Unternehmen oder Unternehmensverbänden/-gruppen.
		/// </summary>
		BildungseinrichtungWirtschaftFachverbände = 6,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft von Arbeitnehmerorganisationen.
		/// </summary>
		BildungseinrichtungArbeitnehmerorganisationenGewerkschaften = 7,
		
		/// <summary>
		/// Bildungseinrichtung in Trägerschaft von sozialen und kirchlichen Trägern.
		/// </summary>
		BildungseinrichtungSozialenWohlfahrtKirchen = 8,
	}
}
