/*
 * Selects the left or right side for a status bar item.
 */
namespace BelveNor.Enumerations;

public enum StatusBarPosition
{
	LeftSide = 0,
	RightSide = 1
}
