using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Provides a strongly-typed single instance of a query with single result returning functions exposed by Raldero.connect.core.KontaktefilterReg.
/// </summary>
public class KontaktefilterRegSingle : DataServiceQuerySingle<Raldero.connect.core.Clients.KontaktefilterReg>
{
    #region User-defined behavior
    #endregion

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontaktefilterSingle _Kategorie;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Kontakt;

    /// <summary>
    /// Initialize a new KontaktefilterRegSingle object.
    /// </summary>
    public KontaktefilterRegSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new KontaktefilterRegSingle object.
    /// </summary>
    public KontaktefilterRegSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new KontaktefilterRegSingle object.
    /// </summary>
    public KontaktefilterRegSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.KontaktefilterReg> query)
        :
            base(query)
    {
    }
    /// <summary>
    /// There are no comments for Property Kategorie in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontaktefilterSingle Kategorie
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kategorie == null))
            {
                this._Kategorie = new KontaktefilterSingle(this.Context, GetPath("Kategorie"));
            }
            return this._Kategorie;
        }
    }
    /// <summary>
    /// There are no comments for Property Kontakt in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Kontakt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakt == null))
            {
                this._Kontakt = new KontakteSingle(this.Context, GetPath("Kontakt"));
            }
            return this._Kontakt;
        }
    }
}
