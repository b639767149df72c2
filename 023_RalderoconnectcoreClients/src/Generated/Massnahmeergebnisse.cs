using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Massnahmeergebnisse in the schema.
/// </summary>
[Key("ID")]
public partial class Massnahmeergebnisse : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _TeilnahmeverlaufAbschnittID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _MassnahmzielErreicht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Vermittlungsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VermittlungBegruendung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _VermittlungDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VermittlungBetriebID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _VermittlungWirksamAb;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AussagenVermittlungsfaehigkeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AussagenVerbleib;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Taetigkeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VerbleibsgrundID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeendigungsgrundID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PostVermittlungsstatus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PostVermittlungBemerkung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ZielNichtErreichtGrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kurzbeurteilung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _EsfArbeitssuchend;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _EsfBildung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _EsfQualifizierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _EsfArbeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _RvEW;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ausbildungsform _VermittlungAusbildungsform;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VermittlungArbeitszeitform _VermittlungArbeitszeitform;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VermittlungAuftragstyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private WeitereVorgehensweise _WeiteresVorgehen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VerbleibsgrundText;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeendigungsgrundText;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _Bool1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _Bool2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _Bool3;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _String1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _String2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _String3;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ergebnis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Beendigungsgruende _Beendigungsgrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Verbleibsgruende _Verbleibsgrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontakte _Kontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufsStufen _TeilnahmeverlaufAbschnitt;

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
    public virtual Nullable<int> TeilnahmeverlaufAbschnittID
    {
        get
        {
            return this._TeilnahmeverlaufAbschnittID;
        }
        set
        {
            this._TeilnahmeverlaufAbschnittID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> MassnahmzielErreicht
    {
        get
        {
            return this._MassnahmzielErreicht;
        }
        set
        {
            this._MassnahmzielErreicht = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Vermittlungsart
    {
        get
        {
            return this._Vermittlungsart;
        }
        set
        {
            this._Vermittlungsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VermittlungBegruendung
    {
        get
        {
            return this._VermittlungBegruendung;
        }
        set
        {
            this._VermittlungBegruendung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> VermittlungDatum
    {
        get
        {
            return this._VermittlungDatum;
        }
        set
        {
            this._VermittlungDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VermittlungBetriebID
    {
        get
        {
            return this._VermittlungBetriebID;
        }
        set
        {
            this._VermittlungBetriebID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> VermittlungWirksamAb
    {
        get
        {
            return this._VermittlungWirksamAb;
        }
        set
        {
            this._VermittlungWirksamAb = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AussagenVermittlungsfaehigkeit
    {
        get
        {
            return this._AussagenVermittlungsfaehigkeit;
        }
        set
        {
            this._AussagenVermittlungsfaehigkeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AussagenVerbleib
    {
        get
        {
            return this._AussagenVerbleib;
        }
        set
        {
            this._AussagenVerbleib = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Taetigkeit
    {
        get
        {
            return this._Taetigkeit;
        }
        set
        {
            this._Taetigkeit = value;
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
    public virtual Nullable<int> VerbleibsgrundID
    {
        get
        {
            return this._VerbleibsgrundID;
        }
        set
        {
            this._VerbleibsgrundID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeendigungsgrundID
    {
        get
        {
            return this._BeendigungsgrundID;
        }
        set
        {
            this._BeendigungsgrundID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> PostVermittlungsstatus
    {
        get
        {
            return this._PostVermittlungsstatus;
        }
        set
        {
            this._PostVermittlungsstatus = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PostVermittlungBemerkung
    {
        get
        {
            return this._PostVermittlungBemerkung;
        }
        set
        {
            this._PostVermittlungBemerkung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ZielNichtErreichtGrund
    {
        get
        {
            return this._ZielNichtErreichtGrund;
        }
        set
        {
            this._ZielNichtErreichtGrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kurzbeurteilung
    {
        get
        {
            return this._Kurzbeurteilung;
        }
        set
        {
            this._Kurzbeurteilung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> EsfArbeitssuchend
    {
        get
        {
            return this._EsfArbeitssuchend;
        }
        set
        {
            this._EsfArbeitssuchend = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> EsfBildung
    {
        get
        {
            return this._EsfBildung;
        }
        set
        {
            this._EsfBildung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> EsfQualifizierung
    {
        get
        {
            return this._EsfQualifizierung;
        }
        set
        {
            this._EsfQualifizierung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> EsfArbeit
    {
        get
        {
            return this._EsfArbeit;
        }
        set
        {
            this._EsfArbeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string RvEW
    {
        get
        {
            return this._RvEW;
        }
        set
        {
            this._RvEW = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ausbildungsform VermittlungAusbildungsform
    {
        get
        {
            return this._VermittlungAusbildungsform;
        }
        set
        {
            this._VermittlungAusbildungsform = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VermittlungArbeitszeitform VermittlungArbeitszeitform
    {
        get
        {
            return this._VermittlungArbeitszeitform;
        }
        set
        {
            this._VermittlungArbeitszeitform = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VermittlungAuftragstyp
    {
        get
        {
            return this._VermittlungAuftragstyp;
        }
        set
        {
            this._VermittlungAuftragstyp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual WeitereVorgehensweise WeiteresVorgehen
    {
        get
        {
            return this._WeiteresVorgehen;
        }
        set
        {
            this._WeiteresVorgehen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VerbleibsgrundText
    {
        get
        {
            return this._VerbleibsgrundText;
        }
        set
        {
            this._VerbleibsgrundText = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeendigungsgrundText
    {
        get
        {
            return this._BeendigungsgrundText;
        }
        set
        {
            this._BeendigungsgrundText = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> Bool1
    {
        get
        {
            return this._Bool1;
        }
        set
        {
            this._Bool1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> Bool2
    {
        get
        {
            return this._Bool2;
        }
        set
        {
            this._Bool2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> Bool3
    {
        get
        {
            return this._Bool3;
        }
        set
        {
            this._Bool3 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string String1
    {
        get
        {
            return this._String1;
        }
        set
        {
            this._String1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string String2
    {
        get
        {
            return this._String2;
        }
        set
        {
            this._String2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string String3
    {
        get
        {
            return this._String3;
        }
        set
        {
            this._String3 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ergebnis
    {
        get
        {
            return this._Ergebnis;
        }
        set
        {
            this._Ergebnis = value;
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
    public virtual Beendigungsgruende Beendigungsgrund
    {
        get
        {
            return this._Beendigungsgrund;
        }
        set
        {
            this._Beendigungsgrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Verbleibsgruende Verbleibsgrund
    {
        get
        {
            return this._Verbleibsgrund;
        }
        set
        {
            this._Verbleibsgrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kontakte Kontakt
    {
        get
        {
            return this._Kontakt;
        }
        set
        {
            this._Kontakt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnahmeverlauf Teilnahmeverlauf
    {
        get
        {
            return this._Teilnahmeverlauf;
        }
        set
        {
            this._Teilnahmeverlauf = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufsStufen TeilnahmeverlaufAbschnitt
    {
        get
        {
            return this._TeilnahmeverlaufAbschnitt;
        }
        set
        {
            this._TeilnahmeverlaufAbschnitt = value;
        }
    }
}
