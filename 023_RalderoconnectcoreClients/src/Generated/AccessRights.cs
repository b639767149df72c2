using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AccessRights in the schema.
/// </summary>
[Key("ID")]
public partial class AccessRights : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AuftragstypID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Level;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ObjectID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PersonID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _TeilnehmerfilterID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ZuständigkeitID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeTypen _Auftragstyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Objects _Object;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnehmerfilter _Teilnehmerfilter;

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
    public virtual Nullable<int> AuftragstypID
    {
        get
        {
            return this._AuftragstypID;
        }
        set
        {
            this._AuftragstypID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Level
    {
        get
        {
            return this._Level;
        }
        set
        {
            this._Level = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> MandantID
    {
        get
        {
            return this._MandantID;
        }
        set
        {
            this._MandantID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ObjectID
    {
        get
        {
            return this._ObjectID;
        }
        set
        {
            this._ObjectID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> PersonID
    {
        get
        {
            return this._PersonID;
        }
        set
        {
            this._PersonID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> TeilnehmerfilterID
    {
        get
        {
            return this._TeilnehmerfilterID;
        }
        set
        {
            this._TeilnehmerfilterID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ZuständigkeitID
    {
        get
        {
            return this._ZuständigkeitID;
        }
        set
        {
            this._ZuständigkeitID = value;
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
    public virtual ZeitraumType Zeitraum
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
    public virtual AuftraegeTypen Auftragstyp
    {
        get
        {
            return this._Auftragstyp;
        }
        set
        {
            this._Auftragstyp = value;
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
    public virtual Objects Object
    {
        get
        {
            return this._Object;
        }
        set
        {
            this._Object = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBase Person
    {
        get
        {
            return this._Person;
        }
        set
        {
            this._Person = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnehmerfilter Teilnehmerfilter
    {
        get
        {
            return this._Teilnehmerfilter;
        }
        set
        {
            this._Teilnehmerfilter = value;
        }
    }
}
