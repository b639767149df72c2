/*
 * Wraps an OData query for one Ereignis entity; it adds no navigation members and only passes its
 * three construction forms to the library base class.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EreignisSingle in the schema.
/// </summary>
public partial class EreignisSingle : DataServiceQuerySingle<Ereignis>
{
    public EreignisSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// Takes the composable flag from the caller instead of the base default.
    /// </summary>
    public EreignisSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public EreignisSingle(DataServiceQuerySingle<Ereignis> query)
        : base(query)
    {
    }


}
