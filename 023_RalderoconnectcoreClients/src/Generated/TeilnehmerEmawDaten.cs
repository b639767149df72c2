using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerEmawDaten in the schema.
/// </summary>
[Key("ID")]
public partial class TeilnehmerEmawDaten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TraegerTyp _Traeger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KundeTyp _Kundendaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RegistrierungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _VerfahrenszweigNummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ApName;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ApAnrede;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ApTelefon;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ApEMail;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AnmeldungKontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _RueckmeldungKontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _Anmeldung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _Eintritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _Austritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _ZusageTräger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AbsageTräger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _ZusageAA;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AbsageAA;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AustrittVorzeitigTräger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AustrittVorzeitigAA;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AustrittBestätigung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AustrittAblehnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _LöschungAusEmaw;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _FragebogenEsf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _NichtantrittTräger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _NichtantrittBestätigung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _NichtantrittAblehnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignis _AsaPhase1Ende;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BemerkungCoSach;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Verfahrenszweige _Verfahrenszweig;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Registrierung;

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
    public virtual TraegerTyp Traeger
    {
        get
        {
            return this._Traeger;
        }
        set
        {
            this._Traeger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KundeTyp Kundendaten
    {
        get
        {
            return this._Kundendaten;
        }
        set
        {
            this._Kundendaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int RegistrierungID
    {
        get
        {
            return this._RegistrierungID;
        }
        set
        {
            this._RegistrierungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string VerfahrenszweigNummer
    {
        get
        {
            return this._VerfahrenszweigNummer;
        }
        set
        {
            this._VerfahrenszweigNummer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ApName
    {
        get
        {
            return this._ApName;
        }
        set
        {
            this._ApName = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ApAnrede
    {
        get
        {
            return this._ApAnrede;
        }
        set
        {
            this._ApAnrede = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ApTelefon
    {
        get
        {
            return this._ApTelefon;
        }
        set
        {
            this._ApTelefon = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ApEMail
    {
        get
        {
            return this._ApEMail;
        }
        set
        {
            this._ApEMail = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AnmeldungKontakt
    {
        get
        {
            return this._AnmeldungKontakt;
        }
        set
        {
            this._AnmeldungKontakt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis RueckmeldungKontakt
    {
        get
        {
            return this._RueckmeldungKontakt;
        }
        set
        {
            this._RueckmeldungKontakt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis Anmeldung
    {
        get
        {
            return this._Anmeldung;
        }
        set
        {
            this._Anmeldung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis Eintritt
    {
        get
        {
            return this._Eintritt;
        }
        set
        {
            this._Eintritt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis Austritt
    {
        get
        {
            return this._Austritt;
        }
        set
        {
            this._Austritt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis ZusageTräger
    {
        get
        {
            return this._ZusageTräger;
        }
        set
        {
            this._ZusageTräger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AbsageTräger
    {
        get
        {
            return this._AbsageTräger;
        }
        set
        {
            this._AbsageTräger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis ZusageAA
    {
        get
        {
            return this._ZusageAA;
        }
        set
        {
            this._ZusageAA = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AbsageAA
    {
        get
        {
            return this._AbsageAA;
        }
        set
        {
            this._AbsageAA = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AustrittVorzeitigTräger
    {
        get
        {
            return this._AustrittVorzeitigTräger;
        }
        set
        {
            this._AustrittVorzeitigTräger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AustrittVorzeitigAA
    {
        get
        {
            return this._AustrittVorzeitigAA;
        }
        set
        {
            this._AustrittVorzeitigAA = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AustrittBestätigung
    {
        get
        {
            return this._AustrittBestätigung;
        }
        set
        {
            this._AustrittBestätigung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AustrittAblehnung
    {
        get
        {
            return this._AustrittAblehnung;
        }
        set
        {
            this._AustrittAblehnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis LöschungAusEmaw
    {
        get
        {
            return this._LöschungAusEmaw;
        }
        set
        {
            this._LöschungAusEmaw = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis FragebogenEsf
    {
        get
        {
            return this._FragebogenEsf;
        }
        set
        {
            this._FragebogenEsf = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis NichtantrittTräger
    {
        get
        {
            return this._NichtantrittTräger;
        }
        set
        {
            this._NichtantrittTräger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis NichtantrittBestätigung
    {
        get
        {
            return this._NichtantrittBestätigung;
        }
        set
        {
            this._NichtantrittBestätigung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis NichtantrittAblehnung
    {
        get
        {
            return this._NichtantrittAblehnung;
        }
        set
        {
            this._NichtantrittAblehnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignis AsaPhase1Ende
    {
        get
        {
            return this._AsaPhase1Ende;
        }
        set
        {
            this._AsaPhase1Ende = value;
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
    public virtual string BemerkungCoSach
    {
        get
        {
            return this._BemerkungCoSach;
        }
        set
        {
            this._BemerkungCoSach = value;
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
    public virtual Verfahrenszweige Verfahrenszweig
    {
        get
        {
            return this._Verfahrenszweig;
        }
        set
        {
            this._Verfahrenszweig = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnahmeverlauf Registrierung
    {
        get
        {
            return this._Registrierung;
        }
        set
        {
            this._Registrierung = value;
        }
    }
}
