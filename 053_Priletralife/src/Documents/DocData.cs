namespace Priletra.life.Documents;

/// <summary>
/// Definiert Typen von Daten, welche beim Erstellen von Dokumenten zur Verfügung stehen sollen.
/// </summary>
public enum DocData
{
	/// <summary>
	/// Die aktuelle Person.
	/// </summary>
	ActualPerson,
	/// <summary>
	/// Die aktuell gefilterte Liste der Personen.
	/// </summary>
	FilteredPersons,
	/// <summary>
	/// Der aktuell geöffnete Auftrag.
	/// </summary>
	ActualOrder,
	/// <summary>
	/// Ein anderer Auftrag.
	/// </summary>
	OtherOrder,
	/// <summary>
	/// Der aktuell geöffnete Kunde.
	/// </summary>
	Client,
	/// <summary>
	/// Der aktuell geöffnete Kontakt.
	/// </summary>
	Contact,
	/// <summary>
	/// Kontaktansprechpartner.
	/// </summary>
	ContactAp
}
