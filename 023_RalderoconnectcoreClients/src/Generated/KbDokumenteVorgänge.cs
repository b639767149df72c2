using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KbDokumenteVorgänge in the schema.
/// </summary>
[Key("KbDokumentID", "VorgangID")]
public partial class KbDokumenteVorgänge : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KbDokumentID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _VorgangID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KbDokumente _KbDokument;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Vorgänge _Vorgang;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="KbDokumentID is required.")]
    public virtual int KbDokumentID
    {
        get
        {
            return this._KbDokumentID;
        }
        set
        {
            this._KbDokumentID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="VorgangID is required.")]
    public virtual int VorgangID
    {
        get
        {
            return this._VorgangID;
        }
        set
        {
            this._VorgangID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TechDatenType TechDaten
    {
        get
        {
            return this._TechDaten;
        }
        set
        {
            this._TechDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KbDokumente KbDokument
    {
        get
        {
            return this._KbDokument;
        }
        set
        {
            this._KbDokument = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Vorgänge Vorgang
    {
        get
        {
            return this._Vorgang;
        }
        set
        {
            this._Vorgang = value;
        }
    }
}
