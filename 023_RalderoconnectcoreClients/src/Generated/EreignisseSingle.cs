using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EreignisseSingle in the schema.
/// </summary>
public partial class EreignisseSingle : DataServiceQuerySingle<Ereignisse>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenEreignisse> _AghAbrechnungenEreignisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungenTn> _AsaAbrechnungenTnAntwort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungenTn> _AsaAbrechnungenTnAufforderung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DokumenteSingle _Dokument;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formulare> _Formulare;

    public EreignisseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public EreignisseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public EreignisseSingle(DataServiceQuerySingle<Ereignisse> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AghAbrechnungenEreignisse> AghAbrechnungenEreignisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghAbrechnungenEreignisse == null))
            {
                this._AghAbrechnungenEreignisse = Context.CreateQuery<AghAbrechnungenEreignisse>(GetPath("AghAbrechnungenEreignisse"));
            }
            return this._AghAbrechnungenEreignisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AsaAbrechnungenTn> AsaAbrechnungenTnAntwort
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AsaAbrechnungenTnAntwort == null))
            {
                this._AsaAbrechnungenTnAntwort = Context.CreateQuery<AsaAbrechnungenTn>(GetPath("AsaAbrechnungenTnAntwort"));
            }
            return this._AsaAbrechnungenTnAntwort;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AsaAbrechnungenTn> AsaAbrechnungenTnAufforderung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AsaAbrechnungenTnAufforderung == null))
            {
                this._AsaAbrechnungenTnAufforderung = Context.CreateQuery<AsaAbrechnungenTn>(GetPath("AsaAbrechnungenTnAufforderung"));
            }
            return this._AsaAbrechnungenTnAufforderung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DokumenteSingle Dokument
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokument == null))
            {
                this._Dokument = new DokumenteSingle(Context, GetPath("Dokument"));
            }
            return this._Dokument;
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Formulare> Formulare
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Formulare == null))
            {
                this._Formulare = Context.CreateQuery<Formulare>(GetPath("Formulare"));
            }
            return this._Formulare;
        }
    }
}
