/*
 * Three owner kinds written in hex, 0x0 to 0x2. They are sequential values, not flags, since the
 * type has no [Flags] attribute.
 */
namespace Priletra.life.Content.ViewModels;

public enum ArbeitszeitenOwnerType
{
	Teilnahmeverlauf = 0x0,
	Auftrag = 0x1,
	Mandant = 0x2
}
