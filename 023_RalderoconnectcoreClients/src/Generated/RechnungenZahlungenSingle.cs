/*
 * Represents a query for one RechnungenZahlungen entity at an OData path; each constructor only
 * passes its arguments to DataServiceQuerySingle, so all query behaviour comes from that base
 * class.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for RechnungenZahlungenSingle in the schema.
/// </summary>
public partial class RechnungenZahlungenSingle : DataServiceQuerySingle<RechnungenZahlungen>
{
    public RechnungenZahlungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// The base keeps isComposable; in these generated query classes, navigation getters throw
    /// NotSupportedException when it is false.
    /// </summary>
    public RechnungenZahlungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public RechnungenZahlungenSingle(DataServiceQuerySingle<RechnungenZahlungen> query)
        : base(query)
    {
    }


}
