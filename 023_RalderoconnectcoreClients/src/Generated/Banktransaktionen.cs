using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Banktransaktionen in the schema.
/// </summary>
[Key("ID")]
public partial class Banktransaktionen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _DebitorBankverbindungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _KreditorBankverbindungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Auftragstyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AmountType _BetragGesendet;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AmountType _BetragBestätigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VerwendungszweckSchlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Verwendungszweck;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Textschlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Textschlüsselergänzung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Checknummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _MandatIdentifikation;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _TransaktionsIdentifikation;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BankTransaktionsCode;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaPartyIdentification _Kreditor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaPartyIdentification _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaAccount _KreditorKonto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaAccount _DebitorKonto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaFinancialInstitutionIdentification _KreditorAgent;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SepaFinancialInstitutionIdentification _DebitorAgent;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EndToEndId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private byte[] _Transaktionsprotokoll;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private byte[] _SepaXml;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ParentBanktransaktionID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstSammler;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Banktransaktionen _ParentBanktransaktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Banktransaktionen> _ClientBanktransaktionen = new Collection<Banktransaktionen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Bankverbindungen _DebitorBankverbindung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Bankverbindungen _KreditorBankverbindung;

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
    public virtual Nullable<int> DebitorBankverbindungID
    {
        get
        {
            return this._DebitorBankverbindungID;
        }
        set
        {
            this._DebitorBankverbindungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> KreditorBankverbindungID
    {
        get
        {
            return this._KreditorBankverbindungID;
        }
        set
        {
            this._KreditorBankverbindungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Auftragstyp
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
    public virtual AmountType BetragGesendet
    {
        get
        {
            return this._BetragGesendet;
        }
        set
        {
            this._BetragGesendet = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AmountType BetragBestätigt
    {
        get
        {
            return this._BetragBestätigt;
        }
        set
        {
            this._BetragBestätigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VerwendungszweckSchlüssel
    {
        get
        {
            return this._VerwendungszweckSchlüssel;
        }
        set
        {
            this._VerwendungszweckSchlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Verwendungszweck
    {
        get
        {
            return this._Verwendungszweck;
        }
        set
        {
            this._Verwendungszweck = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Textschlüssel
    {
        get
        {
            return this._Textschlüssel;
        }
        set
        {
            this._Textschlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Textschlüsselergänzung
    {
        get
        {
            return this._Textschlüsselergänzung;
        }
        set
        {
            this._Textschlüsselergänzung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Checknummer
    {
        get
        {
            return this._Checknummer;
        }
        set
        {
            this._Checknummer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string MandatIdentifikation
    {
        get
        {
            return this._MandatIdentifikation;
        }
        set
        {
            this._MandatIdentifikation = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string TransaktionsIdentifikation
    {
        get
        {
            return this._TransaktionsIdentifikation;
        }
        set
        {
            this._TransaktionsIdentifikation = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BankTransaktionsCode
    {
        get
        {
            return this._BankTransaktionsCode;
        }
        set
        {
            this._BankTransaktionsCode = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaPartyIdentification Kreditor
    {
        get
        {
            return this._Kreditor;
        }
        set
        {
            this._Kreditor = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaPartyIdentification Debitor
    {
        get
        {
            return this._Debitor;
        }
        set
        {
            this._Debitor = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaAccount KreditorKonto
    {
        get
        {
            return this._KreditorKonto;
        }
        set
        {
            this._KreditorKonto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaAccount DebitorKonto
    {
        get
        {
            return this._DebitorKonto;
        }
        set
        {
            this._DebitorKonto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaFinancialInstitutionIdentification KreditorAgent
    {
        get
        {
            return this._KreditorAgent;
        }
        set
        {
            this._KreditorAgent = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SepaFinancialInstitutionIdentification DebitorAgent
    {
        get
        {
            return this._DebitorAgent;
        }
        set
        {
            this._DebitorAgent = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string EndToEndId
    {
        get
        {
            return this._EndToEndId;
        }
        set
        {
            this._EndToEndId = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual byte[] Transaktionsprotokoll
    {
        get
        {
            return this._Transaktionsprotokoll;
        }
        set
        {
            this._Transaktionsprotokoll = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual byte[] SepaXml
    {
        get
        {
            return this._SepaXml;
        }
        set
        {
            this._SepaXml = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bemerkungen
    {
        get
        {
            return this._Bemerkungen;
        }
        set
        {
            this._Bemerkungen = value;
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
    public virtual Nullable<int> ParentBanktransaktionID
    {
        get
        {
            return this._ParentBanktransaktionID;
        }
        set
        {
            this._ParentBanktransaktionID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstSammler
    {
        get
        {
            return this._IstSammler;
        }
        set
        {
            this._IstSammler = value;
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
    public virtual Banktransaktionen ParentBanktransaktion
    {
        get
        {
            return this._ParentBanktransaktion;
        }
        set
        {
            this._ParentBanktransaktion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Banktransaktionen> ClientBanktransaktionen
    {
        get
        {
            return this._ClientBanktransaktionen;
        }
        set
        {
            this._ClientBanktransaktionen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Bankverbindungen DebitorBankverbindung
    {
        get
        {
            return this._DebitorBankverbindung;
        }
        set
        {
            this._DebitorBankverbindung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Bankverbindungen KreditorBankverbindung
    {
        get
        {
            return this._KreditorBankverbindung;
        }
        set
        {
            this._KreditorBankverbindung = value;
        }
    }
}
