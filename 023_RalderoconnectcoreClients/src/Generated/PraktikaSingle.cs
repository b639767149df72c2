/*
 * Wraps a query for one Praktika entity and adds nothing beyond passing constructor arguments to
 * DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PraktikaSingle in the schema.
/// </summary>
public partial class PraktikaSingle : DataServiceQuerySingle<Praktika>
{
    public PraktikaSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PraktikaSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Turns an existing single-Praktika query into this wrapper type by handing it to the base
    /// constructor.
    /// </summary>
    public PraktikaSingle(DataServiceQuerySingle<Praktika> query)
        : base(query)
    {
    }


}
