using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeKonfig in the schema.
/// </summary>
[Key("AuftragID")]
public partial class AuftraegeKonfig : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AuftragID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ArtAWListe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _FreezeAWList;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FreezeAWListDay;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _FreezeLeistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FreezeLeistungenDay;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _UseOwnDocPath;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DocPathTN;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DocPathTemplates;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DocPathOther;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _UseOwnKompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Nachbearbeitungsmodus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _UseKompetenzübergreifendeTasks;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IsLbrActive;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IsKursNetActive;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IsInGeActive;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IsEmawActive;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _KursNetProfileId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _BeendigungsgründeType;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _VerbleibsgründeType;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int AuftragID
    {
        get
        {
            return this._AuftragID;
        }
        set
        {
            this._AuftragID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ArtAWListe
    {
        get
        {
            return this._ArtAWListe;
        }
        set
        {
            this._ArtAWListe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool FreezeAWList
    {
        get
        {
            return this._FreezeAWList;
        }
        set
        {
            this._FreezeAWList = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FreezeAWListDay
    {
        get
        {
            return this._FreezeAWListDay;
        }
        set
        {
            this._FreezeAWListDay = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool FreezeLeistungen
    {
        get
        {
            return this._FreezeLeistungen;
        }
        set
        {
            this._FreezeLeistungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FreezeLeistungenDay
    {
        get
        {
            return this._FreezeLeistungenDay;
        }
        set
        {
            this._FreezeLeistungenDay = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool UseOwnDocPath
    {
        get
        {
            return this._UseOwnDocPath;
        }
        set
        {
            this._UseOwnDocPath = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DocPathTN
    {
        get
        {
            return this._DocPathTN;
        }
        set
        {
            this._DocPathTN = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DocPathTemplates
    {
        get
        {
            return this._DocPathTemplates;
        }
        set
        {
            this._DocPathTemplates = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DocPathOther
    {
        get
        {
            return this._DocPathOther;
        }
        set
        {
            this._DocPathOther = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool UseOwnKompetenzen
    {
        get
        {
            return this._UseOwnKompetenzen;
        }
        set
        {
            this._UseOwnKompetenzen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Nachbearbeitungsmodus
    {
        get
        {
            return this._Nachbearbeitungsmodus;
        }
        set
        {
            this._Nachbearbeitungsmodus = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> UseKompetenzübergreifendeTasks
    {
        get
        {
            return this._UseKompetenzübergreifendeTasks;
        }
        set
        {
            this._UseKompetenzübergreifendeTasks = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IsLbrActive
    {
        get
        {
            return this._IsLbrActive;
        }
        set
        {
            this._IsLbrActive = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IsKursNetActive
    {
        get
        {
            return this._IsKursNetActive;
        }
        set
        {
            this._IsKursNetActive = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> IsInGeActive
    {
        get
        {
            return this._IsInGeActive;
        }
        set
        {
            this._IsInGeActive = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> IsEmawActive
    {
        get
        {
            return this._IsEmawActive;
        }
        set
        {
            this._IsEmawActive = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<Guid> KursNetProfileId
    {
        get
        {
            return this._KursNetProfileId;
        }
        set
        {
            this._KursNetProfileId = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int BeendigungsgründeType
    {
        get
        {
            return this._BeendigungsgründeType;
        }
        set
        {
            this._BeendigungsgründeType = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int VerbleibsgründeType
    {
        get
        {
            return this._VerbleibsgründeType;
        }
        set
        {
            this._VerbleibsgründeType = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Auftraege Auftrag
    {
        get
        {
            return this._Auftrag;
        }
        set
        {
            this._Auftrag = value;
        }
    }
}
