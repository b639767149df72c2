using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients;

#pragma warning restore 1591

/// <summary>
/// There are no comments for Raldero.connect.core.KontaktefilterReg in the schema.
/// </summary>
/// <KeyProperties>
/// ID
/// </KeyProperties>
[Microsoft.OData.Client.KeyAttribute("ID")]
public class KontaktefilterReg : Microsoft.OData.Client.BaseEntityType
{
    /// <summary>
    /// Create a new KontaktefilterReg object.
    /// </summary>
    /// <param name="ID">Initial value of ID.</param>
    /// <param name="kategorie">Initial value of Kategorie.</param>
    /// <param name="kontakt">Initial value of Kontakt.</param>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static KontaktefilterReg CreateKontaktefilterReg(int ID, Kontaktefilter kategorie, Kontakte kontakt)
    {
        KontaktefilterReg kontaktefilterReg = new KontaktefilterReg();
        kontaktefilterReg.ID = ID;
        if (kategorie == null)
        {
            throw new System.ArgumentNullException("kategorie");
        }
        kontaktefilterReg.Kategorie = kategorie;
        if (kontakt == null)
        {
            throw new System.ArgumentNullException("kontakt");
        }
        kontaktefilterReg.Kontakt = kontakt;
        return kontaktefilterReg;
    }

    #region Primitive Properties
    /// <summary>
    /// There are no comments for Property ID in the schema.
    /// </summary>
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
    private int _ID;

    /// <summary>
    /// There are no comments for Property KategorieID in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> KategorieID
    {
        get
        {
            return this._KategorieID;
        }
        set
        {
            this._KategorieID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _KategorieID;

    /// <summary>
    /// There are no comments for Property KontaktID in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _KontaktID;
    #endregion
    #region Complex Properties
    #endregion
    #region Navigation Properties
    /// <summary>
    /// There are no comments for Kategorie in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Kategorie is required.")]
    public virtual Kontaktefilter Kategorie
    {
        get
        {
            return this._Kategorie;
        }
        set
        {
            this._Kategorie = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontaktefilter _Kategorie;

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
    #endregion
}
