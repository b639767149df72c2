/*
 * Gives a single ControllingStatus entity, addressed by a path in a DataServiceContext, its own
 * query type; with no navigation properties, it only passes its constructors through to
 * DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ControllingStatusSingle in the schema.
/// </summary>
public partial class ControllingStatusSingle : DataServiceQuerySingle<ControllingStatus>
{
    public ControllingStatusSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// When isComposable is false, the sibling Single classes throw NotSupportedException on
    /// navigation.
    /// </summary>
    public ControllingStatusSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Turns an existing generic single-entity query into this type.
    /// </summary>
    public ControllingStatusSingle(DataServiceQuerySingle<ControllingStatus> query)
        : base(query)
    {
    }


}
