using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients;

#pragma warning restore 1591

/// <summary>
/// There are no comments for Raldero.connect.core.KontakteAnsprechpartner in the schema.
/// </summary>
/// <KeyProperties>
/// ID
/// </KeyProperties>
[Microsoft.OData.Client.KeyAttribute("ID")]
public class KontakteAnsprechpartner : PersonenBase
{
    /// <summary>
    /// Create a new KontakteAnsprechpartner object.
    /// </summary>
    /// <param name="ID">Initial value of ID.</param>
    /// <param name="kontakt">Initial value of Kontakt.</param>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static KontakteAnsprechpartner CreateKontakteAnsprechpartner(int ID, Kontakte kontakt)
    {
        KontakteAnsprechpartner kontakteAnsprechpartner = new KontakteAnsprechpartner();
        kontakteAnsprechpartner.ID = ID;
        if (kontakt == null)
        {
            throw new System.ArgumentNullException("kontakt");
        }
        kontakteAnsprechpartner.Kontakt = kontakt;
        return kontakteAnsprechpartner;
    }

    #region Primitive Properties
    /// <summary>
    /// There are no comments for Property KontakteId in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> KontakteId
    {
        get
        {
            return this._KontakteId;
        }
        set
        {
            this._KontakteId = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _KontakteId;
    #endregion
    #region Complex Properties
    #endregion
    #region Navigation Properties
    /// <summary>
    /// There are no comments for Akquise in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Akquise> Akquise
    {
        get
        {
            return this._Akquise;
        }
        set
        {
            this._Akquise = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Akquise> _Akquise = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Akquise>();

    /// <summary>
    /// There are no comments for Kontakt in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Kontakt is required.")]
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
    private Kontakte _Kontakt;

    /// <summary>
    /// There are no comments for TeilnahmeverlaufBetreuung in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf> TeilnahmeverlaufBetreuung
    {
        get
        {
            return this._TeilnahmeverlaufBetreuung;
        }
        set
        {
            this._TeilnahmeverlaufBetreuung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf> _TeilnahmeverlaufBetreuung = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf>();

    /// <summary>
    /// There are no comments for Teilnahmeverlauf in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf> Teilnahmeverlauf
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
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf> _Teilnahmeverlauf = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Teilnahmeverlauf>();

    /// <summary>
    /// There are no comments for AuftraegeDebitoren in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.AuftraegeDebitoren> AuftraegeDebitoren
    {
        get
        {
            return this._AuftraegeDebitoren;
        }
        set
        {
            this._AuftraegeDebitoren = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.AuftraegeDebitoren> _AuftraegeDebitoren = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.AuftraegeDebitoren>();

    /// <summary>
    /// There are no comments for BerufsdatenAusbildungen in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenAusbildungen> BerufsdatenAusbildungen
    {
        get
        {
            return this._BerufsdatenAusbildungen;
        }
        set
        {
            this._BerufsdatenAusbildungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenAusbildungen> _BerufsdatenAusbildungen = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenAusbildungen>();

    /// <summary>
    /// There are no comments for BerufsdatenWerdegang in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenWerdegang> BerufsdatenWerdegang
    {
        get
        {
            return this._BerufsdatenWerdegang;
        }
        set
        {
            this._BerufsdatenWerdegang = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenWerdegang> _BerufsdatenWerdegang = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.BerufsdatenWerdegang>();

    /// <summary>
    /// There are no comments for Praktika in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Praktika> Praktika
    {
        get
        {
            return this._Praktika;
        }
        set
        {
            this._Praktika = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Praktika> _Praktika = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Praktika>();
    #endregion
}
