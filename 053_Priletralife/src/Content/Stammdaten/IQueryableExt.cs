/*
 * Turns off Entity Framework Core change tracking on a query only when the flag is true.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Priletra.life.Content.Stammdaten
{
	public static class IQueryableExt
	{
		public static IQueryable<T> AsNoTracking<T>(this IQueryable<T> query, bool asNoTracking) where T : class
		{
			// With false the query comes back unchanged, so the context's default tracking still
			// applies.
			if (!asNoTracking)
				return query;
			return EntityFrameworkQueryableExtensions.AsNoTracking<T>(query);
		}
	}
}
