using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Ausschreibungen in the schema.
/// </summary>
[Key("ID")]
public partial class Ausschreibungen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MandantenID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Leistungstitel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GesetzlicheGrundlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Leistungsbeschreibung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _Veroeffentlichungsdatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _EndeAngebotsfrist;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _GeplanterZuschlagstermin;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ControllingType _Controlling;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _TypID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Anzeigename;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Angebote> _Angebot = new Collection<Angebote>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeTypen _Typ;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AusschreibungenVergabearten> _Vergabeart = new Collection<AusschreibungenVergabearten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Referenznummern> _Referenznummern = new Collection<Referenznummern>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    public virtual int MandantenID
    {
        get
        {
            return this._MandantenID;
        }
        set
        {
            this._MandantenID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Leistungstitel
    {
        get
        {
            return this._Leistungstitel;
        }
        set
        {
            this._Leistungstitel = value;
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
    public virtual string Leistungsbeschreibung
    {
        get
        {
            return this._Leistungsbeschreibung;
        }
        set
        {
            this._Leistungsbeschreibung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset Veroeffentlichungsdatum
    {
        get
        {
            return this._Veroeffentlichungsdatum;
        }
        set
        {
            this._Veroeffentlichungsdatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> EndeAngebotsfrist
    {
        get
        {
            return this._EndeAngebotsfrist;
        }
        set
        {
            this._EndeAngebotsfrist = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> GeplanterZuschlagstermin
    {
        get
        {
            return this._GeplanterZuschlagstermin;
        }
        set
        {
            this._GeplanterZuschlagstermin = value;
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
    public virtual ControllingType Controlling
    {
        get
        {
            return this._Controlling;
        }
        set
        {
            this._Controlling = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> TypID
    {
        get
        {
            return this._TypID;
        }
        set
        {
            this._TypID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Anzeigename
    {
        get
        {
            return this._Anzeigename;
        }
        set
        {
            this._Anzeigename = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Angebote> Angebot
    {
        get
        {
            return this._Angebot;
        }
        set
        {
            this._Angebot = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeTypen Typ
    {
        get
        {
            return this._Typ;
        }
        set
        {
            this._Typ = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AusschreibungenVergabearten> Vergabeart
    {
        get
        {
            return this._Vergabeart;
        }
        set
        {
            this._Vergabeart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mandanten Mandant
    {
        get
        {
            return this._Mandant;
        }
        set
        {
            this._Mandant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Referenznummern> Referenznummern
    {
        get
        {
            return this._Referenznummern;
        }
        set
        {
            this._Referenznummern = value;
        }
    }
}
