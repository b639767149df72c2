using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for GeldtransferlistenSpalteneinstellungen in the schema.
/// </summary>
[Key("ID")]
public partial class GeldtransferlistenSpalteneinstellungen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _GeldtransferlisteID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _Breite;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Geldtransferlisten _Geldtransferliste;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private GeldtransferlistenFelder _Feld;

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
    public virtual int GeldtransferlisteID
    {
        get
        {
            return this._GeldtransferlisteID;
        }
        set
        {
            this._GeldtransferlisteID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int FeldID
    {
        get
        {
            return this._FeldID;
        }
        set
        {
            this._FeldID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double Breite
    {
        get
        {
            return this._Breite;
        }
        set
        {
            this._Breite = value;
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
    public virtual Geldtransferlisten Geldtransferliste
    {
        get
        {
            return this._Geldtransferliste;
        }
        set
        {
            this._Geldtransferliste = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual GeldtransferlistenFelder Feld
    {
        get
        {
            return this._Feld;
        }
        set
        {
            this._Feld = value;
        }
    }
}
