#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	/// <summary>
	/// Sonstiges is 99, leaving the gap after Unfallkosten (7) for further kinds.
	/// </summary>
	public enum Fahrtkostenarten
	{
		
		/// <summary>
		/// Kraftfahrzeug
		/// </summary>
		Kraftfahrzeug = 0,
		
		/// <summary>
		/// Öffentliche Verkehrsmittel
		/// </summary>
		ÖffentlicheVerkehrsmittel = 1,
		
		/// <summary>
		/// Fahrrad
		/// </summary>
		Fahrrad = 2,
		
		/// <summary>
		/// Taxi
		/// </summary>
		Taxi = 3,
		
		/// <summary>
		/// Ambulanz
		/// </summary>
		Ambulanz = 4,
		
		/// <summary>
		/// Gepäck
		/// </summary>
		Gepäck = 5,
		
		/// <summary>
		/// Maut/Parken
		/// </summary>
		MautParken = 6,
		
		/// <summary>
		/// Unfallkosten
		/// </summary>
		Unfallkosten = 7,
		
		/// <summary>
		/// Sonstiges
		/// </summary>
		Sonstiges = 99,
	}
}
#pragma warning restore 1591
