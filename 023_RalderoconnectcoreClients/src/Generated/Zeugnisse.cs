using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Zeugnisse in the schema.
/// </summary>
public partial class Zeugnisse : EntryBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Ausstellungsdatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _InstitutID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Zeugnisname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Pruefungsergebnisse> _Pruefungsergebnis = new Collection<Pruefungsergebnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZeugnisseEintraege> _Eintraege = new Collection<ZeugnisseEintraege>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontakte _Institut;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> Ausstellungsdatum
    {
        get
        {
            return this._Ausstellungsdatum;
        }
        set
        {
            this._Ausstellungsdatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bemerkungen
    {
        get
        {
            return this._Bemerkungen;
        }
        set
        {
            this._Bemerkungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> InstitutID
    {
        get
        {
            return this._InstitutID;
        }
        set
        {
            this._InstitutID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    public virtual string Zeugnisname
    {
        get
        {
            return this._Zeugnisname;
        }
        set
        {
            this._Zeugnisname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Pruefungsergebnisse> Pruefungsergebnis
    {
        get
        {
            return this._Pruefungsergebnis;
        }
        set
        {
            this._Pruefungsergebnis = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ZeugnisseEintraege> Eintraege
    {
        get
        {
            return this._Eintraege;
        }
        set
        {
            this._Eintraege = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kontakte Institut
    {
        get
        {
            return this._Institut;
        }
        set
        {
            this._Institut = value;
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
