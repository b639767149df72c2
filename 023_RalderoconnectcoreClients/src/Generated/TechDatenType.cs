using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TechDatenType in the schema.
/// </summary>
public partial class TechDatenType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Archiviert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _ArchiviertDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ArchiviertUser;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _ErstelltDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ErstelltUser;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _GeaendertDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GeaendertUser;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Geloescht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _GeloeschtDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GeloeschtUser;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _V5DbName;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _V5ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Archiviert
    {
        get
        {
            return this._Archiviert;
        }
        set
        {
            this._Archiviert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> ArchiviertDatum
    {
        get
        {
            return this._ArchiviertDatum;
        }
        set
        {
            this._ArchiviertDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ArchiviertUser
    {
        get
        {
            return this._ArchiviertUser;
        }
        set
        {
            this._ArchiviertUser = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset ErstelltDatum
    {
        get
        {
            return this._ErstelltDatum;
        }
        set
        {
            this._ErstelltDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ErstelltUser
    {
        get
        {
            return this._ErstelltUser;
        }
        set
        {
            this._ErstelltUser = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> GeaendertDatum
    {
        get
        {
            return this._GeaendertDatum;
        }
        set
        {
            this._GeaendertDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GeaendertUser
    {
        get
        {
            return this._GeaendertUser;
        }
        set
        {
            this._GeaendertUser = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Geloescht
    {
        get
        {
            return this._Geloescht;
        }
        set
        {
            this._Geloescht = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> GeloeschtDatum
    {
        get
        {
            return this._GeloeschtDatum;
        }
        set
        {
            this._GeloeschtDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GeloeschtUser
    {
        get
        {
            return this._GeloeschtUser;
        }
        set
        {
            this._GeloeschtUser = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string V5DbName
    {
        get
        {
            return this._V5DbName;
        }
        set
        {
            this._V5DbName = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> V5ID
    {
        get
        {
            return this._V5ID;
        }
        set
        {
            this._V5ID = value;
        }
    }
}
