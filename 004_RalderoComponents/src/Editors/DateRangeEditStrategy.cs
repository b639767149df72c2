/*
 * Static coercion rules for the range ends. The start passes through unchanged, and an end earlier
 * than the start is raised to the start.
 */
using DevExpress.Xpf.Editors;
using System;

namespace Raldero.Components.Editors
{
	internal class DateRangeEditStrategy : ButtonEditStrategy
	{
		public DateRangeEditStrategy(DateRangeEdit editor)
			: base(editor)
		{
		}

		public static DateTime? CoerceStartValue(DateTime? startValue,DateTime? endValue)
		{
			return startValue;
		}
		public static DateTime? CoerceEndValue(DateTime? endValue, DateTime? startValue)
		{
			// A lifted comparison with either side null is false, so a missing start or end passes
			// the end through unchanged.
			if (startValue> endValue)
				return startValue;
			return endValue;
		}

    }
}
