/*
 * Declares a type that cannot be created from outside, since its only constructor is private.
 */
namespace BelveNor.Services
{
	public class Seperator
	{
		private Seperator() { }
	}
}
