using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Buchungen in the schema.
/// </summary>
[Key("ID")]
public partial class Buchungen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _BuchungsstapelID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _WKZ;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _Umsatz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SH;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Gegenkonto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Konto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Belegfeld1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Belegfeld2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Datum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Buchungstext;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Herkunft;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kostenstelle;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _WirtschaftsjahrID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _WKZBasisFaktor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Buchungsschlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BelegID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _HerkunftID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PersonID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FirmaID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kostenträger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Dokumente _Beleg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Buchungsstapel _Buchungsstapel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Wirtschaftsjahre _Wirtschaftsjahr;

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
    public virtual int BuchungsstapelID
    {
        get
        {
            return this._BuchungsstapelID;
        }
        set
        {
            this._BuchungsstapelID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string WKZ
    {
        get
        {
            return this._WKZ;
        }
        set
        {
            this._WKZ = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> Umsatz
    {
        get
        {
            return this._Umsatz;
        }
        set
        {
            this._Umsatz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SH
    {
        get
        {
            return this._SH;
        }
        set
        {
            this._SH = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Gegenkonto
    {
        get
        {
            return this._Gegenkonto;
        }
        set
        {
            this._Gegenkonto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Konto
    {
        get
        {
            return this._Konto;
        }
        set
        {
            this._Konto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Belegfeld1
    {
        get
        {
            return this._Belegfeld1;
        }
        set
        {
            this._Belegfeld1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Belegfeld2
    {
        get
        {
            return this._Belegfeld2;
        }
        set
        {
            this._Belegfeld2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> Datum
    {
        get
        {
            return this._Datum;
        }
        set
        {
            this._Datum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Buchungstext
    {
        get
        {
            return this._Buchungstext;
        }
        set
        {
            this._Buchungstext = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Herkunft
    {
        get
        {
            return this._Herkunft;
        }
        set
        {
            this._Herkunft = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kostenstelle
    {
        get
        {
            return this._Kostenstelle;
        }
        set
        {
            this._Kostenstelle = value;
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
    public virtual int WirtschaftsjahrID
    {
        get
        {
            return this._WirtschaftsjahrID;
        }
        set
        {
            this._WirtschaftsjahrID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int WKZBasisFaktor
    {
        get
        {
            return this._WKZBasisFaktor;
        }
        set
        {
            this._WKZBasisFaktor = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Buchungsschlüssel
    {
        get
        {
            return this._Buchungsschlüssel;
        }
        set
        {
            this._Buchungsschlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BelegID
    {
        get
        {
            return this._BelegID;
        }
        set
        {
            this._BelegID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> HerkunftID
    {
        get
        {
            return this._HerkunftID;
        }
        set
        {
            this._HerkunftID = value;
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
    public virtual Nullable<int> FirmaID
    {
        get
        {
            return this._FirmaID;
        }
        set
        {
            this._FirmaID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kostenträger
    {
        get
        {
            return this._Kostenträger;
        }
        set
        {
            this._Kostenträger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Dokumente Beleg
    {
        get
        {
            return this._Beleg;
        }
        set
        {
            this._Beleg = value;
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
    public virtual Buchungsstapel Buchungsstapel
    {
        get
        {
            return this._Buchungsstapel;
        }
        set
        {
            this._Buchungsstapel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Wirtschaftsjahre Wirtschaftsjahr
    {
        get
        {
            return this._Wirtschaftsjahr;
        }
        set
        {
            this._Wirtschaftsjahr = value;
        }
    }
}
