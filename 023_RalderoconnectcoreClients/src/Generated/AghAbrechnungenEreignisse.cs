using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AghAbrechnungenEreignisse in the schema.
/// </summary>
[Key("ID")]
public partial class AghAbrechnungenEreignisse : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AbrechnungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Guid _EreignisEreignisID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _SummeFK;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _SummeMKP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _SummeMAE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _SummeTNT;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _SummeTnStunden;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _SummeGesamt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AghAbrechnungen _Abrechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ereignisse _Ereignis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="ID is required.")]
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
    public virtual int AbrechnungID
    {
        get
        {
            return this._AbrechnungID;
        }
        set
        {
            this._AbrechnungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Guid EreignisEreignisID
    {
        get
        {
            return this._EreignisEreignisID;
        }
        set
        {
            this._EreignisEreignisID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> SummeFK
    {
        get
        {
            return this._SummeFK;
        }
        set
        {
            this._SummeFK = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> SummeMKP
    {
        get
        {
            return this._SummeMKP;
        }
        set
        {
            this._SummeMKP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> SummeMAE
    {
        get
        {
            return this._SummeMAE;
        }
        set
        {
            this._SummeMAE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> SummeTNT
    {
        get
        {
            return this._SummeTNT;
        }
        set
        {
            this._SummeTNT = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> SummeTnStunden
    {
        get
        {
            return this._SummeTnStunden;
        }
        set
        {
            this._SummeTnStunden = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> SummeGesamt
    {
        get
        {
            return this._SummeGesamt;
        }
        set
        {
            this._SummeGesamt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AghAbrechnungen Abrechnung
    {
        get
        {
            return this._Abrechnung;
        }
        set
        {
            this._Abrechnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ereignisse Ereignis
    {
        get
        {
            return this._Ereignis;
        }
        set
        {
            this._Ereignis = value;
        }
    }
}
