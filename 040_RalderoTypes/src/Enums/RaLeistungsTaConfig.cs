/*
 * Codes how a service is delivered in terms of lodging and catering, each member's Display
 * description beginning with its own numeric value.
 */
namespace Raldero.Types.Enums
{
    /// <summary>
    /// Values run 1 to 6 to match the leading digit of each description, e.g. WohnortReha = 4 reads
    /// "4 - ..."; the default 0 names no member.
    /// </summary>
    public enum RaLeistungsdurchführung
    {
		[System.ComponentModel.DataAnnotations.Display(Description = "1 - internatsmäßig (stationär)")]
		Internat = 1,
		[System.ComponentModel.DataAnnotations.Display(Description = "2 - Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
		AusbildungsortReha = 2,
		[System.ComponentModel.DataAnnotations.Display(Description = "3 - Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
		AusbildungsortTräger = 3,
		[System.ComponentModel.DataAnnotations.Display(Description = "4 - Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
		WohnortReha = 4,
		[System.ComponentModel.DataAnnotations.Display(Description = "5 - Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
		WohnortTräger = 5,
		[System.ComponentModel.DataAnnotations.Display(Description = "6 - Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
		AusbildungsortSelbstzahler = 6,
	}
}
