using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KontakteAnsprechpartnerSingle in the schema.
/// </summary>
public partial class KontakteAnsprechpartnerSingle : DataServiceQuerySingle<KontakteAnsprechpartner>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Kontakt;

    public KontakteAnsprechpartnerSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public KontakteAnsprechpartnerSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public KontakteAnsprechpartnerSingle(DataServiceQuerySingle<KontakteAnsprechpartner> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Kontakt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakt == null))
            {
                this._Kontakt = new KontakteSingle(Context, GetPath("Kontakt"));
            }
            return this._Kontakt;
        }
    }
}
