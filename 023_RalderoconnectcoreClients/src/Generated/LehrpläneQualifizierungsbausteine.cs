using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for LehrpläneQualifizierungsbausteine in the schema.
/// </summary>
public partial class LehrpläneQualifizierungsbausteine : Lehrpläne
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Berufsbezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Berufsbezeichnung
    {
        get
        {
            return this._Berufsbezeichnung;
        }
        set
        {
            this._Berufsbezeichnung = value;
        }
    }
}
