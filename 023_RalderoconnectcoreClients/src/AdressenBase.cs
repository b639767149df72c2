namespace Raldero.connect.core.Clients;

using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Microsoft.OData.Client;

[Microsoft.OData.Client.KeyAttribute("ID")]
public class AdressenBase: BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Anzeigename;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AdressenType _Anschrift;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KommunikationType _Kommunikation;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Gueltigkeit;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IstKorrespondenzanschrift;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IstHauptanschrift;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _LandID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BundeslandID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _RechnungSchnittstellenArt;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _RechnungSchnittstellenVersion;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Bundeslaender _Bundesland;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Laender _Land;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static AdressenBase CreateAdressenBase(int ID, string anzeigename)
    {
        AdressenBase adressenBase = new AdressenBase();
        adressenBase.ID = ID;
        adressenBase.Anzeigename = anzeigename;
        return adressenBase;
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
    [Required(ErrorMessage="Anzeigename is required.")]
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
    public virtual AdressenType Anschrift
    {
        get
        {
            return this._Anschrift;
        }
        set
        {
            this._Anschrift = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KommunikationType Kommunikation
    {
        get
        {
            return this._Kommunikation;
        }
        set
        {
            this._Kommunikation = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Gueltigkeit
    {
        get
        {
            return this._Gueltigkeit;
        }
        set
        {
            this._Gueltigkeit = value;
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
    public virtual Nullable<bool> IstKorrespondenzanschrift
    {
        get
        {
            return this._IstKorrespondenzanschrift;
        }
        set
        {
            this._IstKorrespondenzanschrift = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> IstHauptanschrift
    {
        get
        {
            return this._IstHauptanschrift;
        }
        set
        {
            this._IstHauptanschrift = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> LandID
    {
        get
        {
            return this._LandID;
        }
        set
        {
            this._LandID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BundeslandID
    {
        get
        {
            return this._BundeslandID;
        }
        set
        {
            this._BundeslandID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> RechnungSchnittstellenArt
    {
        get
        {
            return this._RechnungSchnittstellenArt;
        }
        set
        {
            this._RechnungSchnittstellenArt = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string RechnungSchnittstellenVersion
    {
        get
        {
            return this._RechnungSchnittstellenVersion;
        }
        set
        {
            this._RechnungSchnittstellenVersion = value;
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
    public virtual Bundeslaender Bundesland
    {
        get
        {
            return this._Bundesland;
        }
        set
        {
            this._Bundesland = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Laender Land
    {
        get
        {
            return this._Land;
        }
        set
        {
            this._Land = value;
        }
    }
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FilterfelderAdressen> _FilterfelderAdressen = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FilterfelderAdressen> FilterfelderAdressen
    {
        get
        {
            return this._FilterfelderAdressen;
        }
        set
        {
            this._FilterfelderAdressen = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AdressenTelefonIndex> _TelefonIndex = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AdressenTelefonIndex> TelefonIndex
    {
        get
        {
            return this._TelefonIndex;
        }
        set
        {
            this._TelefonIndex = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AuftraegeKursNetVeranstaltungen> _AuftragKursNetVeranstaltung = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AuftraegeKursNetVeranstaltungen> AuftragKursNetVeranstaltung
    {
        get
        {
            return this._AuftragKursNetVeranstaltung;
        }
        set
        {
            this._AuftragKursNetVeranstaltung = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Referenznummern> _Referenznummern = [];
    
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
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Reiseziele> _ReisezieleStart = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Reiseziele> ReisezieleStart
    {
        get
        {
            return this._ReisezieleStart;
        }
        set
        {
            this._ReisezieleStart = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Reiseziele> _ReisezieleZiel = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Reiseziele> ReisezieleZiel
    {
        get
        {
            return this._ReisezieleZiel;
        }
        set
        {
            this._ReisezieleZiel = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FahrkostenlistenTnPositionen> _FahrkostenPositionenStart = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FahrkostenlistenTnPositionen> FahrkostenPositionenStart
    {
        get
        {
            return this._FahrkostenPositionenStart;
        }
        set
        {
            this._FahrkostenPositionenStart = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FahrkostenlistenTnPositionen> _FahrkostenPositionenZiel = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FahrkostenlistenTnPositionen> FahrkostenPositionenZiel
    {
        get
        {
            return this._FahrkostenPositionenZiel;
        }
        set
        {
            this._FahrkostenPositionenZiel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungen> _RechnungenAdr = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Rechnungen> RechnungenAdr
    {
        get
        {
            return this._RechnungenAdr;
        }
        set
        {
            this._RechnungenAdr = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Unterrichtsplanung> _Unterrichtsplanung = [];
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Unterrichtsplanung> Unterrichtsplanung
    {
        get
        {
            return this._Unterrichtsplanung;
        }
        set
        {
            this._Unterrichtsplanung = value;
        }
    }

    public AdressenBase()
    {
    }

    public AdressenBase(string Anzeigename) :
        this()
    {
        this.Anzeigename = Anzeigename;
    }

    public static bool operator == (AdressenBase Address1, AdressenBase Address2)
    {
        if (ReferenceEquals(Address1, Address2))
            return true;
        if (Address1 is null || Address2 is null)
            return false;

        return Address1.Anschrift == Address2.Anschrift
            && Address1.Anzeigename == Address2.Anzeigename
            && Address1.BundeslandID == Address2.BundeslandID
            && Address1.Gueltigkeit == Address2.Gueltigkeit
            && Address1.Kommunikation == Address2.Kommunikation
            && Address1.LandID == Address2.LandID;
    }

    public static bool operator != (AdressenBase Address1, AdressenBase Address2)
    {
        return !(Address1 == Address2);
    }

    /// <summary>
    /// macht die ganzen Warnungen weg
    /// </summary>
    public override bool Equals(object? o)
    {
        return base.Equals(o);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public string ToName(NameType.NameFormat nameFormat)
    {
        switch (this)
        {
            case PersonenAdressen pe:
                return pe.Name.ToString(nameFormat);

            case FirmenAdressen fe:
                if (!string.IsNullOrWhiteSpace(fe.Name.ToString(nameFormat)))
                    return fe.Name.ToString(nameFormat);
                else
                    if (!string.IsNullOrWhiteSpace(fe.Firmenname.ToString()))
                        return fe.Firmenname.ToString();
                    else
                        return fe.Firma?.ToName(NameType.NameFormat.TitelVornameNachname);

            default:
                return string.Concat(
                [
                    this.Anzeigename,
                    " (",
                    this.Anschrift.Plz,
                    " ",
                    this.Anschrift.Ort,
                    " )"
                ]);
        }
    }

    public override string ToString()
    {
        return this.Anschrift.ToString() + Environment.NewLine + this.Kommunikation.ToString();
    }

    public string ToString(string Delimiter)
    {
        string Delim = Delimiter;
        return string.Join(
            Delim,
            [
                this.Anschrift.ToString(Delimiter),
                this.Kommunikation.ToString(Delimiter)
            ]);
    }
}

public class AdressenTelefonIndexSingle : DataServiceQuerySingle<AdressenTelefonIndex>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AdressenBaseSingle _Adresse;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    public AdressenTelefonIndexSingle(DataServiceContext context, string path) : 
            base(context, path)
    {
    }
    
    public AdressenTelefonIndexSingle(DataServiceContext context, string path, bool isComposable) : 
            base(context, path, isComposable)
    {
    }

    public AdressenTelefonIndexSingle(DataServiceQuerySingle<AdressenTelefonIndex> query) : 
            base(query)
    {
    }  
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AdressenBaseSingle Adresse
    {
        get
        {
            if ((this.IsComposable == false))
            {
                throw new NotSupportedException("The previous function is not composable.");
            }
            if ((this._Adresse == null))
            {
                this._Adresse = new AdressenBaseSingle(this.Context, this.GetPath("Adresse"));
            }
            return this._Adresse;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if ((this.IsComposable == false))
            {
                throw new NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(this.Context, this.GetPath("Firma"));
            }
            return this._Firma;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person
    {
        get
        {
            if ((this.IsComposable == false))
            {
                throw new NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person == null))
            {
                this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
            }
            return this._Person;
        }
    }
}
