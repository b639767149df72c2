// The values of this enum are those of the data service client (023); the data layer maps the
// same column to it.
namespace Raldero.Enums
{
	/// <summary>
	/// Formen der Ausbildung: schulisch, betrieblich, kooperativ oder integrativ.
	/// </summary>
	public enum Ausbildungsform
	{
		
		/// <summary>
		/// betrieblich
		/// </summary>
		Beruflich = 0,
		
		/// <summary>
		/// schulisch
		/// </summary>
		Schulisch = 1,
		
		/// <summary>
		/// integrativ
		/// </summary>
		Integrativ = 2,
		
		/// <summary>
		/// kooperativ
		/// </summary>
		Kooperativ = 3,
		
		/// <summary>
		/// Einstiegsqualifizierung
		/// </summary>
		Einstiegsqualifizierung = 4,
		
		/// <summary>
		/// Ausbildung nach § 76 BBiG mit kooperativer und ergänzender betrieblicher Ausbildung
		/// </summary>
		VAmBbetriebsnah = 5,
		
		/// <summary>
		/// betrieblich begleitet
		/// </summary>
		Betrieblichbegleitet = 6,
	}
}
