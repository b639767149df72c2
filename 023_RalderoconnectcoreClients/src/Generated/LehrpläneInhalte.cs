using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for LehrpläneInhalte in the schema.
/// </summary>
[Key("ID")]
public partial class LehrpläneInhalte : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _LehrplanID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Reihenfolge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kategorie;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RelativerZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Abschnitt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Thema;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Methode;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _KompetenzID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BezugARP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BezugRLP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Abschnittsname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BausteineTnAbschnitte> _BausteineTnAbschnitte = new Collection<BausteineTnAbschnitte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kompetenzen _Kompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Lehrpläne _Lehrplan;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UnterrichteInhalte> _UnterrichteInhalte = new Collection<UnterrichteInhalte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BerichtshefteEinträgeTexte> _BerichtshefteEinträgeTexte = new Collection<BerichtshefteEinträgeTexte>();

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
    public virtual int LehrplanID
    {
        get
        {
            return this._LehrplanID;
        }
        set
        {
            this._LehrplanID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Reihenfolge
    {
        get
        {
            return this._Reihenfolge;
        }
        set
        {
            this._Reihenfolge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kategorie
    {
        get
        {
            return this._Kategorie;
        }
        set
        {
            this._Kategorie = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RelativerZeitraumType Zeitraum
    {
        get
        {
            return this._Zeitraum;
        }
        set
        {
            this._Zeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Abschnitt
    {
        get
        {
            return this._Abschnitt;
        }
        set
        {
            this._Abschnitt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Thema
    {
        get
        {
            return this._Thema;
        }
        set
        {
            this._Thema = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Methode
    {
        get
        {
            return this._Methode;
        }
        set
        {
            this._Methode = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> KompetenzID
    {
        get
        {
            return this._KompetenzID;
        }
        set
        {
            this._KompetenzID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BezugARP
    {
        get
        {
            return this._BezugARP;
        }
        set
        {
            this._BezugARP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BezugRLP
    {
        get
        {
            return this._BezugRLP;
        }
        set
        {
            this._BezugRLP = value;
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
    public virtual string Abschnittsname
    {
        get
        {
            return this._Abschnittsname;
        }
        set
        {
            this._Abschnittsname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BausteineTnAbschnitte> BausteineTnAbschnitte
    {
        get
        {
            return this._BausteineTnAbschnitte;
        }
        set
        {
            this._BausteineTnAbschnitte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kompetenzen Kompetenz
    {
        get
        {
            return this._Kompetenz;
        }
        set
        {
            this._Kompetenz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Lehrpläne Lehrplan
    {
        get
        {
            return this._Lehrplan;
        }
        set
        {
            this._Lehrplan = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<UnterrichteInhalte> UnterrichteInhalte
    {
        get
        {
            return this._UnterrichteInhalte;
        }
        set
        {
            this._UnterrichteInhalte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte
    {
        get
        {
            return this._BerichtshefteEinträgeTexte;
        }
        set
        {
            this._BerichtshefteEinträgeTexte = value;
        }
    }
}
