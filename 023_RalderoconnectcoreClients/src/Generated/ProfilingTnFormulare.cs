using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingTnFormulare in the schema.
/// </summary>
public partial class ProfilingTnFormulare : EntryBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ProfilvorlageFormularID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private long _ProfilTnID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingTn _ProfilTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingTnErgebnisse1> _Ergebnisse = new Collection<ProfilingTnErgebnisse1>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingTnWerte> _ProfilingTnWerte = new Collection<ProfilingTnWerte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenFormulare _ProfilvorlageFormular;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ProfilvorlageFormularID
    {
        get
        {
            return this._ProfilvorlageFormularID;
        }
        set
        {
            this._ProfilvorlageFormularID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bezeichnung
    {
        get
        {
            return this._Bezeichnung;
        }
        set
        {
            this._Bezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual long ProfilTnID
    {
        get
        {
            return this._ProfilTnID;
        }
        set
        {
            this._ProfilTnID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingTn ProfilTn
    {
        get
        {
            return this._ProfilTn;
        }
        set
        {
            this._ProfilTn = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingTnErgebnisse1> Ergebnisse
    {
        get
        {
            return this._Ergebnisse;
        }
        set
        {
            this._Ergebnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingTnWerte> ProfilingTnWerte
    {
        get
        {
            return this._ProfilingTnWerte;
        }
        set
        {
            this._ProfilingTnWerte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingVorlagenFormulare ProfilvorlageFormular
    {
        get
        {
            return this._ProfilvorlageFormular;
        }
        set
        {
            this._ProfilvorlageFormular = value;
        }
    }
}
