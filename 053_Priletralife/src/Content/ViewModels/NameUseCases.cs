namespace Priletra.life.Content.ViewModels;

/// <summary>
/// Einsatzszenarien für die Verwendung des <see cref="NamenViewModel"/> in verschiedenen Libraries bzw. Projekten.
/// </summary>
public enum NameUseCases
{
	/// <summary>
	/// Implicit values 0 and 1.
	/// </summary>
	MandantenstammdatenName,
	MandantenstammdatenFirmennameKombo
}
