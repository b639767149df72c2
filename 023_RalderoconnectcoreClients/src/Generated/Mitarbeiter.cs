using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Mitarbeiter in the schema.
/// </summary>
public partial class Mitarbeiter : PersonenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ausstiegsgrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstLehrkraft;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berichtshefte> _Berichtshefte = new Collection<Berichtshefte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Teilnahmeverlauf> _TeilnahmeverläufeBetreuer = new Collection<Teilnahmeverlauf>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeArbeitsschritte> _VorgängeArbeitsschritte = new Collection<VorgängeArbeitsschritte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Vorgänge> _VorgängeZuständigkeiten = new Collection<Vorgänge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten = new Collection<ZustaendigkeitenBase>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ausstiegsgrund
    {
        get
        {
            return this._Ausstiegsgrund;
        }
        set
        {
            this._Ausstiegsgrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstLehrkraft
    {
        get
        {
            return this._IstLehrkraft;
        }
        set
        {
            this._IstLehrkraft = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int MandantID
    {
        get
        {
            return this._MandantID;
        }
        set
        {
            this._MandantID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Berichtshefte> Berichtshefte
    {
        get
        {
            return this._Berichtshefte;
        }
        set
        {
            this._Berichtshefte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mandanten Mandant
    {
        get
        {
            return this._Mandant;
        }
        set
        {
            this._Mandant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Teilnahmeverlauf> TeilnahmeverläufeBetreuer
    {
        get
        {
            return this._TeilnahmeverläufeBetreuer;
        }
        set
        {
            this._TeilnahmeverläufeBetreuer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeArbeitsschritte> VorgängeArbeitsschritte
    {
        get
        {
            return this._VorgängeArbeitsschritte;
        }
        set
        {
            this._VorgängeArbeitsschritte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Vorgänge> VorgängeZuständigkeiten
    {
        get
        {
            return this._VorgängeZuständigkeiten;
        }
        set
        {
            this._VorgängeZuständigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten
    {
        get
        {
            return this._TeilnehmerZustaendigkeiten;
        }
        set
        {
            this._TeilnehmerZustaendigkeiten = value;
        }
    }
}
