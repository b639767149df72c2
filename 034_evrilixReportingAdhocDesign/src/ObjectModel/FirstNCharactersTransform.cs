/*
 * Turns an expression into a call that keeps its first characters. Input Customers.Name with
 * CharCount 3 yields "Left$(Customers.Name, 3)", and the input is inserted as given, without
 * quoting.
 */
using System.Web;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class ValueTransformingFormula
	{
		public abstract string TransformValue(string input);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class FirstNCharactersTransform : ValueTransformingFormula
	{
		public int CharCount { get; set; }

		public override string TransformValue(string input)
		{
			return string.Format("Left$({0}, {1})", input, this.CharCount);
		}
	}
}
