/*
 * Typed single-entity query for MedDatImpfungen: each constructor only forwards to
 * DataServiceQuerySingle, and no navigation getters are defined.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MedDatImpfungenSingle in the schema.
/// </summary>
public partial class MedDatImpfungenSingle : DataServiceQuerySingle<MedDatImpfungen>
{
    public MedDatImpfungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// In the sibling wrappers, a false isComposable makes every navigation getter throw
    /// NotSupportedException, so pass false only when no further path segments will be appended.
    /// </summary>
    public MedDatImpfungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MedDatImpfungenSingle(DataServiceQuerySingle<MedDatImpfungen> query)
        : base(query)
    {
    }


}
