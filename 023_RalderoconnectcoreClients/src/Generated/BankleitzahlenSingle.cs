/*
 * Wraps an OData query that addresses one Bankleitzahlen entity. Unlike the other Single classes
 * here, it has no navigation properties, so its constructors only pass their arguments on to
 * DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BankleitzahlenSingle in the schema.
/// </summary>
public partial class BankleitzahlenSingle : DataServiceQuerySingle<Bankleitzahlen>
{
    /// <summary>
    /// Addresses the entity at path within context.
    /// </summary>
    public BankleitzahlenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// With isComposable false, further path segments cannot be appended.
    /// </summary>
    public BankleitzahlenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Copies an existing single-entity query.
    /// </summary>
    public BankleitzahlenSingle(DataServiceQuerySingle<Bankleitzahlen> query)
        : base(query)
    {
    }


}
