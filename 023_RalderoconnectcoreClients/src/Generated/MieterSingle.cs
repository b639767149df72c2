/*
 * Represents a query path on a DataServiceContext that addresses a single Mieter entity, and adds
 * only constructors to the library base class.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MieterSingle in the schema.
/// </summary>
public partial class MieterSingle : DataServiceQuerySingle<Mieter>
{
    public MieterSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// The isComposable flag is passed to the base class, where it controls whether further path
    /// segments may be composed onto this query.
    /// </summary>
    public MieterSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MieterSingle(DataServiceQuerySingle<Mieter> query)
        : base(query)
    {
    }


}
