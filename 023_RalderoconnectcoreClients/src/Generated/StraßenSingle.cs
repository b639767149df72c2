/*
 * Represents an OData query for exactly one Straßen entity, addressed by a resource path within a
 * DataServiceContext, and adds nothing to the base query.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StraßenSingle in the schema.
/// </summary>
public partial class StraßenSingle : DataServiceQuerySingle<Straßen>
{
    public StraßenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// isComposable says whether more path segments may follow this query.
    /// </summary>
    public StraßenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query and reuses its context and path.
    /// </summary>
    public StraßenSingle(DataServiceQuerySingle<Straßen> query)
        : base(query)
    {
    }


}
