using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Provides a strongly-typed single instance of a query with single result returning functions exposed by Raldero.connect.core.Kontaktefilter.
/// </summary>
public class KontaktefilterSingle : DataServiceQuerySingle<Raldero.connect.core.Clients.Kontaktefilter>
{
    #region User-defined behavior
    #endregion

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.KontaktefilterReg> _Kontakte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Zustaendigkeiten> _Zustaendigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.FilterfelderGruppen> _FilterfelderGruppen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    /// <summary>
    /// Initialize a new KontaktefilterSingle object.
    /// </summary>
    public KontaktefilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new KontaktefilterSingle object.
    /// </summary>
    public KontaktefilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new KontaktefilterSingle object.
    /// </summary>
    public KontaktefilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Kontaktefilter> query)
        :
            base(query)
    {
    }
    /// <summary>
    /// There are no comments for Property Kontakte in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.KontaktefilterReg> Kontakte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakte == null))
            {
                this._Kontakte = base.Context.CreateQuery<global::Raldero.connect.core.Clients.KontaktefilterReg>(GetPath("Kontakte"));
            }
            return this._Kontakte;
        }
    }
    /// <summary>
    /// There are no comments for Property Zustaendigkeiten in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Zustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zustaendigkeiten == null))
            {
                this._Zustaendigkeiten = base.Context.CreateQuery<global::Raldero.connect.core.Clients.Zustaendigkeiten>(GetPath("Zustaendigkeiten"));
            }
            return this._Zustaendigkeiten;
        }
    }
    /// <summary>
    /// There are no comments for Property FilterfelderGruppen in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FilterfelderGruppen> FilterfelderGruppen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FilterfelderGruppen == null))
            {
                this._FilterfelderGruppen = base.Context.CreateQuery<global::Raldero.connect.core.Clients.FilterfelderGruppen>(GetPath("FilterfelderGruppen"));
            }
            return this._FilterfelderGruppen;
        }
    }
    /// <summary>
    /// There are no comments for Property Mandant in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(this.Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }
}
