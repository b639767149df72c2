using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Teilnehmerprofil in the schema.
/// </summary>
[Key("TeilnahmeverlaufID")]
public partial class Teilnehmerprofil : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _NachfrageTyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Fuehrerschein;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Fahrzeug;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _EveLiegtVor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _AnBAGesendet;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerprofilBerufsorte> _Berufsorte = new Collection<TeilnehmerprofilBerufsorte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerprofilBerufswuensche> _Berufswuensche = new Collection<TeilnehmerprofilBerufswuensche>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerprofilEigenschaften> _Softskills = new Collection<TeilnehmerprofilEigenschaften>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerprofilKenntnisse> _Hardskills = new Collection<TeilnehmerprofilKenntnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Dokumente _Dokument;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="TeilnahmeverlaufID is required.")]
    public virtual int TeilnahmeverlaufID
    {
        get
        {
            return this._TeilnahmeverlaufID;
        }
        set
        {
            this._TeilnahmeverlaufID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string NachfrageTyp
    {
        get
        {
            return this._NachfrageTyp;
        }
        set
        {
            this._NachfrageTyp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Fuehrerschein
    {
        get
        {
            return this._Fuehrerschein;
        }
        set
        {
            this._Fuehrerschein = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Fahrzeug
    {
        get
        {
            return this._Fahrzeug;
        }
        set
        {
            this._Fahrzeug = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool EveLiegtVor
    {
        get
        {
            return this._EveLiegtVor;
        }
        set
        {
            this._EveLiegtVor = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool AnBAGesendet
    {
        get
        {
            return this._AnBAGesendet;
        }
        set
        {
            this._AnBAGesendet = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerprofilBerufsorte> Berufsorte
    {
        get
        {
            return this._Berufsorte;
        }
        set
        {
            this._Berufsorte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerprofilBerufswuensche> Berufswuensche
    {
        get
        {
            return this._Berufswuensche;
        }
        set
        {
            this._Berufswuensche = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerprofilEigenschaften> Softskills
    {
        get
        {
            return this._Softskills;
        }
        set
        {
            this._Softskills = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerprofilKenntnisse> Hardskills
    {
        get
        {
            return this._Hardskills;
        }
        set
        {
            this._Hardskills = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Dokumente Dokument
    {
        get
        {
            return this._Dokument;
        }
        set
        {
            this._Dokument = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnahmeverlauf Teilnahmeverlauf
    {
        get
        {
            return this._Teilnahmeverlauf;
        }
        set
        {
            this._Teilnahmeverlauf = value;
        }
    }
}
