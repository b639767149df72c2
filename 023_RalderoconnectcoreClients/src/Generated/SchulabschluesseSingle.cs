using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SchulabschluesseSingle in the schema.
/// </summary>
public partial class SchulabschluesseSingle : DataServiceQuerySingle<Schulabschluesse>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenAusbildungen> _BerufsdatenAusbildungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenBase> _SchuldatenBase;

    public SchulabschluesseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public SchulabschluesseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public SchulabschluesseSingle(DataServiceQuerySingle<Schulabschluesse> query)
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
    public virtual DataServiceQuery<BerufsdatenAusbildungen> BerufsdatenAusbildungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BerufsdatenAusbildungen == null))
            {
                this._BerufsdatenAusbildungen = Context.CreateQuery<BerufsdatenAusbildungen>(GetPath("BerufsdatenAusbildungen"));
            }
            return this._BerufsdatenAusbildungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SchuldatenBase> SchuldatenBase
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SchuldatenBase == null))
            {
                this._SchuldatenBase = Context.CreateQuery<SchuldatenBase>(GetPath("SchuldatenBase"));
            }
            return this._SchuldatenBase;
        }
    }
}
