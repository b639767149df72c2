using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraAktivierungsnummernSingle in the schema.
/// </summary>
public partial class PriletraAktivierungsnummernSingle : DataServiceQuerySingle<PriletraAktivierungsnummern>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PriletraAktivierungsnummernDbReg> _DbReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VerträgeSingle _Vertrag;

    public PriletraAktivierungsnummernSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PriletraAktivierungsnummernSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PriletraAktivierungsnummernSingle(DataServiceQuerySingle<PriletraAktivierungsnummern> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<PriletraAktivierungsnummernDbReg> DbReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DbReg == null))
            {
                this._DbReg = Context.CreateQuery<PriletraAktivierungsnummernDbReg>(GetPath("DbReg"));
            }
            return this._DbReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VerträgeSingle Vertrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vertrag == null))
            {
                this._Vertrag = new VerträgeSingle(Context, GetPath("Vertrag"));
            }
            return this._Vertrag;
        }
    }
}
