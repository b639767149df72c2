using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EintraegeGespraechsnotizen in the schema.
/// </summary>
public partial class EintraegeGespraechsnotizen : EintraegeBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Art;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Dauer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Kommunikationsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PartnerEigen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PartnerFremd;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<EinträgeGesprächsnotizenPartner> _Gesprächspartner = new Collection<EinträgeGesprächsnotizenPartner>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Art
    {
        get
        {
            return this._Art;
        }
        set
        {
            this._Art = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Dauer
    {
        get
        {
            return this._Dauer;
        }
        set
        {
            this._Dauer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Kommunikationsart
    {
        get
        {
            return this._Kommunikationsart;
        }
        set
        {
            this._Kommunikationsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PartnerEigen
    {
        get
        {
            return this._PartnerEigen;
        }
        set
        {
            this._PartnerEigen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PartnerFremd
    {
        get
        {
            return this._PartnerFremd;
        }
        set
        {
            this._PartnerFremd = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<EinträgeGesprächsnotizenPartner> Gesprächspartner
    {
        get
        {
            return this._Gesprächspartner;
        }
        set
        {
            this._Gesprächspartner = value;
        }
    }
}
