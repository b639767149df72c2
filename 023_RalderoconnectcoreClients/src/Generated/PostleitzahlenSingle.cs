/*
 * Wraps a query that addresses one Postleitzahlen entity; it has no navigation members, so each
 * constructor only passes its arguments on to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PostleitzahlenSingle in the schema.
/// </summary>
public partial class PostleitzahlenSingle : DataServiceQuerySingle<Postleitzahlen>
{
    public PostleitzahlenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// The isComposable flag is what wrappers such as PositionenSingle check before they append a
    /// navigation segment to the path.
    /// </summary>
    public PostleitzahlenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PostleitzahlenSingle(DataServiceQuerySingle<Postleitzahlen> query)
        : base(query)
    {
    }


}
