using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for InstitutionenAnsprechpartner in the schema.
/// </summary>
public partial class InstitutionenAnsprechpartner : PersonenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _InstitutionenID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Institutionen _Institutionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int InstitutionenID
    {
        get
        {
            return this._InstitutionenID;
        }
        set
        {
            this._InstitutionenID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Institutionen Institutionen
    {
        get
        {
            return this._Institutionen;
        }
        set
        {
            this._Institutionen = value;
        }
    }
}
