using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for LeistungsartenSingle in the schema.
/// </summary>
public partial class LeistungsartenSingle : DataServiceQuerySingle<Leistungsarten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenBuchungen> _BuchungslistenBuchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenLeistungsarten> _BuchungslistenLeistungsarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SteuerartenSingle _Steuerart;

    public LeistungsartenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public LeistungsartenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public LeistungsartenSingle(DataServiceQuerySingle<Leistungsarten> query)
        : base(query)
    {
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeLeistungsfaktoren == null))
            {
                this._AufträgeLeistungsfaktoren = Context.CreateQuery<AufträgeLeistungsfaktoren>(GetPath("AufträgeLeistungsfaktoren"));
            }
            return this._AufträgeLeistungsfaktoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungslistenBuchungen> BuchungslistenBuchungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BuchungslistenBuchungen == null))
            {
                this._BuchungslistenBuchungen = Context.CreateQuery<BuchungslistenBuchungen>(GetPath("BuchungslistenBuchungen"));
            }
            return this._BuchungslistenBuchungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungslistenLeistungsarten> BuchungslistenLeistungsarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BuchungslistenLeistungsarten == null))
            {
                this._BuchungslistenLeistungsarten = Context.CreateQuery<BuchungslistenLeistungsarten>(GetPath("BuchungslistenLeistungsarten"));
            }
            return this._BuchungslistenLeistungsarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SteuerartenSingle Steuerart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Steuerart == null))
            {
                this._Steuerart = new SteuerartenSingle(Context, GetPath("Steuerart"));
            }
            return this._Steuerart;
        }
    }
}
