using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeTypen in the schema.
/// </summary>
[Key("ID")]
public partial class AuftraegeTypen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kuerzel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kurzname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KurznameStartLuV;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KurznameVerlaufLuV;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KurznameAbschlussLuV;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Verfahrenszweig;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Stufenverwendung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _EmawUnterstuetzung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _InGeUnterstuetzung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _LUVerforderlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _AWerforderlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _FWerforderlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AWArt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GesetzlicheGrundlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KürzelAnzeige;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beendigungsgruende> _Beendigungsgründe = new Collection<Beendigungsgruende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Verbleibsgruende> _Verbleibsgründe = new Collection<Verbleibsgruende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Angebote> _Angebote = new Collection<Angebote>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Auftraege> _Auftraege = new Collection<Auftraege>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AuftraegeTypenStandardstufen> _Standardstufen = new Collection<AuftraegeTypenStandardstufen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ausschreibungen> _Ausschreibungen = new Collection<Ausschreibungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Produktgruppen> _Produktgruppen = new Collection<Produktgruppen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitsschluesselVorlagen> _AnwesenheitsschluesselVorlagen = new Collection<AnwesenheitsschluesselVorlagen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berichtsprofile> _Berichtsprofile = new Collection<Berichtsprofile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AccessRights> _AccessRights = new Collection<AccessRights>();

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
    public virtual string Bezeichnung
    {
        get
        {
            return this._Bezeichnung;
        }
        set
        {
            this._Bezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kuerzel
    {
        get
        {
            return this._Kuerzel;
        }
        set
        {
            this._Kuerzel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kurzname
    {
        get
        {
            return this._Kurzname;
        }
        set
        {
            this._Kurzname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KurznameStartLuV
    {
        get
        {
            return this._KurznameStartLuV;
        }
        set
        {
            this._KurznameStartLuV = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KurznameVerlaufLuV
    {
        get
        {
            return this._KurznameVerlaufLuV;
        }
        set
        {
            this._KurznameVerlaufLuV = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KurznameAbschlussLuV
    {
        get
        {
            return this._KurznameAbschlussLuV;
        }
        set
        {
            this._KurznameAbschlussLuV = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Verfahrenszweig
    {
        get
        {
            return this._Verfahrenszweig;
        }
        set
        {
            this._Verfahrenszweig = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Stufenverwendung
    {
        get
        {
            return this._Stufenverwendung;
        }
        set
        {
            this._Stufenverwendung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool EmawUnterstuetzung
    {
        get
        {
            return this._EmawUnterstuetzung;
        }
        set
        {
            this._EmawUnterstuetzung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool InGeUnterstuetzung
    {
        get
        {
            return this._InGeUnterstuetzung;
        }
        set
        {
            this._InGeUnterstuetzung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool LUVerforderlich
    {
        get
        {
            return this._LUVerforderlich;
        }
        set
        {
            this._LUVerforderlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool AWerforderlich
    {
        get
        {
            return this._AWerforderlich;
        }
        set
        {
            this._AWerforderlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool FWerforderlich
    {
        get
        {
            return this._FWerforderlich;
        }
        set
        {
            this._FWerforderlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int AWArt
    {
        get
        {
            return this._AWArt;
        }
        set
        {
            this._AWArt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GesetzlicheGrundlage
    {
        get
        {
            return this._GesetzlicheGrundlage;
        }
        set
        {
            this._GesetzlicheGrundlage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KürzelAnzeige
    {
        get
        {
            return this._KürzelAnzeige;
        }
        set
        {
            this._KürzelAnzeige = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Beendigungsgruende> Beendigungsgründe
    {
        get
        {
            return this._Beendigungsgründe;
        }
        set
        {
            this._Beendigungsgründe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Verbleibsgruende> Verbleibsgründe
    {
        get
        {
            return this._Verbleibsgründe;
        }
        set
        {
            this._Verbleibsgründe = value;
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
    public virtual Collection<AuftraegeTypenStandardstufen> Standardstufen
    {
        get
        {
            return this._Standardstufen;
        }
        set
        {
            this._Standardstufen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ausschreibungen> Ausschreibungen
    {
        get
        {
            return this._Ausschreibungen;
        }
        set
        {
            this._Ausschreibungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Produktgruppen> Produktgruppen
    {
        get
        {
            return this._Produktgruppen;
        }
        set
        {
            this._Produktgruppen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen
    {
        get
        {
            return this._AnwesenheitsschluesselVorlagen;
        }
        set
        {
            this._AnwesenheitsschluesselVorlagen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Berichtsprofile> Berichtsprofile
    {
        get
        {
            return this._Berichtsprofile;
        }
        set
        {
            this._Berichtsprofile = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AccessRights> AccessRights
    {
        get
        {
            return this._AccessRights;
        }
        set
        {
            this._AccessRights = value;
        }
    }
}
