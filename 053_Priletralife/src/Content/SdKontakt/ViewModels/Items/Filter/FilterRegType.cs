/*
 * Two kinds with implicit values; Unknown is 0 and so the default.
 */
namespace Priletra.life.Content.SdKontakt.ViewModels.Items.Filter;

public enum FilterRegType
{
	Unknown,
	Kontakt
}
