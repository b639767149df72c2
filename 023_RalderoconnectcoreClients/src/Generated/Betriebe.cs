using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Betriebe in the schema.
/// </summary>
[Key("ID")]
public partial class Betriebe : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BerufsfeldPrimaer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BerufsfeldSekundaer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BrancheID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IstAusbildungsbetrieb;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IstPraktikumsbetrieb;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _KontaktNurZustaendigerMitarbeiter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _RankingWert;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Wz2008Code;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ZustaendigerMitarbeiter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BetriebeAusbildungsberufe> _Ausbildungsberufe = new Collection<BetriebeAusbildungsberufe>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Branchen _Branche;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontakte _Kontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BetriebeTätigkeiten> _Tätigkeiten = new Collection<BetriebeTätigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BerufsfeldPrimaer
    {
        get
        {
            return this._BerufsfeldPrimaer;
        }
        set
        {
            this._BerufsfeldPrimaer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BerufsfeldSekundaer
    {
        get
        {
            return this._BerufsfeldSekundaer;
        }
        set
        {
            this._BerufsfeldSekundaer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BrancheID
    {
        get
        {
            return this._BrancheID;
        }
        set
        {
            this._BrancheID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> IstAusbildungsbetrieb
    {
        get
        {
            return this._IstAusbildungsbetrieb;
        }
        set
        {
            this._IstAusbildungsbetrieb = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> IstPraktikumsbetrieb
    {
        get
        {
            return this._IstPraktikumsbetrieb;
        }
        set
        {
            this._IstPraktikumsbetrieb = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> KontaktNurZustaendigerMitarbeiter
    {
        get
        {
            return this._KontaktNurZustaendigerMitarbeiter;
        }
        set
        {
            this._KontaktNurZustaendigerMitarbeiter = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> RankingWert
    {
        get
        {
            return this._RankingWert;
        }
        set
        {
            this._RankingWert = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Wz2008Code
    {
        get
        {
            return this._Wz2008Code;
        }
        set
        {
            this._Wz2008Code = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ZustaendigerMitarbeiter
    {
        get
        {
            return this._ZustaendigerMitarbeiter;
        }
        set
        {
            this._ZustaendigerMitarbeiter = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BetriebeAusbildungsberufe> Ausbildungsberufe
    {
        get
        {
            return this._Ausbildungsberufe;
        }
        set
        {
            this._Ausbildungsberufe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Branchen Branche
    {
        get
        {
            return this._Branche;
        }
        set
        {
            this._Branche = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kontakte Kontakt
    {
        get
        {
            return this._Kontakt;
        }
        set
        {
            this._Kontakt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BetriebeTätigkeiten> Tätigkeiten
    {
        get
        {
            return this._Tätigkeiten;
        }
        set
        {
            this._Tätigkeiten = value;
        }
    }
}
