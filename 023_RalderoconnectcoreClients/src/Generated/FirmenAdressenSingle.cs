using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FirmenAdressenSingle in the schema.
/// </summary>
public partial class FirmenAdressenSingle : DataServiceQuerySingle<FirmenAdressen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Angebote> _Angebote;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeDurchführungsorte> _AuftraegeDurchführungsorte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftraege> _Auftraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenFirmenadressenReg> _PersonenFirmenadressenReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen> _Rechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnahmeverlaufsStufen> _TeilnahmeverlaufsStufen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgeStandorte> _VerträgeStandorte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgänge> _Vorgänge;

    public FirmenAdressenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FirmenAdressenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FirmenAdressenSingle(DataServiceQuerySingle<FirmenAdressen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Angebote> Angebote
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebote == null))
            {
                this._Angebote = Context.CreateQuery<Angebote>(GetPath("Angebote"));
            }
            return this._Angebote;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeDurchführungsorte> AuftraegeDurchführungsorte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftraegeDurchführungsorte == null))
            {
                this._AuftraegeDurchführungsorte = Context.CreateQuery<AuftraegeDurchführungsorte>(GetPath("AuftraegeDurchführungsorte"));
            }
            return this._AuftraegeDurchführungsorte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Auftraege> Auftraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftraege == null))
            {
                this._Auftraege = Context.CreateQuery<Auftraege>(GetPath("Auftraege"));
            }
            return this._Auftraege;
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
    public virtual DataServiceQuery<PersonenFirmenadressenReg> PersonenFirmenadressenReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._PersonenFirmenadressenReg == null))
            {
                this._PersonenFirmenadressenReg = Context.CreateQuery<PersonenFirmenadressenReg>(GetPath("PersonenFirmenadressenReg"));
            }
            return this._PersonenFirmenadressenReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Rechnungen> Rechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rechnungen == null))
            {
                this._Rechnungen = Context.CreateQuery<Rechnungen>(GetPath("Rechnungen"));
            }
            return this._Rechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnahmeverlaufsStufen> TeilnahmeverlaufsStufen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnahmeverlaufsStufen == null))
            {
                this._TeilnahmeverlaufsStufen = Context.CreateQuery<TeilnahmeverlaufsStufen>(GetPath("TeilnahmeverlaufsStufen"));
            }
            return this._TeilnahmeverlaufsStufen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnehmerFilterzuordnung == null))
            {
                this._TeilnehmerFilterzuordnung = Context.CreateQuery<TeilnehmerFilterzuordnung>(GetPath("TeilnehmerFilterzuordnung"));
            }
            return this._TeilnehmerFilterzuordnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VerträgeStandorte> VerträgeStandorte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VerträgeStandorte == null))
            {
                this._VerträgeStandorte = Context.CreateQuery<VerträgeStandorte>(GetPath("VerträgeStandorte"));
            }
            return this._VerträgeStandorte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Vorgänge> Vorgänge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgänge == null))
            {
                this._Vorgänge = Context.CreateQuery<Vorgänge>(GetPath("Vorgänge"));
            }
            return this._Vorgänge;
        }
    }
}
