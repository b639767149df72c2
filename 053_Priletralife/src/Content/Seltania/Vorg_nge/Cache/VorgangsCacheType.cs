namespace Priletra.life.Content.Seltania.Vorgänge.Cache;

/// <summary>
/// Keys for cached lookups. Members have implicit sequential values starting at 0, so inserting a
/// member in the middle shifts every later value.
/// </summary>
public enum VorgangsCacheType
{
	/// <summary>
	/// Vorgangsfilter
	/// </summary>
	Vorgangsfilter,

	FilterModeValues,

	/// <summary>
	/// Mitarbeiter
	/// </summary>
	Mitarbeiter,

	/// <summary>
	/// Vorgangsstatus
	/// </summary>
	Vorgangsstatus,

	/// <summary>
	/// Datenbanknamen
	/// </summary>
	DatabaseNames,

	/// <summary>
	/// Kontakttypen
	/// </summary>
	ContactTypes,

	/// <summary>
	/// APFastSearch
	/// </summary>
	APFastSearch,

	/// <summary>
	/// Reaktionszeiten
	/// </summary>
	ReactionTimes,

	/// <summary>
	/// Bearbeitungszeiten
	/// </summary>
	TicketTimes,

	/// <summary>
	/// Name von Arbeitsschritten
	/// </summary>
	WorkstepTitles,

	/// <summary>
	/// Name von Vorgängen
	/// </summary>
	ProcessTitles,

	/// <summary>
	/// Aktive Kontakte
	/// </summary>
	ActiveCustomers
}
