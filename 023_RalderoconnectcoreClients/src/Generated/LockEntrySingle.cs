/*
 * Wraps a query that addresses one LockEntry by its resource path in an OData context; it has no
 * navigation properties, so it only passes construction on to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for LockEntrySingle in the schema.
/// </summary>
public partial class LockEntrySingle : DataServiceQuerySingle<LockEntry>
{
    public LockEntrySingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// isComposable tells the base query whether further path segments may be appended to this
    /// path.
    /// </summary>
    public LockEntrySingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public LockEntrySingle(DataServiceQuerySingle<LockEntry> query)
        : base(query)
    {
    }


}
