using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerfilterSingle in the schema.
/// </summary>
public partial class TeilnehmerfilterSingle : DataServiceQuerySingle<Teilnehmerfilter>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerfilterReg> _Teilnehmer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFilterzuordnung> _Filterzuordnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerfilterZuständigkeiten> _Zuständigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZustaendigkeitenBase> _ZustaendigkeitenBase;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beiträge> _Beiträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AccessRights> _AccessRights;

    public TeilnehmerfilterSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnehmerfilterSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnehmerfilterSingle(DataServiceQuerySingle<Teilnehmerfilter> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerfilterReg> Teilnehmer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmer == null))
            {
                this._Teilnehmer = Context.CreateQuery<TeilnehmerfilterReg>(GetPath("Teilnehmer"));
            }
            return this._Teilnehmer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerFilterzuordnung> Filterzuordnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Filterzuordnung == null))
            {
                this._Filterzuordnung = Context.CreateQuery<TeilnehmerFilterzuordnung>(GetPath("Filterzuordnung"));
            }
            return this._Filterzuordnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerfilterZuständigkeiten> Zuständigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zuständigkeiten == null))
            {
                this._Zuständigkeiten = Context.CreateQuery<TeilnehmerfilterZuständigkeiten>(GetPath("Zuständigkeiten"));
            }
            return this._Zuständigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZustaendigkeitenBase> ZustaendigkeitenBase
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ZustaendigkeitenBase == null))
            {
                this._ZustaendigkeitenBase = Context.CreateQuery<ZustaendigkeitenBase>(GetPath("ZustaendigkeitenBase"));
            }
            return this._ZustaendigkeitenBase;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beiträge> Beiträge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beiträge == null))
            {
                this._Beiträge = Context.CreateQuery<Beiträge>(GetPath("Beiträge"));
            }
            return this._Beiträge;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AccessRights> AccessRights
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AccessRights == null))
            {
                this._AccessRights = Context.CreateQuery<AccessRights>(GetPath("AccessRights"));
            }
            return this._AccessRights;
        }
    }
}
