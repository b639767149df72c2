/*
 * Wraps a query for one Bausteinfilter entity at an OData resource path; it has no navigation
 * members, so each constructor only forwards its arguments to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BausteinfilterSingle in the schema.
/// </summary>
public partial class BausteinfilterSingle : DataServiceQuerySingle<Bausteinfilter>
{
    public BausteinfilterSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// With isComposable false, further navigation from this query is not allowed.
    /// </summary>
    public BausteinfilterSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Re-types an existing single-entity query as this class.
    /// </summary>
    public BausteinfilterSingle(DataServiceQuerySingle<Bausteinfilter> query)
        : base(query)
    {
    }


}
