namespace BelveNor.Controls;

/// <summary>
/// Art of a HamburgerMenuItem without an explicit Art (each item gets its own value).
/// </summary>
internal enum FallBackEnum
{
}
