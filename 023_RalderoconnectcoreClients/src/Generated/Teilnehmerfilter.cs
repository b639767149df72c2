using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Teilnehmerfilter in the schema.
/// </summary>
public partial class Teilnehmerfilter : FilterCategoriesBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerfilterReg> _Teilnehmer = new Collection<TeilnehmerfilterReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerFilterzuordnung> _Filterzuordnung = new Collection<TeilnehmerFilterzuordnung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerfilterZuständigkeiten> _Zuständigkeiten = new Collection<TeilnehmerfilterZuständigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZustaendigkeitenBase> _ZustaendigkeitenBase = new Collection<ZustaendigkeitenBase>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beiträge> _Beiträge = new Collection<Beiträge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AccessRights> _AccessRights = new Collection<AccessRights>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerfilterReg> Teilnehmer
    {
        get
        {
            return this._Teilnehmer;
        }
        set
        {
            this._Teilnehmer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerFilterzuordnung> Filterzuordnung
    {
        get
        {
            return this._Filterzuordnung;
        }
        set
        {
            this._Filterzuordnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerfilterZuständigkeiten> Zuständigkeiten
    {
        get
        {
            return this._Zuständigkeiten;
        }
        set
        {
            this._Zuständigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ZustaendigkeitenBase> ZustaendigkeitenBase
    {
        get
        {
            return this._ZustaendigkeitenBase;
        }
        set
        {
            this._ZustaendigkeitenBase = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Beiträge> Beiträge
    {
        get
        {
            return this._Beiträge;
        }
        set
        {
            this._Beiträge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AccessRights> AccessRights
    {
        get
        {
            return this._AccessRights;
        }
        set
        {
            this._AccessRights = value;
        }
    }
}
