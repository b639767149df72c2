namespace Raldero.Tokens;

internal class UrlaubSummen
{
	/// <summary>
	/// Genehmigte Urlaubstage im Jahr
	/// </summary>
	public double? GenemigtGesamt { get; set; }

	/// <summary>
	/// Im Jahr angetreten Urlaubstage
	/// </summary>
	public double? GenommenGesamt { get; set; }

	/// <summary>
	/// Genehmigte Urlaubstage im anhand von ZeitraumVon und ZeitraumBis eingefrorenen Zeitraum
	/// </summary>
	public double? GenemigtZeitraum { get; set; }

	/// <summary>
	/// Im eingefrorenen Zeitraum angetreten Urlaubstage
	/// </summary>
	public double? GenommenZeitraum { get; set; }

	/// <summary>
	/// These bound the period that the Zeitraum totals refer to.
	/// </summary>
	public DateTime? ZeitraumVon { get; set; }
	/// <summary>
	/// All members are nullable, so null means not computed rather than zero.
	/// </summary>
	public DateTime? ZeitraumBis { get; set; }
}
