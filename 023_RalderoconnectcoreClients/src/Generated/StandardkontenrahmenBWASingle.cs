/*
 * Represents an OData query that resolves to a single StandardkontenrahmenBWA entity. It has no
 * navigation properties, so it only passes its constructors through to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenBWASingle in the schema.
/// </summary>
public partial class StandardkontenrahmenBWASingle : DataServiceQuerySingle<StandardkontenrahmenBWA>
{
    public StandardkontenrahmenBWASingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// The isComposable flag decides whether navigation getters may extend this path. The sibling
    /// Single classes throw NotSupportedException when it is false.
    /// </summary>
    public StandardkontenrahmenBWASingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public StandardkontenrahmenBWASingle(DataServiceQuerySingle<StandardkontenrahmenBWA> query)
        : base(query)
    {
    }


}
