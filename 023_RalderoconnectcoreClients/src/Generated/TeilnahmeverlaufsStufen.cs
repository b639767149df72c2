using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnahmeverlaufsStufen in the schema.
/// </summary>
[Key("ID")]
public partial class TeilnahmeverlaufsStufen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AuftraegeStufenID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GrundKeineStufe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstAktuell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _GeplanterZeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _RealerZeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VorherigeStufeID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _StandortID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstExtern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Anrechenbar;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeStufen _Auftragsstufe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressen _Standort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Registrierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Massnahmeergebnisse> _Massnahmeergebnisse = new Collection<Massnahmeergebnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="ID is required.")]
    public virtual int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int TeilnahmeverlaufID
    {
        get
        {
            return this._TeilnahmeverlaufID;
        }
        set
        {
            this._TeilnahmeverlaufID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AuftraegeStufenID
    {
        get
        {
            return this._AuftraegeStufenID;
        }
        set
        {
            this._AuftraegeStufenID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GrundKeineStufe
    {
        get
        {
            return this._GrundKeineStufe;
        }
        set
        {
            this._GrundKeineStufe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstAktuell
    {
        get
        {
            return this._IstAktuell;
        }
        set
        {
            this._IstAktuell = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType GeplanterZeitraum
    {
        get
        {
            return this._GeplanterZeitraum;
        }
        set
        {
            this._GeplanterZeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType RealerZeitraum
    {
        get
        {
            return this._RealerZeitraum;
        }
        set
        {
            this._RealerZeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bemerkungen
    {
        get
        {
            return this._Bemerkungen;
        }
        set
        {
            this._Bemerkungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VorherigeStufeID
    {
        get
        {
            return this._VorherigeStufeID;
        }
        set
        {
            this._VorherigeStufeID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TechDatenType TechDaten
    {
        get
        {
            return this._TechDaten;
        }
        set
        {
            this._TechDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> StandortID
    {
        get
        {
            return this._StandortID;
        }
        set
        {
            this._StandortID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstExtern
    {
        get
        {
            return this._IstExtern;
        }
        set
        {
            this._IstExtern = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Status
    {
        get
        {
            return this._Status;
        }
        set
        {
            this._Status = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Anrechenbar
    {
        get
        {
            return this._Anrechenbar;
        }
        set
        {
            this._Anrechenbar = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Eigenschaften
    {
        get
        {
            return this._Eigenschaften;
        }
        set
        {
            this._Eigenschaften = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeStufen Auftragsstufe
    {
        get
        {
            return this._Auftragsstufe;
        }
        set
        {
            this._Auftragsstufe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressen Standort
    {
        get
        {
            return this._Standort;
        }
        set
        {
            this._Standort = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnahmeverlauf Registrierung
    {
        get
        {
            return this._Registrierung;
        }
        set
        {
            this._Registrierung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Massnahmeergebnisse> Massnahmeergebnisse
    {
        get
        {
            return this._Massnahmeergebnisse;
        }
        set
        {
            this._Massnahmeergebnisse = value;
        }
    }
}
