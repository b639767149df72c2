using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients;

/// <summary>
/// Provides a strongly-typed single instance of a query with single result returning functions exposed by Raldero.connect.core.Konten.
/// </summary>
public class KontenSingle : DataServiceQuerySingle<Raldero.connect.core.Clients.Konten>
{
    #region User-defined behavior
    #endregion

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private global::Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.AufträgeLeistungen> _AufträgeLeistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SteuerartenSingle _Steuerart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private WirtschaftsjahreSingle _Wirtschaftsjahr;

    /// <summary>
    /// Initialize a new KontenSingle object.
    /// </summary>
    public KontenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
        : base(context, path) { }

    /// <summary>
    /// Initialize a new KontenSingle object.
    /// </summary>
    public KontenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable) { }

    /// <summary>
    /// Initialize a new KontenSingle object.
    /// </summary>
    public KontenSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Konten> query)
        :
            base(query)
    {
    }
    /// <summary>
    /// There are no comments for Property AufträgeLeistungen in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.AufträgeLeistungen> AufträgeLeistungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeLeistungen == null))
            {
                this._AufträgeLeistungen = base.Context.CreateQuery<global::Raldero.connect.core.Clients.AufträgeLeistungen>(GetPath("AufträgeLeistungen"));
            }
            return this._AufträgeLeistungen;
        }
    }
    /// <summary>
    /// There are no comments for Property Steuerart in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SteuerartenSingle Steuerart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Steuerart == null))
            {
                this._Steuerart = new SteuerartenSingle(this.Context, GetPath("Steuerart"));
            }
            return this._Steuerart;
        }
    }
    /// <summary>
    /// There are no comments for Property Wirtschaftsjahr in the schema.
    /// </summary>
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual WirtschaftsjahreSingle Wirtschaftsjahr
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Wirtschaftsjahr == null))
            {
                this._Wirtschaftsjahr = new WirtschaftsjahreSingle(this.Context, GetPath("Wirtschaftsjahr"));
            }
            return this._Wirtschaftsjahr;
        }
    }
}
