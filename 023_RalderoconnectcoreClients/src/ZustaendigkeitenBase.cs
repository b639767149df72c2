namespace Raldero.connect.core.Clients
{
  /// <summary>
  /// There are no comments for ZustaendigkeitenBase in the schema.
  /// </summary>
  /// <KeyProperties>
  /// ID
  /// </KeyProperties>
  [Microsoft.OData.Client.KeyAttribute("ID")]
  public class ZustaendigkeitenBase : Microsoft.OData.Client.BaseEntityType
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _ZustaendigkeitID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _InstitutionID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _KontaktID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _MitarbeiterID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _Status;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _GruppeID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _KursNetRolle;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _AuftragKursNetVeranstaltungID;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnehmerfilter _Gruppe;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeKursNetVeranstaltungen _AuftragKursNetVeranstaltung;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Institutionen _Institution;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontakte _Kontakt;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mitarbeiter _Mitarbeiter;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Zustaendigkeiten _Zustaendigkeit;
    
    /// <summary>
    /// Create a new ZustaendigkeitenBase object.
    /// </summary>
    /// <param name="ID">Initial value of ID.</param>
    /// <param name="zeitraum">Initial value of Zeitraum.</param>
    /// <param name="techDaten">Initial value of TechDaten.</param>
    /// <param name="zustaendigkeit">Initial value of Zustaendigkeit.</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static ZustaendigkeitenBase CreateZustaendigkeitenBase(int ID, ZeitraumType zeitraum, TechDatenType techDaten, Zustaendigkeiten zustaendigkeit)
    {
      ZustaendigkeitenBase zustaendigkeitenBase = new ZustaendigkeitenBase();
      zustaendigkeitenBase.ID = ID;
      if ((zeitraum == null))
      {
        throw new System.ArgumentNullException("zeitraum");
      }
      zustaendigkeitenBase.Zeitraum = zeitraum;
      if ((techDaten == null))
      {
        throw new System.ArgumentNullException("techDaten");
      }
      zustaendigkeitenBase.TechDaten = techDaten;
      if ((zustaendigkeit == null))
      {
        throw new System.ArgumentNullException("zustaendigkeit");
      }
      zustaendigkeitenBase.Zustaendigkeit = zustaendigkeit;
      return zustaendigkeitenBase;
    }
    /// <summary>
    /// There are no comments for Property ID in the schema.
    /// </summary>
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
    
    /// <summary>
    /// There are no comments for Property ZustaendigkeitID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> ZustaendigkeitID
    {
      get
      {
        return this._ZustaendigkeitID;
      }
      set
      {
        this._ZustaendigkeitID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property Bezeichnung in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
    /// <summary>
    /// There are no comments for Property InstitutionID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> InstitutionID
    {
      get
      {
        return this._InstitutionID;
      }
      set
      {
        this._InstitutionID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property KontaktID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> KontaktID
    {
      get
      {
        return this._KontaktID;
      }
      set
      {
        this._KontaktID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property MitarbeiterID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> MitarbeiterID
    {
      get
      {
        return this._MitarbeiterID;
      }
      set
      {
        this._MitarbeiterID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property Zeitraum in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Zeitraum is required.")]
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
    
    /// <summary>
    /// There are no comments for Property Status in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> Status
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
    
    /// <summary>
    /// There are no comments for Property TechDaten in the schema.
    /// </summary>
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
    
    /// <summary>
    /// There are no comments for Property GruppeID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> GruppeID
    {
      get
      {
        return this._GruppeID;
      }
      set
      {
        this._GruppeID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property KursNetRolle in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> KursNetRolle
    {
      get
      {
        return this._KursNetRolle;
      }
      set
      {
        this._KursNetRolle = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property AuftragKursNetVeranstaltungID in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> AuftragKursNetVeranstaltungID
    {
      get
      {
        return this._AuftragKursNetVeranstaltungID;
      }
      set
      {
        this._AuftragKursNetVeranstaltungID = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property Eigenschaften in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
    /// <summary>
    /// There are no comments for Property Gruppe in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnehmerfilter Gruppe
    {
      get
      {
        return this._Gruppe;
      }
      set
      {
        this._Gruppe = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property AuftragKursNetVeranstaltung in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeKursNetVeranstaltungen AuftragKursNetVeranstaltung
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
    
    /// <summary>
    /// There are no comments for Property Institution in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Institutionen Institution
    {
      get
      {
        return this._Institution;
      }
      set
      {
        this._Institution = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property Kontakt in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
    /// <summary>
    /// There are no comments for Property Mitarbeiter in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mitarbeiter Mitarbeiter
    {
      get
      {
        return this._Mitarbeiter;
      }
      set
      {
        this._Mitarbeiter = value;
      }
    }
    
    /// <summary>
    /// There are no comments for Property Zustaendigkeit in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Zustaendigkeit is required.")]
    public virtual Zustaendigkeiten Zustaendigkeit
    {
      get
      {
        return this._Zustaendigkeit;
      }
      set
      {
        this._Zustaendigkeit = value;
      }
    }
  }
}
