/*
 * Filters entities by the delete and archive flags in their TechDaten and by their MandantID. Each
 * flag filter comes in two forms. The IQueryable form uses the expression from CheckTechDaten, and
 * the IEnumerable form uses the delegate from FuncCheckTechDaten. In both, a null flag means that
 * flag is not checked. The single-ID client methods wrap the ID in a one-element collection and
 * pass it to the multi-ID versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.Extensions
{
    public static class IQueryableExtensions
    {
        /// <summary>
        /// Each flag is tri-state: null lets every value through, and true or false must match
        /// exactly. For example, (true, null) keeps deleted rows whether archived or not, while
        /// (false, false) keeps only rows that are neither. It returns an expression tree, not a
        /// delegate, so a query provider can build the filter into its query.
        /// </summary>
        public static Expression<Func<T, bool>> CheckTechDaten<T>(bool? IsDeleted, bool? IsArchived) where T : ISupportTechDaten => 
              x => (IsDeleted == null || x.TechDaten.Geloescht == IsDeleted) 
                && (IsArchived == null || x.TechDaten.Archiviert == IsArchived);

        /// <summary>
        /// Holds the same predicate as CheckTechDaten as a plain delegate for the in-memory
        /// overloads. Both must be changed together, or the IQueryable and IEnumerable filters will
        /// disagree.
        /// </summary>
        public static Func<T, bool> FuncCheckTechDaten<T>(bool? IsDeleted, bool? IsArchived) where T : ISupportTechDaten => x
                            => (IsDeleted == null || x.TechDaten.Geloescht == IsDeleted) && (IsArchived == null || x.TechDaten.Archiviert == IsArchived);

        /// <summary>
        /// Passing null for the archive flag leaves archived and non-archived rows both in the
        /// result.
        /// </summary>
        public static IQueryable<T> WhereIsDeleted<T>(this IQueryable<T> query, bool deleted) where T : ISupportTechDaten => query.Where(CheckTechDaten<T>(deleted, null));
        public static IEnumerable<T> WhereIsDeleted<T>(this IEnumerable<T> source, bool deleted) where T : ISupportTechDaten => source.Where(FuncCheckTechDaten<T>(deleted, null));

        public static IQueryable<T> WhereNotDeleted<T>(this IQueryable<T> query) where T : ISupportTechDaten => query.WhereIsDeleted(false);
        public static IEnumerable<T> WhereNotDeleted<T>(this IEnumerable<T> source) where T : ISupportTechDaten => source.WhereIsDeleted(false);

        public static IQueryable<T> WhereDeleted<T>(this IQueryable<T> query) where T : ISupportTechDaten => query.WhereIsDeleted(true);
        public static IEnumerable<T> WhereDeleted<T>(this IEnumerable<T> source) where T : ISupportTechDaten => source.WhereIsDeleted(true);

        public static IQueryable<T> WhereIsArchived<T>(this IQueryable<T> query, bool archived) where T : ISupportTechDaten => query.Where(CheckTechDaten<T>(null, archived));
        public static IEnumerable<T> WhereIsArchived<T>(this IEnumerable<T> source, bool archived) where T : ISupportTechDaten => source.Where(FuncCheckTechDaten<T>(null, archived));

        public static IQueryable<T> WhereNotArchived<T>(this IQueryable<T> query) where T : ISupportTechDaten => query.WhereIsArchived(false);
        public static IEnumerable<T> WhereNotArchived<T>(this IEnumerable<T> source) where T : ISupportTechDaten => source.WhereIsArchived(false);

        public static IQueryable<T> WhereArchived<T>(this IQueryable<T> query) where T : ISupportTechDaten => query.WhereIsArchived(true);
        public static IEnumerable<T> WhereArchived<T>(this IEnumerable<T> source) where T : ISupportTechDaten => source.WhereIsArchived(true);

        /// <summary>
        /// Uses one predicate with both flags set to false, which gives the same rows as chaining
        /// WhereNotDeleted and WhereNotArchived.
        /// </summary>
        public static IQueryable<T> WhereNotDeletedAndNotArchived<T>(this IQueryable<T> query) where T : ISupportTechDaten => query.Where(CheckTechDaten<T>(false, false));
        public static IEnumerable<T> WhereNotDeletedAndNotArchived<T>(this IEnumerable<T> source) where T : ISupportTechDaten => source.Where(FuncCheckTechDaten<T>(false, false));

        public static IQueryable<T> WhereOptionalClient<T>(this IQueryable<T> query, int ClientID) where T : ISupportOptionalClientReference => WhereOptionalClients(query, [ClientID]);
        /// <summary>
        /// Rows with a null MandantID never match. An empty ClientIDs list yields no rows.
        /// </summary>
        public static IQueryable<T> WhereOptionalClients<T>(this IQueryable<T> query, IEnumerable<int> ClientIDs) where T : ISupportOptionalClientReference =>
                 query.Where(x => x.MandantID != null && ClientIDs.Contains(x.MandantID.Value));

        public static IQueryable<T> WhereOptionalClientOrGlobal<T>(this IQueryable<T> query, int ClientID, bool AllowGlobalClient = true) where T : ISupportOptionalClientReference => WhereOptionalClientsOrGlobal(query, [ClientID], AllowGlobalClient);
        /// <summary>
        /// Example with ClientIDs [5]: MandantID 5 passes and MandantID 7 is dropped. A null
        /// MandantID passes only when AllowGlobalClients is true; when it is false, this gives the
        /// same result as WhereOptionalClients.
        /// </summary>
        public static IQueryable<T> WhereOptionalClientsOrGlobal<T>(this IQueryable<T> query, IEnumerable<int> ClientIDs, bool AllowGlobalClients = true) where T : ISupportOptionalClientReference =>
                 query.Where(x => (AllowGlobalClients && x.MandantID == null) || (x.MandantID != null && ClientIDs.Contains(x.MandantID.Value)));

        public static IQueryable<T> WhereClient<T>(this IQueryable<T> query, int ClientID) where T : ISupportClientReference => WhereClients(query, [ClientID]);
        /// <summary>
        /// Here MandantID is checked directly with Contains and has no null check.
        /// </summary>
        public static IQueryable<T> WhereClients<T>(this IQueryable<T> query, IEnumerable<int> ClientIDs) where T : ISupportClientReference =>
                 query.Where(x => ClientIDs.Contains(x.MandantID));

        public static IQueryable<T> WhereClientOrGlobal<T>(this IQueryable<T> query, int ClientID) where T : ISupportClientReference => WhereClientsOrGlobal(query, [ClientID]);
        public static IQueryable<T> WhereClientsOrGlobal<T>(this IQueryable<T> query, IEnumerable<int> ClientIDs) where T : ISupportClientReference =>
                 query.Where(x => ClientIDs.Contains(x.MandantID));
    }
}
