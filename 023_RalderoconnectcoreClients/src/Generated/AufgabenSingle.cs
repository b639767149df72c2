/*
 * Wraps a query that targets a single Aufgaben entity; it only forwards its constructors to
 * DataServiceQuerySingle and adds no navigation properties of its own.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AufgabenSingle in the schema.
/// </summary>
public partial class AufgabenSingle : DataServiceQuerySingle<Aufgaben>
{
    public AufgabenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// Passing isComposable as false marks a result that cannot be extended with further path
    /// segments.
    /// </summary>
    public AufgabenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Rewraps an existing single-entity query as an AufgabenSingle.
    /// </summary>
    public AufgabenSingle(DataServiceQuerySingle<Aufgaben> query)
        : base(query)
    {
    }


}
