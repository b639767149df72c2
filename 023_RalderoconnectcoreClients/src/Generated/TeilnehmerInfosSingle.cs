using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerInfosSingle in the schema.
/// </summary>
public partial class TeilnehmerInfosSingle : DataServiceQuerySingle<TeilnehmerInfos>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Amtsgericht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Bezugsperson;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _KostenträgerWerkstatt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _KostenträgerWohnheim;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Sorgerecht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Unterbringungseinrichtung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _ZivilrechtlicherBetreuer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerSingle _Teilnehmer;

    public TeilnehmerInfosSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnehmerInfosSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnehmerInfosSingle(DataServiceQuerySingle<TeilnehmerInfos> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Amtsgericht
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Amtsgericht == null))
            {
                this._Amtsgericht = new KontakteSingle(Context, GetPath("Amtsgericht"));
            }
            return this._Amtsgericht;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Bezugsperson
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bezugsperson == null))
            {
                this._Bezugsperson = new KontakteSingle(Context, GetPath("Bezugsperson"));
            }
            return this._Bezugsperson;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle KostenträgerWerkstatt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KostenträgerWerkstatt == null))
            {
                this._KostenträgerWerkstatt = new KontakteSingle(Context, GetPath("KostenträgerWerkstatt"));
            }
            return this._KostenträgerWerkstatt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle KostenträgerWohnheim
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KostenträgerWohnheim == null))
            {
                this._KostenträgerWohnheim = new KontakteSingle(Context, GetPath("KostenträgerWohnheim"));
            }
            return this._KostenträgerWohnheim;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Sorgerecht
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sorgerecht == null))
            {
                this._Sorgerecht = new KontakteSingle(Context, GetPath("Sorgerecht"));
            }
            return this._Sorgerecht;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Unterbringungseinrichtung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterbringungseinrichtung == null))
            {
                this._Unterbringungseinrichtung = new KontakteSingle(Context, GetPath("Unterbringungseinrichtung"));
            }
            return this._Unterbringungseinrichtung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle ZivilrechtlicherBetreuer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ZivilrechtlicherBetreuer == null))
            {
                this._ZivilrechtlicherBetreuer = new KontakteSingle(Context, GetPath("ZivilrechtlicherBetreuer"));
            }
            return this._ZivilrechtlicherBetreuer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerSingle Teilnehmer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmer == null))
            {
                this._Teilnehmer = new TeilnehmerSingle(Context, GetPath("Teilnehmer"));
            }
            return this._Teilnehmer;
        }
    }
}
