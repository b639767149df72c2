// The values of this enum are those of the data service client (023); the data layer maps the
// same column to it.
namespace Raldero.Enums
{
	/// <summary>
	/// Gesellschaftsform des Betriebes
	/// </summary>
	public enum Gesellschaftsform
	{
		
		/// <summary>
		/// Einzelunternehmen
		/// </summary>
		Einzelunternehmen = 10,
		
		/// <summary>
		/// Stille Gesellschaft
		/// </summary>
		StilleGesellschaft = 20,
		
		/// <summary>
		/// Offene Handelsgesellschaft (OHG)
		/// </summary>
		OHG = 30,
		
		/// <summary>
		/// Kommanditgesellschaft (KG)
		/// </summary>
		KG = 40,
		
		/// <summary>
		/// GbR
		/// </summary>
		GbR = 50,
		
		/// <summary>
		/// Gemeinnützige GmbH & Co. KG
		/// </summary>
		gGmbHCoKG = 60,
		
		/// <summary>
		/// Gemeinnützige GmbH & Co. OHG
		/// </summary>
		gGmbHCoOHG = 61,
		
		/// <summary>
		/// AG & Co. KG
		/// </summary>
		AGCoKG = 62,
		
		/// <summary>
		/// AG & Co. OHG
		/// </summary>
		AGCoOHG = 63,
		
		/// <summary>
		/// Ltd. & Co. KG
		/// </summary>
		LtdCoKG = 64,
		
		/// <summary>
		/// Stiftung & Co. KG
		/// </summary>
		StiftungCoKG = 65,
		
		/// <summary>
		/// Stiftung  gemeinnützige GmbH & Co. KG
		/// </summary>
		StiftungGmbHCoKG = 66,
		
		/// <summary>
		/// UG & Co KG
		/// </summary>
		UGCoKG = 67,
		
		/// <summary>
		/// Partenreederei
		/// </summary>
		Partenreederei = 80,
		
		/// <summary>
		/// Partnerschaft
		/// </summary>
		Partnerschaft = 90,
		
		/// <summary>
		/// Partnerschaftsgesellschaft mit beschränkter Berufshaftung
		/// </summary>
		PartGmbB = 91,
		
		/// <summary>
		/// EWIV
		/// </summary>
		EWIV = 100,
		
		/// <summary>
		/// Societas Unius Personae (SUP)
		/// </summary>
		SUP = 101,
		
		/// <summary>
		/// Aktiengesellschaft (AG)
		/// </summary>
		AG = 200,
		
		/// <summary>
		/// Gemeinwohlorientierte Aktiengesellschaft (gAG)
		/// </summary>
		gAG = 201,
		
		/// <summary>
		/// KGaA
		/// </summary>
		KGaA = 202,
		
		/// <summary>
		/// Investment-AG
		/// </summary>
		InvAG = 203,
		
		/// <summary>
		/// AG & Co. KGaA
		/// </summary>
		AGCoKGaA = 210,
		
		/// <summary>
		/// Europäische Aktiengesellschaft (SE)
		/// </summary>
		SE = 211,
		
		/// <summary>
		/// SE & Co. KGaA
		/// </summary>
		SECoKGaA = 212,
		
		/// <summary>
		/// Gesellschaft mit beschränkter Haftung (GmbH)
		/// </summary>
		GmbH = 220,
		
		/// <summary>
		/// Gemeinnützige GmbH
		/// </summary>
		gGmbH = 221,
		
		/// <summary>
		/// Gemeinnützige GmbH & Co. KGaA
		/// </summary>
		gGmbHCoKGaA = 222,
		
		/// <summary>
		/// Genossenschaft (eG)
		/// </summary>
		eG = 230,
		
		/// <summary>
		/// Stiftung & Co. KGaA
		/// </summary>
		StiftungCoKGaA = 240,
		
		/// <summary>
		/// REIT-AG
		/// </summary>
		REIT = 250,
		
		/// <summary>
		/// UG (haftungsbeschränkt)
		/// </summary>
		UG = 260,
		
		/// <summary>
		/// Anstalt des öffentlichen Rechts (AöR)
		/// </summary>
		AöR = 300,
		
		/// <summary>
		/// Verein
		/// </summary>
		eV = 310,
		
		/// <summary>
		/// Körperschaft des öffentlichen Rechts
		/// </summary>
		KöR = 320,
		
		/// <summary>
		/// Regiebetrieb
		/// </summary>
		Regiebetrieb = 330,
		
		/// <summary>
		/// Stiftung
		/// </summary>
		Stiftung = 340,
		
		/// <summary>
		/// Versicherungsverein auf Gegenseitigkeit (VVaG)
		/// </summary>
		VVaG = 350,
		
		/// <summary>
		/// SCE
		/// </summary>
		SCE = 360,
	}
}
