using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for WirtschaftsjahreSingle in the schema.
/// </summary>
public partial class WirtschaftsjahreSingle : DataServiceQuerySingle<Wirtschaftsjahre>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungen> _Buchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungsstapel> _Buchungsstapel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Konten> _Konten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontenBWA> _BWA;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kostenstellen> _Kostenstellen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private StandardkontenrahmenSingle _Kontenrahmen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SummenSaldenKonfig> _SummenSaldenKonfigs;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Haushalt> _Haushalt;

    public WirtschaftsjahreSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public WirtschaftsjahreSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public WirtschaftsjahreSingle(DataServiceQuerySingle<Wirtschaftsjahre> query)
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
    public virtual DataServiceQuery<Buchungen> Buchungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchungen == null))
            {
                this._Buchungen = Context.CreateQuery<Buchungen>(GetPath("Buchungen"));
            }
            return this._Buchungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Buchungsstapel> Buchungsstapel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchungsstapel == null))
            {
                this._Buchungsstapel = Context.CreateQuery<Buchungsstapel>(GetPath("Buchungsstapel"));
            }
            return this._Buchungsstapel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Konten> Konten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Konten == null))
            {
                this._Konten = Context.CreateQuery<Konten>(GetPath("Konten"));
            }
            return this._Konten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<KontenBWA> BWA
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BWA == null))
            {
                this._BWA = Context.CreateQuery<KontenBWA>(GetPath("BWA"));
            }
            return this._BWA;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kostenstellen> Kostenstellen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kostenstellen == null))
            {
                this._Kostenstellen = Context.CreateQuery<Kostenstellen>(GetPath("Kostenstellen"));
            }
            return this._Kostenstellen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual StandardkontenrahmenSingle Kontenrahmen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontenrahmen == null))
            {
                this._Kontenrahmen = new StandardkontenrahmenSingle(Context, GetPath("Kontenrahmen"));
            }
            return this._Kontenrahmen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SummenSaldenKonfig> SummenSaldenKonfigs
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SummenSaldenKonfigs == null))
            {
                this._SummenSaldenKonfigs = Context.CreateQuery<SummenSaldenKonfig>(GetPath("SummenSaldenKonfigs"));
            }
            return this._SummenSaldenKonfigs;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Haushalt> Haushalt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Haushalt == null))
            {
                this._Haushalt = Context.CreateQuery<Haushalt>(GetPath("Haushalt"));
            }
            return this._Haushalt;
        }
    }
}
