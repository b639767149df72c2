/*
 * Typed single-entity query for MedDatMedikation that adds nothing to DataServiceQuerySingle; its
 * constructors differ only in taking a context and path, a composability flag, or an existing
 * query.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MedDatMedikationSingle in the schema.
/// </summary>
public partial class MedDatMedikationSingle : DataServiceQuerySingle<MedDatMedikation>
{
    public MedDatMedikationSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MedDatMedikationSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Rewraps an existing query of the same entity type under this typed class.
    /// </summary>
    public MedDatMedikationSingle(DataServiceQuerySingle<MedDatMedikation> query)
        : base(query)
    {
    }


}
