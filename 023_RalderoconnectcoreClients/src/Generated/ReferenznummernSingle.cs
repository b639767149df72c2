using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ReferenznummernSingle in the schema.
/// </summary>
public partial class ReferenznummernSingle : DataServiceQuerySingle<Referenznummern>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AdressenBaseSingle _Adresse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AkquiseSingle _Akquise;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AngeboteSingle _Angebot;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AusschreibungenSingle _Ausschreibung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ReferenznummerartenSingle _Art;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RechnungenSingle _Rechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LehrpläneSingle _Lehrplan;

    public ReferenznummernSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ReferenznummernSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ReferenznummernSingle(DataServiceQuerySingle<Referenznummern> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AdressenBaseSingle Adresse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Adresse == null))
            {
                this._Adresse = new AdressenBaseSingle(Context, GetPath("Adresse"));
            }
            return this._Adresse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AkquiseSingle Akquise
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Akquise == null))
            {
                this._Akquise = new AkquiseSingle(Context, GetPath("Akquise"));
            }
            return this._Akquise;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AngeboteSingle Angebot
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebot == null))
            {
                this._Angebot = new AngeboteSingle(Context, GetPath("Angebot"));
            }
            return this._Angebot;
        }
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
    public virtual AusschreibungenSingle Ausschreibung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ausschreibung == null))
            {
                this._Ausschreibung = new AusschreibungenSingle(Context, GetPath("Ausschreibung"));
            }
            return this._Ausschreibung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(Context, GetPath("Firma"));
            }
            return this._Firma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person == null))
            {
                this._Person = new PersonenBaseSingle(Context, GetPath("Person"));
            }
            return this._Person;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ReferenznummerartenSingle Art
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Art == null))
            {
                this._Art = new ReferenznummerartenSingle(Context, GetPath("Art"));
            }
            return this._Art;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RechnungenSingle Rechnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rechnung == null))
            {
                this._Rechnung = new RechnungenSingle(Context, GetPath("Rechnung"));
            }
            return this._Rechnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual LehrpläneSingle Lehrplan
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrplan == null))
            {
                this._Lehrplan = new LehrpläneSingle(Context, GetPath("Lehrplan"));
            }
            return this._Lehrplan;
        }
    }
}
