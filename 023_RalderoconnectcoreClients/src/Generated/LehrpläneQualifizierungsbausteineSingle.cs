/*
 * Wraps an OData path that addresses one LehrpläneQualifizierungsbausteine entity in a typed query
 * handle; it defines no navigation properties, so callers use only the inherited
 * DataServiceQuerySingle members.
 */
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for LehrpläneQualifizierungsbausteineSingle in the schema.
/// </summary>
public partial class LehrpläneQualifizierungsbausteineSingle : DataServiceQuerySingle<LehrpläneQualifizierungsbausteine>
{
    public LehrpläneQualifizierungsbausteineSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    /// <summary>
    /// With isComposable false the handle reports IsComposable as false, and the navigation getters
    /// in KompetenzenSingle and KontakteAnsprechpartnerSingle throw NotSupportedException in that
    /// case.
    /// </summary>
    public LehrpläneQualifizierungsbausteineSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    /// <summary>
    /// Rewraps an existing single-entity query of the same entity type in this typed class.
    /// </summary>
    public LehrpläneQualifizierungsbausteineSingle(DataServiceQuerySingle<LehrpläneQualifizierungsbausteine> query)
        : base(query)
    {
    }


}
