using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraAktivierungsnummernDbRegSingle in the schema.
/// </summary>
public partial class PriletraAktivierungsnummernDbRegSingle : DataServiceQuerySingle<PriletraAktivierungsnummernDbReg>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PriletraAktivierungsnummernSingle _Aktivierungsnummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PriletraVerträgeDatenbankenSingle _Datenbank;

    public PriletraAktivierungsnummernDbRegSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PriletraAktivierungsnummernDbRegSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PriletraAktivierungsnummernDbRegSingle(DataServiceQuerySingle<PriletraAktivierungsnummernDbReg> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PriletraAktivierungsnummernSingle Aktivierungsnummer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aktivierungsnummer == null))
            {
                this._Aktivierungsnummer = new PriletraAktivierungsnummernSingle(Context, GetPath("Aktivierungsnummer"));
            }
            return this._Aktivierungsnummer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PriletraVerträgeDatenbankenSingle Datenbank
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Datenbank == null))
            {
                this._Datenbank = new PriletraVerträgeDatenbankenSingle(Context, GetPath("Datenbank"));
            }
            return this._Datenbank;
        }
    }
}
