/*
 * Wraps a query for a single PriletraTnStatistik entity, passing each constructor's arguments
 * unchanged to the OData DataServiceQuerySingle base.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraTnStatistikSingle in the schema.
/// </summary>
public partial class PriletraTnStatistikSingle : DataServiceQuerySingle<PriletraTnStatistik>
{
    public PriletraTnStatistikSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// When isComposable is false, the other wrappers' navigation getters throw
    /// NotSupportedException instead of appending a path segment.
    /// </summary>
    public PriletraTnStatistikSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Rewraps an existing single-entity query under this type.
    /// </summary>
    public PriletraTnStatistikSingle(DataServiceQuerySingle<PriletraTnStatistik> query)
        : base(query)
    {
    }


}
