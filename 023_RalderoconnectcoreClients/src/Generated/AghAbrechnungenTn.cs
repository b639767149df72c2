using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AghAbrechnungenTn in the schema.
/// </summary>
[Key("ID")]
public partial class AghAbrechnungenTn : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AbrechnungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _CoSachID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _LfdNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Programm;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Teilnahmezeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _TnStundenWöchentlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _TnStundenMonatlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _TnTage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private decimal _MaeProStunde;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private decimal _FahrkostenIndividuell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _FahrkostenMonatlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AnerkannteTeilnahmetage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Anwesenheitstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FehltageEntschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FehltageUnentschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Praktikumstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Qualifizierungstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Teilnahmetage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Urlaubstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungEintritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _BeanstandungEintrittWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungAustritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _BeanstandungAustrittWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungTnStundenMonatlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _BeanstandungTnStundenMonatlichWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungTnTage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _BeanstandungTnTageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungMaeProStunde;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _BeanstandungMaeProStundeWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungFahrkostenIndividuell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _BeanstandungFahrkostenIndividuellWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungAnerkannteTeilnahmetage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungAnerkannteTeilnahmetageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungAnwesenheitstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungAnwesenheitstageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungFehltageEntschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungFehltageEntschuldigtWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungFehltageUnentschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungFehltageUnentschuldigtWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungPraktikumstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungPraktikumstageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungQualifizierungstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungQualifizierungstageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungTeilnahmetage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungTeilnahmetageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungUrlaubstage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BeanstandungUrlaubstageWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BeanstandungFahrkostenMonatlich;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _BeanstandungFahrkostenMonatlichWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AuszahlungFK;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AuszahlungMKP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AuszahlungMAE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AuszahlungGesamt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _AuszahlungBestätigtAm;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AuszahlungTnT;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _AuszahlungTnStunden;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _ZahlungExportDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _ZahlungExportBetrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _VorabAusgezahlt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VorabBemerkung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _VorabAuszahlungsdatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VerarbeitungTyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _VerarbeitungZeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AghAbrechnungen _Abrechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Teilnahmeverlauf;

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
    public virtual int AbrechnungID
    {
        get
        {
            return this._AbrechnungID;
        }
        set
        {
            this._AbrechnungID = value;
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
    public virtual Nullable<Guid> CoSachID
    {
        get
        {
            return this._CoSachID;
        }
        set
        {
            this._CoSachID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Status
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
    public virtual int LfdNr
    {
        get
        {
            return this._LfdNr;
        }
        set
        {
            this._LfdNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Programm
    {
        get
        {
            return this._Programm;
        }
        set
        {
            this._Programm = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Teilnahmezeitraum
    {
        get
        {
            return this._Teilnahmezeitraum;
        }
        set
        {
            this._Teilnahmezeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double TnStundenWöchentlich
    {
        get
        {
            return this._TnStundenWöchentlich;
        }
        set
        {
            this._TnStundenWöchentlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> TnStundenMonatlich
    {
        get
        {
            return this._TnStundenMonatlich;
        }
        set
        {
            this._TnStundenMonatlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double TnTage
    {
        get
        {
            return this._TnTage;
        }
        set
        {
            this._TnTage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual decimal MaeProStunde
    {
        get
        {
            return this._MaeProStunde;
        }
        set
        {
            this._MaeProStunde = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual decimal FahrkostenIndividuell
    {
        get
        {
            return this._FahrkostenIndividuell;
        }
        set
        {
            this._FahrkostenIndividuell = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> FahrkostenMonatlich
    {
        get
        {
            return this._FahrkostenMonatlich;
        }
        set
        {
            this._FahrkostenMonatlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AnerkannteTeilnahmetage
    {
        get
        {
            return this._AnerkannteTeilnahmetage;
        }
        set
        {
            this._AnerkannteTeilnahmetage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Anwesenheitstage
    {
        get
        {
            return this._Anwesenheitstage;
        }
        set
        {
            this._Anwesenheitstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FehltageEntschuldigt
    {
        get
        {
            return this._FehltageEntschuldigt;
        }
        set
        {
            this._FehltageEntschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FehltageUnentschuldigt
    {
        get
        {
            return this._FehltageUnentschuldigt;
        }
        set
        {
            this._FehltageUnentschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Praktikumstage
    {
        get
        {
            return this._Praktikumstage;
        }
        set
        {
            this._Praktikumstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Qualifizierungstage
    {
        get
        {
            return this._Qualifizierungstage;
        }
        set
        {
            this._Qualifizierungstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Teilnahmetage
    {
        get
        {
            return this._Teilnahmetage;
        }
        set
        {
            this._Teilnahmetage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Urlaubstage
    {
        get
        {
            return this._Urlaubstage;
        }
        set
        {
            this._Urlaubstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungEintritt
    {
        get
        {
            return this._BeanstandungEintritt;
        }
        set
        {
            this._BeanstandungEintritt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> BeanstandungEintrittWert
    {
        get
        {
            return this._BeanstandungEintrittWert;
        }
        set
        {
            this._BeanstandungEintrittWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungAustritt
    {
        get
        {
            return this._BeanstandungAustritt;
        }
        set
        {
            this._BeanstandungAustritt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> BeanstandungAustrittWert
    {
        get
        {
            return this._BeanstandungAustrittWert;
        }
        set
        {
            this._BeanstandungAustrittWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungTnStundenMonatlich
    {
        get
        {
            return this._BeanstandungTnStundenMonatlich;
        }
        set
        {
            this._BeanstandungTnStundenMonatlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> BeanstandungTnStundenMonatlichWert
    {
        get
        {
            return this._BeanstandungTnStundenMonatlichWert;
        }
        set
        {
            this._BeanstandungTnStundenMonatlichWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungTnTage
    {
        get
        {
            return this._BeanstandungTnTage;
        }
        set
        {
            this._BeanstandungTnTage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> BeanstandungTnTageWert
    {
        get
        {
            return this._BeanstandungTnTageWert;
        }
        set
        {
            this._BeanstandungTnTageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungMaeProStunde
    {
        get
        {
            return this._BeanstandungMaeProStunde;
        }
        set
        {
            this._BeanstandungMaeProStunde = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> BeanstandungMaeProStundeWert
    {
        get
        {
            return this._BeanstandungMaeProStundeWert;
        }
        set
        {
            this._BeanstandungMaeProStundeWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungFahrkostenIndividuell
    {
        get
        {
            return this._BeanstandungFahrkostenIndividuell;
        }
        set
        {
            this._BeanstandungFahrkostenIndividuell = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> BeanstandungFahrkostenIndividuellWert
    {
        get
        {
            return this._BeanstandungFahrkostenIndividuellWert;
        }
        set
        {
            this._BeanstandungFahrkostenIndividuellWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungAnerkannteTeilnahmetage
    {
        get
        {
            return this._BeanstandungAnerkannteTeilnahmetage;
        }
        set
        {
            this._BeanstandungAnerkannteTeilnahmetage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungAnerkannteTeilnahmetageWert
    {
        get
        {
            return this._BeanstandungAnerkannteTeilnahmetageWert;
        }
        set
        {
            this._BeanstandungAnerkannteTeilnahmetageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungAnwesenheitstage
    {
        get
        {
            return this._BeanstandungAnwesenheitstage;
        }
        set
        {
            this._BeanstandungAnwesenheitstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungAnwesenheitstageWert
    {
        get
        {
            return this._BeanstandungAnwesenheitstageWert;
        }
        set
        {
            this._BeanstandungAnwesenheitstageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungFehltageEntschuldigt
    {
        get
        {
            return this._BeanstandungFehltageEntschuldigt;
        }
        set
        {
            this._BeanstandungFehltageEntschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungFehltageEntschuldigtWert
    {
        get
        {
            return this._BeanstandungFehltageEntschuldigtWert;
        }
        set
        {
            this._BeanstandungFehltageEntschuldigtWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungFehltageUnentschuldigt
    {
        get
        {
            return this._BeanstandungFehltageUnentschuldigt;
        }
        set
        {
            this._BeanstandungFehltageUnentschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungFehltageUnentschuldigtWert
    {
        get
        {
            return this._BeanstandungFehltageUnentschuldigtWert;
        }
        set
        {
            this._BeanstandungFehltageUnentschuldigtWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungPraktikumstage
    {
        get
        {
            return this._BeanstandungPraktikumstage;
        }
        set
        {
            this._BeanstandungPraktikumstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungPraktikumstageWert
    {
        get
        {
            return this._BeanstandungPraktikumstageWert;
        }
        set
        {
            this._BeanstandungPraktikumstageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungQualifizierungstage
    {
        get
        {
            return this._BeanstandungQualifizierungstage;
        }
        set
        {
            this._BeanstandungQualifizierungstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungQualifizierungstageWert
    {
        get
        {
            return this._BeanstandungQualifizierungstageWert;
        }
        set
        {
            this._BeanstandungQualifizierungstageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungTeilnahmetage
    {
        get
        {
            return this._BeanstandungTeilnahmetage;
        }
        set
        {
            this._BeanstandungTeilnahmetage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungTeilnahmetageWert
    {
        get
        {
            return this._BeanstandungTeilnahmetageWert;
        }
        set
        {
            this._BeanstandungTeilnahmetageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungUrlaubstage
    {
        get
        {
            return this._BeanstandungUrlaubstage;
        }
        set
        {
            this._BeanstandungUrlaubstage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BeanstandungUrlaubstageWert
    {
        get
        {
            return this._BeanstandungUrlaubstageWert;
        }
        set
        {
            this._BeanstandungUrlaubstageWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BeanstandungFahrkostenMonatlich
    {
        get
        {
            return this._BeanstandungFahrkostenMonatlich;
        }
        set
        {
            this._BeanstandungFahrkostenMonatlich = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> BeanstandungFahrkostenMonatlichWert
    {
        get
        {
            return this._BeanstandungFahrkostenMonatlichWert;
        }
        set
        {
            this._BeanstandungFahrkostenMonatlichWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> AuszahlungFK
    {
        get
        {
            return this._AuszahlungFK;
        }
        set
        {
            this._AuszahlungFK = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> AuszahlungMKP
    {
        get
        {
            return this._AuszahlungMKP;
        }
        set
        {
            this._AuszahlungMKP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> AuszahlungMAE
    {
        get
        {
            return this._AuszahlungMAE;
        }
        set
        {
            this._AuszahlungMAE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> AuszahlungGesamt
    {
        get
        {
            return this._AuszahlungGesamt;
        }
        set
        {
            this._AuszahlungGesamt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> AuszahlungBestätigtAm
    {
        get
        {
            return this._AuszahlungBestätigtAm;
        }
        set
        {
            this._AuszahlungBestätigtAm = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AuszahlungTnT
    {
        get
        {
            return this._AuszahlungTnT;
        }
        set
        {
            this._AuszahlungTnT = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> AuszahlungTnStunden
    {
        get
        {
            return this._AuszahlungTnStunden;
        }
        set
        {
            this._AuszahlungTnStunden = value;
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
    public virtual Nullable<DateTimeOffset> ZahlungExportDatum
    {
        get
        {
            return this._ZahlungExportDatum;
        }
        set
        {
            this._ZahlungExportDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> ZahlungExportBetrag
    {
        get
        {
            return this._ZahlungExportBetrag;
        }
        set
        {
            this._ZahlungExportBetrag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> VorabAusgezahlt
    {
        get
        {
            return this._VorabAusgezahlt;
        }
        set
        {
            this._VorabAusgezahlt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VorabBemerkung
    {
        get
        {
            return this._VorabBemerkung;
        }
        set
        {
            this._VorabBemerkung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> VorabAuszahlungsdatum
    {
        get
        {
            return this._VorabAuszahlungsdatum;
        }
        set
        {
            this._VorabAuszahlungsdatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VerarbeitungTyp
    {
        get
        {
            return this._VerarbeitungTyp;
        }
        set
        {
            this._VerarbeitungTyp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> VerarbeitungZeit
    {
        get
        {
            return this._VerarbeitungZeit;
        }
        set
        {
            this._VerarbeitungZeit = value;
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
    public virtual AghAbrechnungen Abrechnung
    {
        get
        {
            return this._Abrechnung;
        }
        set
        {
            this._Abrechnung = value;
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
}
