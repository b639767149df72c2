/*
 * Gives a typed OData query for one EintraegeAusbildungsdoku entity, addressed by path. It adds no
 * navigation properties, and every constructor passes straight to DataServiceQuerySingle.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EintraegeAusbildungsdokuSingle in the schema.
/// </summary>
public partial class EintraegeAusbildungsdokuSingle : DataServiceQuerySingle<EintraegeAusbildungsdoku>
{
    public EintraegeAusbildungsdokuSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// When isComposable is false, navigation getters on the generated Single classes throw
    /// NotSupportedException.
    /// </summary>
    public EintraegeAusbildungsdokuSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Wraps an existing single-entity query of this type in this class.
    /// </summary>
    public EintraegeAusbildungsdokuSingle(DataServiceQuerySingle<EintraegeAusbildungsdoku> query)
        : base(query)
    {
    }


}
