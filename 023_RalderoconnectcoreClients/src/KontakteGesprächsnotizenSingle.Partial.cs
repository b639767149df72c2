using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Provides a strongly-typed single instance of a query with single result returning functions exposed by Raldero.connect.core.KontakteGesprächsnotizen.
/// </summary>
public class KontakteGesprächsnotizenSingle : DataServiceQuerySingle<Raldero.connect.core.Clients.KontakteGesprächsnotizen>
{
    #region User-defined behavior
    #endregion

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EintraegeBase> _Dokumentationseinträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks> _Categories;

    /// <summary>
    /// Initialize a new KontakteGesprächsnotizenSingle object.
    /// </summary>
    public KontakteGesprächsnotizenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new KontakteGesprächsnotizenSingle object.
    /// </summary>
    public KontakteGesprächsnotizenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new KontakteGesprächsnotizenSingle object.
    /// </summary>
    public KontakteGesprächsnotizenSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.KontakteGesprächsnotizen> query)
        :
            base(query)
    {
    }
    /// <summary>
    /// There are no comments for Property Firma in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(this.Context, GetPath("Firma"));
            }
            return this._Firma;
        }
    }
    /// <summary>
    /// There are no comments for Property Person in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person == null))
            {
                this._Person = new PersonenBaseSingle(this.Context, GetPath("Person"));
            }
            return this._Person;
        }
    }
    /// <summary>
    /// There are no comments for Property Dokumentationseinträge in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EintraegeBase> Dokumentationseinträge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokumentationseinträge == null))
            {
                this._Dokumentationseinträge = base.Context.CreateQuery<global::Raldero.connect.core.Clients.EintraegeBase>(GetPath("Dokumentationseinträge"));
            }
            return this._Dokumentationseinträge;
        }
    }
    /// <summary>
    /// There are no comments for Property Categories in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.EntryBaseCategoryLinks> Categories
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Categories == null))
            {
                this._Categories = base.Context.CreateQuery<global::Raldero.connect.core.Clients.EntryBaseCategoryLinks>(GetPath("Categories"));
            }
            return this._Categories;
        }
    }
}
