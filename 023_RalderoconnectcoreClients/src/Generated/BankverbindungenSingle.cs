using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BankverbindungenSingle in the schema.
/// </summary>
public partial class BankverbindungenSingle : DataServiceQuerySingle<Bankverbindungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Banktransaktionen> _BankingaufträgeDebitoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Banktransaktionen> _BankingaufträgeKreditoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BankverbindungenUmsätze> _Umsätze;

    public BankverbindungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BankverbindungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BankverbindungenSingle(DataServiceQuerySingle<Bankverbindungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(Context, GetPath("Firma"));
            }
            return this._Firma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person == null))
            {
                this._Person = new PersonenBaseSingle(Context, GetPath("Person"));
            }
            return this._Person;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Banktransaktionen> BankingaufträgeDebitoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BankingaufträgeDebitoren == null))
            {
                this._BankingaufträgeDebitoren = Context.CreateQuery<Banktransaktionen>(GetPath("BankingaufträgeDebitoren"));
            }
            return this._BankingaufträgeDebitoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Banktransaktionen> BankingaufträgeKreditoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BankingaufträgeKreditoren == null))
            {
                this._BankingaufträgeKreditoren = Context.CreateQuery<Banktransaktionen>(GetPath("BankingaufträgeKreditoren"));
            }
            return this._BankingaufträgeKreditoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BankverbindungenUmsätze> Umsätze
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Umsätze == null))
            {
                this._Umsätze = Context.CreateQuery<BankverbindungenUmsätze>(GetPath("Umsätze"));
            }
            return this._Umsätze;
        }
    }
}
