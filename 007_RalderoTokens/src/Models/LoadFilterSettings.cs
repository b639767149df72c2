/*
 * Filter settings for loading, holding a reference date that defaults to the current time and an
 * empty category id array.
 */
using System;

namespace Raldero.Tokens.Models
{
    public class LoadFilterSettings
    {
        public DateTime ReferenceDate = DateTime.Now;
        public int[] CategoryIds = Array.Empty<int>();
        private DateTime? ReferencePeriodBegin = null;
        private DateTime? ReferencePeriodEnd = null;

    }

}
