using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BanktransaktionenSingle in the schema.
/// </summary>
public partial class BanktransaktionenSingle : DataServiceQuerySingle<Banktransaktionen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BanktransaktionenSingle _ParentBanktransaktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Banktransaktionen> _ClientBanktransaktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BankverbindungenSingle _DebitorBankverbindung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BankverbindungenSingle _KreditorBankverbindung;

    public BanktransaktionenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BanktransaktionenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BanktransaktionenSingle(DataServiceQuerySingle<Banktransaktionen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BanktransaktionenSingle ParentBanktransaktion
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ParentBanktransaktion == null))
            {
                this._ParentBanktransaktion = new BanktransaktionenSingle(Context, GetPath("ParentBanktransaktion"));
            }
            return this._ParentBanktransaktion;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Banktransaktionen> ClientBanktransaktionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ClientBanktransaktionen == null))
            {
                this._ClientBanktransaktionen = Context.CreateQuery<Banktransaktionen>(GetPath("ClientBanktransaktionen"));
            }
            return this._ClientBanktransaktionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BankverbindungenSingle DebitorBankverbindung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DebitorBankverbindung == null))
            {
                this._DebitorBankverbindung = new BankverbindungenSingle(Context, GetPath("DebitorBankverbindung"));
            }
            return this._DebitorBankverbindung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BankverbindungenSingle KreditorBankverbindung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KreditorBankverbindung == null))
            {
                this._KreditorBankverbindung = new BankverbindungenSingle(Context, GetPath("KreditorBankverbindung"));
            }
            return this._KreditorBankverbindung;
        }
    }
}
