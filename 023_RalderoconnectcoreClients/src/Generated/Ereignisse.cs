using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Ereignisse in the schema.
/// </summary>
[Key("EreignisID")]
public partial class Ereignisse : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Guid _EreignisID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Benutzer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _BezugID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DateinameQuit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DateinameXml;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DateinameZip;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _DokumentID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EmawVersion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EreignisArt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _EreignisDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FehlerBA;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KundeCosachID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _MassnahmeNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _MaßnahmeIdAndTnIdCalculated;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Namenszusatz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _TraegerBezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _TraegerNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _Uebertragungszeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KundeTyp _Kunde;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AghAbrechnungenEreignisse> _AghAbrechnungenEreignisse = new Collection<AghAbrechnungenEreignisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AsaAbrechnungenTn> _AsaAbrechnungenTnAntwort = new Collection<AsaAbrechnungenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AsaAbrechnungenTn> _AsaAbrechnungenTnAufforderung = new Collection<AsaAbrechnungenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Dokumente _Dokument;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Formulare> _Formulare = new Collection<Formulare>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Guid EreignisID
    {
        get
        {
            return this._EreignisID;
        }
        set
        {
            this._EreignisID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Benutzer
    {
        get
        {
            return this._Benutzer;
        }
        set
        {
            this._Benutzer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<Guid> BezugID
    {
        get
        {
            return this._BezugID;
        }
        set
        {
            this._BezugID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DateinameQuit
    {
        get
        {
            return this._DateinameQuit;
        }
        set
        {
            this._DateinameQuit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DateinameXml
    {
        get
        {
            return this._DateinameXml;
        }
        set
        {
            this._DateinameXml = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DateinameZip
    {
        get
        {
            return this._DateinameZip;
        }
        set
        {
            this._DateinameZip = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int DokumentID
    {
        get
        {
            return this._DokumentID;
        }
        set
        {
            this._DokumentID = value;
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
    public virtual string EmawVersion
    {
        get
        {
            return this._EmawVersion;
        }
        set
        {
            this._EmawVersion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string EreignisArt
    {
        get
        {
            return this._EreignisArt;
        }
        set
        {
            this._EreignisArt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset EreignisDatum
    {
        get
        {
            return this._EreignisDatum;
        }
        set
        {
            this._EreignisDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FehlerBA
    {
        get
        {
            return this._FehlerBA;
        }
        set
        {
            this._FehlerBA = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KundeCosachID
    {
        get
        {
            return this._KundeCosachID;
        }
        set
        {
            this._KundeCosachID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int MandantID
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
    public virtual string MassnahmeNr
    {
        get
        {
            return this._MassnahmeNr;
        }
        set
        {
            this._MassnahmeNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string MaßnahmeIdAndTnIdCalculated
    {
        get
        {
            return this._MaßnahmeIdAndTnIdCalculated;
        }
        set
        {
            this._MaßnahmeIdAndTnIdCalculated = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Namenszusatz
    {
        get
        {
            return this._Namenszusatz;
        }
        set
        {
            this._Namenszusatz = value;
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
    public virtual string TraegerBezeichnung
    {
        get
        {
            return this._TraegerBezeichnung;
        }
        set
        {
            this._TraegerBezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string TraegerNr
    {
        get
        {
            return this._TraegerNr;
        }
        set
        {
            this._TraegerNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset Uebertragungszeit
    {
        get
        {
            return this._Uebertragungszeit;
        }
        set
        {
            this._Uebertragungszeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KundeTyp Kunde
    {
        get
        {
            return this._Kunde;
        }
        set
        {
            this._Kunde = value;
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
    public virtual Collection<AghAbrechnungenEreignisse> AghAbrechnungenEreignisse
    {
        get
        {
            return this._AghAbrechnungenEreignisse;
        }
        set
        {
            this._AghAbrechnungenEreignisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AsaAbrechnungenTn> AsaAbrechnungenTnAntwort
    {
        get
        {
            return this._AsaAbrechnungenTnAntwort;
        }
        set
        {
            this._AsaAbrechnungenTnAntwort = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AsaAbrechnungenTn> AsaAbrechnungenTnAufforderung
    {
        get
        {
            return this._AsaAbrechnungenTnAufforderung;
        }
        set
        {
            this._AsaAbrechnungenTnAufforderung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Dokumente Dokument
    {
        get
        {
            return this._Dokument;
        }
        set
        {
            this._Dokument = value;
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
    public virtual Collection<Formulare> Formulare
    {
        get
        {
            return this._Formulare;
        }
        set
        {
            this._Formulare = value;
        }
    }
}
