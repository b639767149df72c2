using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients;

#pragma warning restore 1591

/// <summary>
/// There are no comments for Raldero.connect.core.Kontaktefilter in the schema.
/// </summary>
/// <KeyProperties>
/// ID
/// </KeyProperties>
[Microsoft.OData.Client.KeyAttribute("ID")]
public class Kontaktefilter : FilterCategoriesBase
{
    /// <summary>
    /// Create a new Kontaktefilter object.
    /// </summary>
    /// <param name="ID">Initial value of ID.</param>
    /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
    /// <param name="techDaten">Initial value of TechDaten.</param>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static Kontaktefilter CreateKontaktefilter(int ID, string bezeichnung, TechDatenType techDaten)
    {
        Kontaktefilter kontaktefilter = new Kontaktefilter();
        kontaktefilter.ID = ID;
        kontaktefilter.Bezeichnung = bezeichnung;
        if (techDaten == null)
        {
            throw new System.ArgumentNullException("techDaten");
        }
        kontaktefilter.TechDaten = techDaten;
        return kontaktefilter;
    }
    #region Primitive Properties
    #endregion
    #region Complex Properties
    #endregion
    #region Navigation Properties
    /// <summary>
    /// There are no comments for Kontakte in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<KontaktefilterReg> Kontakte
    {
        get
        {
            return this._Kontakte;
        }
        set
        {
            this._Kontakte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<KontaktefilterReg> _Kontakte = new System.Collections.ObjectModel.Collection<KontaktefilterReg>();

    /// <summary>
    /// There are no comments for Zustaendigkeiten in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Zustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            return this._Zustaendigkeiten;
        }
        set
        {
            this._Zustaendigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Zustaendigkeiten> _Zustaendigkeiten = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Zustaendigkeiten>();
    #endregion
}
