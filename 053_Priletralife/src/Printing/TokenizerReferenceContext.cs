/*
 * Holds a reference date and an optional reference period, each set once in the constructor and
 * read-only afterwards.
 */
using Priletra.life.Printing.PrintModels;
using Raldero.Types.Enums;
using System;
using Raldero.Infrastructure;

namespace Priletra.life.Printing
{
	public sealed class TokenizerReferenceContext
	{
		public DateTime ReferenceDate
		{
			get;
		}

		public DateTime? ReferencePeriodStart
		{
			get;
		}

		public DateTime? ReferencePeriodEnd
		{
			get;
		}

		public TokenizerReferenceContext(DateTime referenceDate, Raldero.Types.IDateRangeEditValue referencePeriod)
		{
			// The date is normalised through DateTimeHelper.EndOfDay before it is stored.
			this.ReferenceDate = DateTimeHelper.EndOfDay(referenceDate);
			// A null period leaves both bounds null.
			this.ReferencePeriodStart = referencePeriod?.Start;
			this.ReferencePeriodEnd = referencePeriod?.End;
		}
	}
}
