using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VitaCheckTnSingle in the schema.
/// </summary>
public partial class VitaCheckTnSingle : DataServiceQuerySingle<VitaCheckTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTnKategorien> _Kategorien;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VitaCheckVorlagenSingle _Vorlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VitaCheckTnSingle _VitaCheckTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTnAktionen> _Aktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    public VitaCheckTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VitaCheckTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VitaCheckTnSingle(DataServiceQuerySingle<VitaCheckTn> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahmeverlauf == null))
            {
                this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(Context, GetPath("Teilnahmeverlauf"));
            }
            return this._Teilnahmeverlauf;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VitaCheckTnKategorien> Kategorien
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kategorien == null))
            {
                this._Kategorien = Context.CreateQuery<VitaCheckTnKategorien>(GetPath("Kategorien"));
            }
            return this._Kategorien;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VitaCheckVorlagenSingle Vorlage
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorlage == null))
            {
                this._Vorlage = new VitaCheckVorlagenSingle(Context, GetPath("Vorlage"));
            }
            return this._Vorlage;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VitaCheckTnSingle VitaCheckTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VitaCheckTn == null))
            {
                this._VitaCheckTn = new VitaCheckTnSingle(Context, GetPath("VitaCheckTn"));
            }
            return this._VitaCheckTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VitaCheckTnAktionen> Aktionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aktionen == null))
            {
                this._Aktionen = Context.CreateQuery<VitaCheckTnAktionen>(GetPath("Aktionen"));
            }
            return this._Aktionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }
}
