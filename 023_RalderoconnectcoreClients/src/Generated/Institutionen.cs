using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Institutionen in the schema.
/// </summary>
public partial class Institutionen : FirmenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _InsitutionsartID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Nummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<InstitutionenAnsprechpartner> _Ansprechpartner = new Collection<InstitutionenAnsprechpartner>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Institutionsarten _Insitutionsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten = new Collection<ZustaendigkeitenBase>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int InsitutionsartID
    {
        get
        {
            return this._InsitutionsartID;
        }
        set
        {
            this._InsitutionsartID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Nummer
    {
        get
        {
            return this._Nummer;
        }
        set
        {
            this._Nummer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<InstitutionenAnsprechpartner> Ansprechpartner
    {
        get
        {
            return this._Ansprechpartner;
        }
        set
        {
            this._Ansprechpartner = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Institutionsarten Insitutionsart
    {
        get
        {
            return this._Insitutionsart;
        }
        set
        {
            this._Insitutionsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten
    {
        get
        {
            return this._TeilnehmerZustaendigkeiten;
        }
        set
        {
            this._TeilnehmerZustaendigkeiten = value;
        }
    }
}
