using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients;

#pragma warning restore 1591

/// <summary>
/// There are no comments for Raldero.connect.core.KontakteGesprächsnotizen in the schema.
/// </summary>
/// <KeyProperties>
/// ID
/// </KeyProperties>
[Microsoft.OData.Client.KeyAttribute("ID")]
public class KontakteGesprächsnotizen : EntryBase
{
    /// <summary>
    /// Create a new KontakteGesprächsnotizen object.
    /// </summary>
    /// <param name="ID">Initial value of ID.</param>
    /// <param name="inhalt">Initial value of Inhalt.</param>
    /// <param name="firma">Initial value of Firma.</param>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static KontakteGesprächsnotizen CreateKontakteGesprächsnotizen(long ID, string inhalt, FirmenBase firma)
    {
        KontakteGesprächsnotizen kontakteGesprächsnotizen = new KontakteGesprächsnotizen();
        kontakteGesprächsnotizen.ID = ID;
        kontakteGesprächsnotizen.Inhalt = inhalt;
        if (firma == null)
        {
            throw new System.ArgumentNullException("firma");
        }
        kontakteGesprächsnotizen.Firma = firma;
        return kontakteGesprächsnotizen;
    }
    #region Primitive Properties

    /// <summary>
    /// There are no comments for Property Zeitraum in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    /// <summary>
    /// There are no comments for Property Inhalt in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Inhalt is required.")]
    public virtual string Inhalt
    {
        get
        {
            return this._Inhalt;
        }
        set
        {
            this._Inhalt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Inhalt;

    /// <summary>
    /// There are no comments for Property Thema in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Thema
    {
        get
        {
            return this._Thema;
        }
        set
        {
            this._Thema = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Thema;

    /// <summary>
    /// There are no comments for Property FirmaID in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> FirmaID
    {
        get
        {
            return this._FirmaID;
        }
        set
        {
            this._FirmaID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _FirmaID;

    /// <summary>
    /// There are no comments for Property PersonID in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Nullable<int> PersonID
    {
        get
        {
            return this._PersonID;
        }
        set
        {
            this._PersonID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Nullable<int> _PersonID;
    #endregion
    #region Complex Properties
    #endregion
    #region Navigation Properties
    /// <summary>
    /// There are no comments for Firma in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Firma is required.")]
    public virtual FirmenBase Firma
    {
        get
        {
            return this._Firma;
        }
        set
        {
            this._Firma = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Firma;

    /// <summary>
    /// There are no comments for Person in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBase Person
    {
        get
        {
            return this._Person;
        }
        set
        {
            this._Person = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _Person;
    #endregion
}
