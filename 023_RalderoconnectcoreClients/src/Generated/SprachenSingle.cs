/*
 * Addresses one Sprachen entity through the OData client; it adds no navigation properties, so its
 * constructors just pass their arguments to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SprachenSingle in the schema.
/// </summary>
public partial class SprachenSingle : DataServiceQuerySingle<Sprachen>
{
    public SprachenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// isComposable tells the base query whether further path segments may be appended.
    /// </summary>
    public SprachenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query, reusing its context and path.
    /// </summary>
    public SprachenSingle(DataServiceQuerySingle<Sprachen> query)
        : base(query)
    {
    }


}
