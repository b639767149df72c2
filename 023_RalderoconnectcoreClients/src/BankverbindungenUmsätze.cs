namespace Raldero.connect.core.Clients
{
  [Microsoft.OData.Client.KeyAttribute("ID")]
  public class BankverbindungenUmsätze : Microsoft.OData.Client.BaseEntityType
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _BankverbindungID;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Auftragsreferenz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezugsreferenz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kontobezeichnung;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AuszugsnummerORG;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _Auszugsnummer;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _Blattnummer;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _Anfangssaldo;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<System.DateTimeOffset> _Valuta;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _Umsatz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<bool> _UmsatzIstStorno;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Buchungsschlüssel;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Referenz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bankreferenz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _Ursprungsumsatz;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _GeschäftsvorfallCode;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Buchungstext;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Primanotennummer;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Verwendungszweck;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AuftraggeberBankkennung;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AuftraggeberKontonummer;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AuftraggeberName;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Textschlüsselergänzung;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _Schlusssaldo;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _AktuellerValutensaldo;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SaldoType _ZukünftigerValutensaldo;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _Tageslaufnummer;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<bool> _Geprüft;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Vermerk;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _AuszugJahr;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _BelegID;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _CreditorId;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EndToEndId;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<bool> _IsDebit;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<bool> _IsReversal;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _MandateId;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _OwnerRef;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SupplementaryDetails;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UltimateOriginatorName;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UltimatePayeePayerName;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Dokumente _Beleg;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Bankverbindungen _Bankverbindung;
    /// <summary>
    /// Create a new BankverbindungenUmsätze object.
    /// </summary>
    /// <param name="ID">Initial value of the ID property.</param>
    /// <param name="auftragsreferenz">Initial value of the Auftragsreferenz property.</param>
    /// <param name="kontobezeichnung">Initial value of the Kontobezeichnung property.</param>
    /// <param name="auszugsnummerORG">Initial value of the AuszugsnummerORG property.</param>
    /// <param name="anfangssaldo">Initial value of the Anfangssaldo property.</param>
    /// <param name="umsatz">Initial value of the Umsatz property.</param>
    /// <param name="ursprungsumsatz">Initial value of the Ursprungsumsatz property.</param>
    /// <param name="schlusssaldo">Initial value of the Schlusssaldo property.</param>
    /// <param name="aktuellerValutensaldo">Initial value of the AktuellerValutensaldo property.</param>
    /// <param name="zukünftigerValutensaldo">Initial value of the ZukünftigerValutensaldo property.</param>
    /// <param name="techDaten">Initial value of the TechDaten property.</param>
    /// <param name="bankverbindung">Initial value of the Bankverbindung property.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static BankverbindungenUmsätze CreateBankverbindungenUmsätze(int ID, string auftragsreferenz, string kontobezeichnung, string auszugsnummerORG, SaldoType anfangssaldo, SaldoType umsatz, SaldoType ursprungsumsatz, SaldoType schlusssaldo, SaldoType aktuellerValutensaldo, SaldoType zukünftigerValutensaldo, TechDatenType techDaten, Bankverbindungen bankverbindung)
    {
      BankverbindungenUmsätze bankverbindungenUmsätze = new BankverbindungenUmsätze();
      bankverbindungenUmsätze.ID = ID;
      bankverbindungenUmsätze.Auftragsreferenz = auftragsreferenz;
      bankverbindungenUmsätze.Kontobezeichnung = kontobezeichnung;
      bankverbindungenUmsätze.AuszugsnummerORG = auszugsnummerORG;
      if ((anfangssaldo == null))
      {
        throw new System.ArgumentNullException("anfangssaldo");
      }
      bankverbindungenUmsätze.Anfangssaldo = anfangssaldo;
      if ((umsatz == null))
      {
        throw new System.ArgumentNullException("umsatz");
      }
      bankverbindungenUmsätze.Umsatz = umsatz;
      if ((ursprungsumsatz == null))
      {
        throw new System.ArgumentNullException("ursprungsumsatz");
      }
      bankverbindungenUmsätze.Ursprungsumsatz = ursprungsumsatz;
      if ((schlusssaldo == null))
      {
        throw new System.ArgumentNullException("schlusssaldo");
      }
      bankverbindungenUmsätze.Schlusssaldo = schlusssaldo;
      if ((aktuellerValutensaldo == null))
      {
        throw new System.ArgumentNullException("aktuellerValutensaldo");
      }
      bankverbindungenUmsätze.AktuellerValutensaldo = aktuellerValutensaldo;
      if ((zukünftigerValutensaldo == null))
      {
        throw new System.ArgumentNullException("zukünftigerValutensaldo");
      }
      bankverbindungenUmsätze.ZukünftigerValutensaldo = zukünftigerValutensaldo;
      if ((techDaten == null))
      {
        throw new System.ArgumentNullException("techDaten");
      }
      bankverbindungenUmsätze.TechDaten = techDaten;
      if ((bankverbindung == null))
      {
        throw new System.ArgumentNullException("bankverbindung");
      }
      bankverbindungenUmsätze.Bankverbindung = bankverbindung;
      return bankverbindungenUmsätze;
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> BankverbindungID
    {
      get
      {
        return this._BankverbindungID;
      }
      set
      {
        this._BankverbindungID = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftragsreferenz is required.")]
    public virtual string Auftragsreferenz
    {
      get
      {
        return this._Auftragsreferenz;
      }
      set
      {
        this._Auftragsreferenz = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bezugsreferenz
    {
      get
      {
        return this._Bezugsreferenz;
      }
      set
      {
        this._Bezugsreferenz = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kontobezeichnung is required.")]
    public virtual string Kontobezeichnung
    {
      get
      {
        return this._Kontobezeichnung;
      }
      set
      {
        this._Kontobezeichnung = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AuszugsnummerORG is required.")]
    public virtual string AuszugsnummerORG
    {
      get
      {
        return this._AuszugsnummerORG;
      }
      set
      {
        this._AuszugsnummerORG = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> Auszugsnummer
    {
      get
      {
        return this._Auszugsnummer;
      }
      set
      {
        this._Auszugsnummer = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> Blattnummer
    {
      get
      {
        return this._Blattnummer;
      }
      set
      {
        this._Blattnummer = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Anfangssaldo is required.")]
    public virtual SaldoType Anfangssaldo
    {
      get
      {
        return this._Anfangssaldo;
      }
      set
      {
        this._Anfangssaldo = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<System.DateTimeOffset> Valuta
    {
      get
      {
        return this._Valuta;
      }
      set
      {
        this._Valuta = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Umsatz is required.")]
    public virtual SaldoType Umsatz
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<bool> UmsatzIstStorno
    {
      get
      {
        return this._UmsatzIstStorno;
      }
      set
      {
        this._UmsatzIstStorno = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Buchungsschlüssel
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Referenz
    {
      get
      {
        return this._Referenz;
      }
      set
      {
        this._Referenz = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bankreferenz
    {
      get
      {
        return this._Bankreferenz;
      }
      set
      {
        this._Bankreferenz = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Ursprungsumsatz is required.")]
    public virtual SaldoType Ursprungsumsatz
    {
      get
      {
        return this._Ursprungsumsatz;
      }
      set
      {
        this._Ursprungsumsatz = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> GeschäftsvorfallCode
    {
      get
      {
        return this._GeschäftsvorfallCode;
      }
      set
      {
        this._GeschäftsvorfallCode = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Primanotennummer
    {
      get
      {
        return this._Primanotennummer;
      }
      set
      {
        this._Primanotennummer = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AuftraggeberBankkennung
    {
      get
      {
        return this._AuftraggeberBankkennung;
      }
      set
      {
        this._AuftraggeberBankkennung = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AuftraggeberKontonummer
    {
      get
      {
        return this._AuftraggeberKontonummer;
      }
      set
      {
        this._AuftraggeberKontonummer = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AuftraggeberName
    {
      get
      {
        return this._AuftraggeberName;
      }
      set
      {
        this._AuftraggeberName = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Schlusssaldo is required.")]
    public virtual SaldoType Schlusssaldo
    {
      get
      {
        return this._Schlusssaldo;
      }
      set
      {
        this._Schlusssaldo = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AktuellerValutensaldo is required.")]
    public virtual SaldoType AktuellerValutensaldo
    {
      get
      {
        return this._AktuellerValutensaldo;
      }
      set
      {
        this._AktuellerValutensaldo = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ZukünftigerValutensaldo is required.")]
    public virtual SaldoType ZukünftigerValutensaldo
    {
      get
      {
        return this._ZukünftigerValutensaldo;
      }
      set
      {
        this._ZukünftigerValutensaldo = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> Tageslaufnummer
    {
      get
      {
        return this._Tageslaufnummer;
      }
      set
      {
        this._Tageslaufnummer = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<bool> Geprüft
    {
      get
      {
        return this._Geprüft;
      }
      set
      {
        this._Geprüft = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Vermerk
    {
      get
      {
        return this._Vermerk;
      }
      set
      {
        this._Vermerk = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> AuszugJahr
    {
      get
      {
        return this._AuszugJahr;
      }
      set
      {
        this._AuszugJahr = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> BelegID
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string CreditorId
    {
      get
      {
        return this._CreditorId;
      }
      set
      {
        this._CreditorId = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<bool> IsDebit
    {
      get
      {
        return this._IsDebit;
      }
      set
      {
        this._IsDebit = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<bool> IsReversal
    {
      get
      {
        return this._IsReversal;
      }
      set
      {
        this._IsReversal = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string MandateId
    {
      get
      {
        return this._MandateId;
      }
      set
      {
        this._MandateId = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string OwnerRef
    {
      get
      {
        return this._OwnerRef;
      }
      set
      {
        this._OwnerRef = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SupplementaryDetails
    {
      get
      {
        return this._SupplementaryDetails;
      }
      set
      {
        this._SupplementaryDetails = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string UltimateOriginatorName
    {
      get
      {
        return this._UltimateOriginatorName;
      }
      set
      {
        this._UltimateOriginatorName = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string UltimatePayeePayerName
    {
      get
      {
        return this._UltimatePayeePayerName;
      }
      set
      {
        this._UltimatePayeePayerName = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bankverbindung is required.")]
    public virtual Bankverbindungen Bankverbindung
    {
      get
      {
        return this._Bankverbindung;
      }
      set
      {
        this._Bankverbindung = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<RechnungenZahlungen> RechnungenZahlungen
    {
      get
      {
        return this._RechnungenZahlungen;
      }
      set
      {
        this._RechnungenZahlungen = value;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<RechnungenZahlungen> _RechnungenZahlungen = new System.Collections.ObjectModel.Collection<RechnungenZahlungen>();
  }
}
