using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FirmenAdressen in the schema.
/// </summary>
public partial class FirmenAdressen : AdressenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FirmaId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmennameType _Firmenname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private NameType _Name;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Angebote> _Angebote = new Collection<Angebote>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AuftraegeDurchführungsorte> _AuftraegeDurchführungsorte = new Collection<AuftraegeDurchführungsorte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Auftraege> _Auftraege = new Collection<Auftraege>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<PersonenFirmenadressenReg> _PersonenFirmenadressenReg = new Collection<PersonenFirmenadressenReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungen> _Rechnungen = new Collection<Rechnungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnahmeverlaufsStufen> _TeilnahmeverlaufsStufen = new Collection<TeilnahmeverlaufsStufen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung = new Collection<TeilnehmerFilterzuordnung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VerträgeStandorte> _VerträgeStandorte = new Collection<VerträgeStandorte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Vorgänge> _Vorgänge = new Collection<Vorgänge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int FirmaId
    {
        get
        {
            return this._FirmaId;
        }
        set
        {
            this._FirmaId = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmennameType Firmenname
    {
        get
        {
            return this._Firmenname;
        }
        set
        {
            this._Firmenname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual NameType Name
    {
        get
        {
            return this._Name;
        }
        set
        {
            this._Name = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Angebote> Angebote
    {
        get
        {
            return this._Angebote;
        }
        set
        {
            this._Angebote = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AuftraegeDurchführungsorte> AuftraegeDurchführungsorte
    {
        get
        {
            return this._AuftraegeDurchführungsorte;
        }
        set
        {
            this._AuftraegeDurchführungsorte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Auftraege> Auftraege
    {
        get
        {
            return this._Auftraege;
        }
        set
        {
            this._Auftraege = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBase Firma
    {
        get
        {
            return this._Firma;
        }
        set
        {
            this._Firma = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<PersonenFirmenadressenReg> PersonenFirmenadressenReg
    {
        get
        {
            return this._PersonenFirmenadressenReg;
        }
        set
        {
            this._PersonenFirmenadressenReg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Rechnungen> Rechnungen
    {
        get
        {
            return this._Rechnungen;
        }
        set
        {
            this._Rechnungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnahmeverlaufsStufen> TeilnahmeverlaufsStufen
    {
        get
        {
            return this._TeilnahmeverlaufsStufen;
        }
        set
        {
            this._TeilnahmeverlaufsStufen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
    {
        get
        {
            return this._TeilnehmerFilterzuordnung;
        }
        set
        {
            this._TeilnehmerFilterzuordnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VerträgeStandorte> VerträgeStandorte
    {
        get
        {
            return this._VerträgeStandorte;
        }
        set
        {
            this._VerträgeStandorte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Vorgänge> Vorgänge
    {
        get
        {
            return this._Vorgänge;
        }
        set
        {
            this._Vorgänge = value;
        }
    }
}
