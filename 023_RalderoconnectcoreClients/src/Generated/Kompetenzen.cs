using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Kompetenzen in the schema.
/// </summary>
[Key("ID")]
public partial class Kompetenzen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _EnumID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Beschreibung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Art;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Reihenfolge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AufträgeKompetenzen> _AufträgeKompetenzen = new Collection<AufträgeKompetenzen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BausteineTnAbschnitte> _BausteineTnAbschnitte = new Collection<BausteineTnAbschnitte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Feinziele> _Feinziele = new Collection<Feinziele>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<LehrpläneInhalte> _LehrpläneInhalte = new Collection<LehrpläneInhalte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Massnahmeplanung> _Massnahmeplanung = new Collection<Massnahmeplanung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MassnahmeplanungTn> _MassnahmeplanungTn = new Collection<MassnahmeplanungTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingTnErgebnisse1> _ProfilingTnErgebnisse1 = new Collection<ProfilingTnErgebnisse1>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingTnErgebnisse2> _ProfilingTnErgebnisse2 = new Collection<ProfilingTnErgebnisse2>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingVorlagenKompetenzen> _ProfilingVorlagenKompetenzen = new Collection<ProfilingVorlagenKompetenzen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UnterrichteInhalte> _UnterrichteInhalte = new Collection<UnterrichteInhalte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZielvereinbarungenAufgaben> _ZielvereinbarungenAufgaben = new Collection<ZielvereinbarungenAufgaben>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZielvereinbarungenFoerderbedarf> _ZielvereinbarungenFoerderbedarf = new Collection<ZielvereinbarungenFoerderbedarf>();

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
    public virtual Nullable<int> EnumID
    {
        get
        {
            return this._EnumID;
        }
        set
        {
            this._EnumID = value;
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
    public virtual string Beschreibung
    {
        get
        {
            return this._Beschreibung;
        }
        set
        {
            this._Beschreibung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Art
    {
        get
        {
            return this._Art;
        }
        set
        {
            this._Art = value;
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
    public virtual Collection<AufträgeKompetenzen> AufträgeKompetenzen
    {
        get
        {
            return this._AufträgeKompetenzen;
        }
        set
        {
            this._AufträgeKompetenzen = value;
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
    public virtual Collection<Feinziele> Feinziele
    {
        get
        {
            return this._Feinziele;
        }
        set
        {
            this._Feinziele = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<LehrpläneInhalte> LehrpläneInhalte
    {
        get
        {
            return this._LehrpläneInhalte;
        }
        set
        {
            this._LehrpläneInhalte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Massnahmeplanung> Massnahmeplanung
    {
        get
        {
            return this._Massnahmeplanung;
        }
        set
        {
            this._Massnahmeplanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MassnahmeplanungTn> MassnahmeplanungTn
    {
        get
        {
            return this._MassnahmeplanungTn;
        }
        set
        {
            this._MassnahmeplanungTn = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingTnErgebnisse1> ProfilingTnErgebnisse1
    {
        get
        {
            return this._ProfilingTnErgebnisse1;
        }
        set
        {
            this._ProfilingTnErgebnisse1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingTnErgebnisse2> ProfilingTnErgebnisse2
    {
        get
        {
            return this._ProfilingTnErgebnisse2;
        }
        set
        {
            this._ProfilingTnErgebnisse2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingVorlagenKompetenzen> ProfilingVorlagenKompetenzen
    {
        get
        {
            return this._ProfilingVorlagenKompetenzen;
        }
        set
        {
            this._ProfilingVorlagenKompetenzen = value;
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
    public virtual Collection<ZielvereinbarungenAufgaben> ZielvereinbarungenAufgaben
    {
        get
        {
            return this._ZielvereinbarungenAufgaben;
        }
        set
        {
            this._ZielvereinbarungenAufgaben = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ZielvereinbarungenFoerderbedarf> ZielvereinbarungenFoerderbedarf
    {
        get
        {
            return this._ZielvereinbarungenFoerderbedarf;
        }
        set
        {
            this._ZielvereinbarungenFoerderbedarf = value;
        }
    }
}
