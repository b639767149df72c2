/*
 * Typed query for a single SchedulerResources entity; the constructors only forward to the base
 * query type, and there are no navigation properties to compose.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SchedulerResourcesSingle in the schema.
/// </summary>
public partial class SchedulerResourcesSingle : DataServiceQuerySingle<SchedulerResources>
{
    /// <summary>
    /// Query is built from a context and a resource path.
    /// </summary>
    public SchedulerResourcesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// When isComposable is false, further path segments cannot be appended.
    /// </summary>
    public SchedulerResourcesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query.
    /// </summary>
    public SchedulerResourcesSingle(DataServiceQuerySingle<SchedulerResources> query)
        : base(query)
    {
    }


}
