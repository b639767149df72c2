using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KompetenzenSingle in the schema.
/// </summary>
public partial class KompetenzenSingle : DataServiceQuerySingle<Kompetenzen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeKompetenzen> _AufträgeKompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BausteineTnAbschnitte> _BausteineTnAbschnitte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Feinziele> _Feinziele;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LehrpläneInhalte> _LehrpläneInhalte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeplanung> _Massnahmeplanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MassnahmeplanungTn> _MassnahmeplanungTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse1> _ProfilingTnErgebnisse1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse2> _ProfilingTnErgebnisse2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenKompetenzen> _ProfilingVorlagenKompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteInhalte> _UnterrichteInhalte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenAufgaben> _ZielvereinbarungenAufgaben;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenFoerderbedarf> _ZielvereinbarungenFoerderbedarf;

    public KompetenzenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public KompetenzenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public KompetenzenSingle(DataServiceQuerySingle<Kompetenzen> query)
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
    public virtual DataServiceQuery<AufträgeKompetenzen> AufträgeKompetenzen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeKompetenzen == null))
            {
                this._AufträgeKompetenzen = Context.CreateQuery<AufträgeKompetenzen>(GetPath("AufträgeKompetenzen"));
            }
            return this._AufträgeKompetenzen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BausteineTnAbschnitte> BausteineTnAbschnitte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BausteineTnAbschnitte == null))
            {
                this._BausteineTnAbschnitte = Context.CreateQuery<BausteineTnAbschnitte>(GetPath("BausteineTnAbschnitte"));
            }
            return this._BausteineTnAbschnitte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Feinziele> Feinziele
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Feinziele == null))
            {
                this._Feinziele = Context.CreateQuery<Feinziele>(GetPath("Feinziele"));
            }
            return this._Feinziele;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<LehrpläneInhalte> LehrpläneInhalte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._LehrpläneInhalte == null))
            {
                this._LehrpläneInhalte = Context.CreateQuery<LehrpläneInhalte>(GetPath("LehrpläneInhalte"));
            }
            return this._LehrpläneInhalte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Massnahmeplanung> Massnahmeplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeplanung == null))
            {
                this._Massnahmeplanung = Context.CreateQuery<Massnahmeplanung>(GetPath("Massnahmeplanung"));
            }
            return this._Massnahmeplanung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MassnahmeplanungTn> MassnahmeplanungTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MassnahmeplanungTn == null))
            {
                this._MassnahmeplanungTn = Context.CreateQuery<MassnahmeplanungTn>(GetPath("MassnahmeplanungTn"));
            }
            return this._MassnahmeplanungTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnErgebnisse1> ProfilingTnErgebnisse1
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingTnErgebnisse1 == null))
            {
                this._ProfilingTnErgebnisse1 = Context.CreateQuery<ProfilingTnErgebnisse1>(GetPath("ProfilingTnErgebnisse1"));
            }
            return this._ProfilingTnErgebnisse1;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnErgebnisse2> ProfilingTnErgebnisse2
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingTnErgebnisse2 == null))
            {
                this._ProfilingTnErgebnisse2 = Context.CreateQuery<ProfilingTnErgebnisse2>(GetPath("ProfilingTnErgebnisse2"));
            }
            return this._ProfilingTnErgebnisse2;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingVorlagenKompetenzen> ProfilingVorlagenKompetenzen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingVorlagenKompetenzen == null))
            {
                this._ProfilingVorlagenKompetenzen = Context.CreateQuery<ProfilingVorlagenKompetenzen>(GetPath("ProfilingVorlagenKompetenzen"));
            }
            return this._ProfilingVorlagenKompetenzen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteInhalte> UnterrichteInhalte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UnterrichteInhalte == null))
            {
                this._UnterrichteInhalte = Context.CreateQuery<UnterrichteInhalte>(GetPath("UnterrichteInhalte"));
            }
            return this._UnterrichteInhalte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZielvereinbarungenAufgaben> ZielvereinbarungenAufgaben
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ZielvereinbarungenAufgaben == null))
            {
                this._ZielvereinbarungenAufgaben = Context.CreateQuery<ZielvereinbarungenAufgaben>(GetPath("ZielvereinbarungenAufgaben"));
            }
            return this._ZielvereinbarungenAufgaben;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZielvereinbarungenFoerderbedarf> ZielvereinbarungenFoerderbedarf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ZielvereinbarungenFoerderbedarf == null))
            {
                this._ZielvereinbarungenFoerderbedarf = Context.CreateQuery<ZielvereinbarungenFoerderbedarf>(GetPath("ZielvereinbarungenFoerderbedarf"));
            }
            return this._ZielvereinbarungenFoerderbedarf;
        }
    }
}
