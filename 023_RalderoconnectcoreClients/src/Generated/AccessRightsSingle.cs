using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AccessRightsSingle in the schema.
/// </summary>
public partial class AccessRightsSingle : DataServiceQuerySingle<AccessRights>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeTypenSingle _Auftragstyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ObjectsSingle _Object;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerfilterSingle _Teilnehmerfilter;

    public AccessRightsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AccessRightsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AccessRightsSingle(DataServiceQuerySingle<AccessRights> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeTypenSingle Auftragstyp
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftragstyp == null))
            {
                this._Auftragstyp = new AuftraegeTypenSingle(Context, GetPath("Auftragstyp"));
            }
            return this._Auftragstyp;
        }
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
    public virtual ObjectsSingle Object
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Object == null))
            {
                this._Object = new ObjectsSingle(Context, GetPath("Object"));
            }
            return this._Object;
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
    public virtual TeilnehmerfilterSingle Teilnehmerfilter
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmerfilter == null))
            {
                this._Teilnehmerfilter = new TeilnehmerfilterSingle(Context, GetPath("Teilnehmerfilter"));
            }
            return this._Teilnehmerfilter;
        }
    }
}
