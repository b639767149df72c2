/*
 * Add is 0 and so the default, Edit is 1; the enum has no other mode.
 */
namespace Priletra.life.Content.Orga.Aufgaben;

public enum EditModes
{
	Add,
	Edit
}
