using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BankverbindungenUmsätzeSingle in the schema.
/// </summary>
public partial class BankverbindungenUmsätzeSingle : DataServiceQuerySingle<BankverbindungenUmsätze>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DokumenteSingle _Beleg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BankverbindungenSingle _Bankverbindung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RechnungenZahlungen> _RechnungenZahlungen;

    public BankverbindungenUmsätzeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BankverbindungenUmsätzeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BankverbindungenUmsätzeSingle(DataServiceQuerySingle<BankverbindungenUmsätze> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DokumenteSingle Beleg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beleg == null))
            {
                this._Beleg = new DokumenteSingle(Context, GetPath("Beleg"));
            }
            return this._Beleg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BankverbindungenSingle Bankverbindung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bankverbindung == null))
            {
                this._Bankverbindung = new BankverbindungenSingle(Context, GetPath("Bankverbindung"));
            }
            return this._Bankverbindung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<RechnungenZahlungen> RechnungenZahlungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._RechnungenZahlungen == null))
            {
                this._RechnungenZahlungen = Context.CreateQuery<RechnungenZahlungen>(GetPath("RechnungenZahlungen"));
            }
            return this._RechnungenZahlungen;
        }
    }
}
