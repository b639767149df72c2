using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerfilterZuständigkeiten in the schema.
/// </summary>
public partial class TeilnehmerfilterZuständigkeiten : ZustaendigkeitenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnehmerfilterID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnehmerfilter _Teilnehmerfilter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int TeilnehmerfilterID
    {
        get
        {
            return this._TeilnehmerfilterID;
        }
        set
        {
            this._TeilnehmerfilterID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnehmerfilter Teilnehmerfilter
    {
        get
        {
            return this._Teilnehmerfilter;
        }
        set
        {
            this._Teilnehmerfilter = value;
        }
    }
}
