/*
 * Represents an OData query for one Standardkontenrahmen entity. The Kontenrahmen and Kontorahmen
 * getters of the Funktionen and Konten Single classes build it lazily and cache it.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenSingle in the schema.
/// </summary>
public partial class StandardkontenrahmenSingle : DataServiceQuerySingle<Standardkontenrahmen>
{
    /// <summary>
    /// Those navigation getters call this constructor with their own Context and GetPath of the
    /// navigation name.
    /// </summary>
    public StandardkontenrahmenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public StandardkontenrahmenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query so that it can be used as this type.
    /// </summary>
    public StandardkontenrahmenSingle(DataServiceQuerySingle<Standardkontenrahmen> query)
        : base(query)
    {
    }


}
