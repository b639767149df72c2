using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Anwesenheitsschluessel in the schema.
/// </summary>
[Key("ID")]
public partial class Anwesenheitsschluessel : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FarbeHintergrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FarbeVordergrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstBamfParagraph14;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstEmawRelevant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstFkEntschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstFkKrank;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstFkSonstige;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstFkUnentschuldigt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstFkUrlaub;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstPlanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Reihenfolge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _SummenID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Symbol;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _emawName;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _emawNamePlanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitTn> _AnwesenheitTn = new Collection<AnwesenheitTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitTn> _AnwesenheitTnSek = new Collection<AnwesenheitTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitTn> _AnwesenheitTnPlanung = new Collection<AnwesenheitTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitTn> _PlanungTnSek = new Collection<AnwesenheitTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AnwesenheitsschluesselSummen _Summen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitsschluesselMandanten> _AnwesenheitsschluesselMandanten = new Collection<AnwesenheitsschluesselMandanten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitsschluesselMassnahmen> _AnwesenheitsschluesselMassnahmen = new Collection<AnwesenheitsschluesselMassnahmen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitsschluesselVorlagen> _AnwesenheitsschluesselVorlagen = new Collection<AnwesenheitsschluesselVorlagen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zeiterfassungsarten> _Zeiterfassungsarten = new Collection<Zeiterfassungsarten>();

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
    public virtual string Eigenschaften
    {
        get
        {
            return this._Eigenschaften;
        }
        set
        {
            this._Eigenschaften = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FarbeHintergrund
    {
        get
        {
            return this._FarbeHintergrund;
        }
        set
        {
            this._FarbeHintergrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FarbeVordergrund
    {
        get
        {
            return this._FarbeVordergrund;
        }
        set
        {
            this._FarbeVordergrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstBamfParagraph14
    {
        get
        {
            return this._IstBamfParagraph14;
        }
        set
        {
            this._IstBamfParagraph14 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstEmawRelevant
    {
        get
        {
            return this._IstEmawRelevant;
        }
        set
        {
            this._IstEmawRelevant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstFkEntschuldigt
    {
        get
        {
            return this._IstFkEntschuldigt;
        }
        set
        {
            this._IstFkEntschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstFkKrank
    {
        get
        {
            return this._IstFkKrank;
        }
        set
        {
            this._IstFkKrank = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstFkSonstige
    {
        get
        {
            return this._IstFkSonstige;
        }
        set
        {
            this._IstFkSonstige = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstFkUnentschuldigt
    {
        get
        {
            return this._IstFkUnentschuldigt;
        }
        set
        {
            this._IstFkUnentschuldigt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstFkUrlaub
    {
        get
        {
            return this._IstFkUrlaub;
        }
        set
        {
            this._IstFkUrlaub = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstPlanung
    {
        get
        {
            return this._IstPlanung;
        }
        set
        {
            this._IstPlanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Reihenfolge
    {
        get
        {
            return this._Reihenfolge;
        }
        set
        {
            this._Reihenfolge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> SummenID
    {
        get
        {
            return this._SummenID;
        }
        set
        {
            this._SummenID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Symbol
    {
        get
        {
            return this._Symbol;
        }
        set
        {
            this._Symbol = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string emawName
    {
        get
        {
            return this._emawName;
        }
        set
        {
            this._emawName = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string emawNamePlanung
    {
        get
        {
            return this._emawNamePlanung;
        }
        set
        {
            this._emawNamePlanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitTn> AnwesenheitTn
    {
        get
        {
            return this._AnwesenheitTn;
        }
        set
        {
            this._AnwesenheitTn = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitTn> AnwesenheitTnSek
    {
        get
        {
            return this._AnwesenheitTnSek;
        }
        set
        {
            this._AnwesenheitTnSek = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitTn> AnwesenheitTnPlanung
    {
        get
        {
            return this._AnwesenheitTnPlanung;
        }
        set
        {
            this._AnwesenheitTnPlanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitTn> PlanungTnSek
    {
        get
        {
            return this._PlanungTnSek;
        }
        set
        {
            this._PlanungTnSek = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AnwesenheitsschluesselSummen Summen
    {
        get
        {
            return this._Summen;
        }
        set
        {
            this._Summen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitsschluesselMandanten> AnwesenheitsschluesselMandanten
    {
        get
        {
            return this._AnwesenheitsschluesselMandanten;
        }
        set
        {
            this._AnwesenheitsschluesselMandanten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitsschluesselMassnahmen> AnwesenheitsschluesselMassnahmen
    {
        get
        {
            return this._AnwesenheitsschluesselMassnahmen;
        }
        set
        {
            this._AnwesenheitsschluesselMassnahmen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen
    {
        get
        {
            return this._AnwesenheitsschluesselVorlagen;
        }
        set
        {
            this._AnwesenheitsschluesselVorlagen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zeiterfassungsarten> Zeiterfassungsarten
    {
        get
        {
            return this._Zeiterfassungsarten;
        }
        set
        {
            this._Zeiterfassungsarten = value;
        }
    }
}
