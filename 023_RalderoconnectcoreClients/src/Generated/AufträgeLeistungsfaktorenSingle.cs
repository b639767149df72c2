using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AufträgeLeistungsfaktorenSingle in the schema.
/// </summary>
public partial class AufträgeLeistungsfaktorenSingle : DataServiceQuerySingle<AufträgeLeistungsfaktoren>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenBuchungen> _BuchungslistenBuchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LeistungsartenSingle _Leistungsart;

    public AufträgeLeistungsfaktorenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AufträgeLeistungsfaktorenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AufträgeLeistungsfaktorenSingle(DataServiceQuerySingle<AufträgeLeistungsfaktoren> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeSingle Auftrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftrag == null))
            {
                this._Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
            }
            return this._Auftrag;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Debitor
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Debitor == null))
            {
                this._Debitor = new FirmenBaseSingle(Context, GetPath("Debitor"));
            }
            return this._Debitor;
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
    public virtual LeistungsartenSingle Leistungsart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Leistungsart == null))
            {
                this._Leistungsart = new LeistungsartenSingle(Context, GetPath("Leistungsart"));
            }
            return this._Leistungsart;
        }
    }
}
