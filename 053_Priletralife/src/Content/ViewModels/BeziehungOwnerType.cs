/*
 * A relation owner is either a Person (0) or a Firma (1), and 0 is the default.
 */
namespace Priletra.life.Content.ViewModels;

public enum BeziehungOwnerType
{
	Person = 0,
	Firma = 1
}
