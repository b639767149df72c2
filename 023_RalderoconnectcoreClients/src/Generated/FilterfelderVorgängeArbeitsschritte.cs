using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderVorgängeArbeitsschritte in the schema.
/// </summary>
[Key("FilterfeldID", "ArbeitsschrittID")]
public partial class FilterfelderVorgängeArbeitsschritte : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FilterfeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ArbeitsschrittID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eintrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeArbeitsschritte _Arbeitsschritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Filterfelder _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int FilterfeldID
    {
        get
        {
            return this._FilterfeldID;
        }
        set
        {
            this._FilterfeldID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ArbeitsschrittID
    {
        get
        {
            return this._ArbeitsschrittID;
        }
        set
        {
            this._ArbeitsschrittID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Eintrag
    {
        get
        {
            return this._Eintrag;
        }
        set
        {
            this._Eintrag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeArbeitsschritte Arbeitsschritt
    {
        get
        {
            return this._Arbeitsschritt;
        }
        set
        {
            this._Arbeitsschritt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Filterfelder Filterfeld
    {
        get
        {
            return this._Filterfeld;
        }
        set
        {
            this._Filterfeld = value;
        }
    }
}
