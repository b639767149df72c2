using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FirmenBaseSingle in the schema.
/// </summary>
public partial class FirmenBaseSingle : DataServiceQuerySingle<FirmenBase>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RegisteredCodes> _RegisteredCodes;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UserCodes> _UserCodes;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AdressenTelefonIndex> _TelefonIndexFirma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Arbeitszeiten> _Arbeitszeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen> _FirmenBeziehungen1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen> _FirmenBeziehungen2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FirmenAbteilungen> _Abteilungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FirmenAdressen> _Adressen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KontakteGesprächsnotizen> _Gesprächsnotizen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Kontingente;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummern> _Referenznummern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _DebitorRessourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _Ressourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnahmeverlauf> _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bankverbindungen> _Bankverbindungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungen> _Buchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen> _Firmenrechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _MitgliedschaftenKostenträgerFirma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _MitgliedschaftenMandanten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _Mitgliedschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vereinsdaten> _Vereinsdaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Schuldaten> _SchuldatenBamfErstverfahren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Schuldaten> _SchuldatenBamfWiederholerverfahren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Telefonjournal> _Telefonjournal;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verträge> _Verträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgänge> _Vorgänge;

    public FirmenBaseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FirmenBaseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FirmenBaseSingle(DataServiceQuerySingle<FirmenBase> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<RegisteredCodes> RegisteredCodes
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._RegisteredCodes == null))
            {
                this._RegisteredCodes = Context.CreateQuery<RegisteredCodes>(GetPath("RegisteredCodes"));
            }
            return this._RegisteredCodes;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UserCodes> UserCodes
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UserCodes == null))
            {
                this._UserCodes = Context.CreateQuery<UserCodes>(GetPath("UserCodes"));
            }
            return this._UserCodes;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AdressenTelefonIndex> TelefonIndexFirma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TelefonIndexFirma == null))
            {
                this._TelefonIndexFirma = Context.CreateQuery<AdressenTelefonIndex>(GetPath("TelefonIndexFirma"));
            }
            return this._TelefonIndexFirma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Arbeitszeiten> Arbeitszeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Arbeitszeiten == null))
            {
                this._Arbeitszeiten = Context.CreateQuery<Arbeitszeiten>(GetPath("Arbeitszeiten"));
            }
            return this._Arbeitszeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beziehungen> FirmenBeziehungen1
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FirmenBeziehungen1 == null))
            {
                this._FirmenBeziehungen1 = Context.CreateQuery<Beziehungen>(GetPath("FirmenBeziehungen1"));
            }
            return this._FirmenBeziehungen1;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beziehungen> FirmenBeziehungen2
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FirmenBeziehungen2 == null))
            {
                this._FirmenBeziehungen2 = Context.CreateQuery<Beziehungen>(GetPath("FirmenBeziehungen2"));
            }
            return this._FirmenBeziehungen2;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FirmenAbteilungen> Abteilungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Abteilungen == null))
            {
                this._Abteilungen = Context.CreateQuery<FirmenAbteilungen>(GetPath("Abteilungen"));
            }
            return this._Abteilungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FirmenAdressen> Adressen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Adressen == null))
            {
                this._Adressen = Context.CreateQuery<FirmenAdressen>(GetPath("Adressen"));
            }
            return this._Adressen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<KontakteGesprächsnotizen> Gesprächsnotizen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Gesprächsnotizen == null))
            {
                this._Gesprächsnotizen = Context.CreateQuery<KontakteGesprächsnotizen>(GetPath("Gesprächsnotizen"));
            }
            return this._Gesprächsnotizen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kontingente> Kontingente
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontingente == null))
            {
                this._Kontingente = Context.CreateQuery<Kontingente>(GetPath("Kontingente"));
            }
            return this._Kontingente;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kontingente> Debitor
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Debitor == null))
            {
                this._Debitor = Context.CreateQuery<Kontingente>(GetPath("Debitor"));
            }
            return this._Debitor;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Referenznummern> Referenznummern
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Referenznummern == null))
            {
                this._Referenznummern = Context.CreateQuery<Referenznummern>(GetPath("Referenznummern"));
            }
            return this._Referenznummern;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcen> DebitorRessourcen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DebitorRessourcen == null))
            {
                this._DebitorRessourcen = Context.CreateQuery<Ressourcen>(GetPath("DebitorRessourcen"));
            }
            return this._DebitorRessourcen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcen> Ressourcen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ressourcen == null))
            {
                this._Ressourcen = Context.CreateQuery<Ressourcen>(GetPath("Ressourcen"));
            }
            return this._Ressourcen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teilnahmeverlauf> Teilnahmeverlauf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahmeverlauf == null))
            {
                this._Teilnahmeverlauf = Context.CreateQuery<Teilnahmeverlauf>(GetPath("Teilnahmeverlauf"));
            }
            return this._Teilnahmeverlauf;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeLeistungsfaktoren == null))
            {
                this._AufträgeLeistungsfaktoren = Context.CreateQuery<AufträgeLeistungsfaktoren>(GetPath("AufträgeLeistungsfaktoren"));
            }
            return this._AufträgeLeistungsfaktoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Bankverbindungen> Bankverbindungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bankverbindungen == null))
            {
                this._Bankverbindungen = Context.CreateQuery<Bankverbindungen>(GetPath("Bankverbindungen"));
            }
            return this._Bankverbindungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Buchungen> Buchungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchungen == null))
            {
                this._Buchungen = Context.CreateQuery<Buchungen>(GetPath("Buchungen"));
            }
            return this._Buchungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Rechnungen> Firmenrechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firmenrechnungen == null))
            {
                this._Firmenrechnungen = Context.CreateQuery<Rechnungen>(GetPath("Firmenrechnungen"));
            }
            return this._Firmenrechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedsbeiträge> Mitgliedsbeiträge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitgliedsbeiträge == null))
            {
                this._Mitgliedsbeiträge = Context.CreateQuery<Mitgliedsbeiträge>(GetPath("Mitgliedsbeiträge"));
            }
            return this._Mitgliedsbeiträge;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedschaften> MitgliedschaftenKostenträgerFirma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MitgliedschaftenKostenträgerFirma == null))
            {
                this._MitgliedschaftenKostenträgerFirma = Context.CreateQuery<Mitgliedschaften>(GetPath("MitgliedschaftenKostenträgerFirma"));
            }
            return this._MitgliedschaftenKostenträgerFirma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedschaften> MitgliedschaftenMandanten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MitgliedschaftenMandanten == null))
            {
                this._MitgliedschaftenMandanten = Context.CreateQuery<Mitgliedschaften>(GetPath("MitgliedschaftenMandanten"));
            }
            return this._MitgliedschaftenMandanten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedschaften> Mitgliedschaften
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitgliedschaften == null))
            {
                this._Mitgliedschaften = Context.CreateQuery<Mitgliedschaften>(GetPath("Mitgliedschaften"));
            }
            return this._Mitgliedschaften;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Vereinsdaten> Vereinsdaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vereinsdaten == null))
            {
                this._Vereinsdaten = Context.CreateQuery<Vereinsdaten>(GetPath("Vereinsdaten"));
            }
            return this._Vereinsdaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MaßnahmeergebnisseWeitereEntwicklung == null))
            {
                this._MaßnahmeergebnisseWeitereEntwicklung = Context.CreateQuery<MaßnahmeergebnisseWeitereEntwicklung>(GetPath("MaßnahmeergebnisseWeitereEntwicklung"));
            }
            return this._MaßnahmeergebnisseWeitereEntwicklung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Schuldaten> SchuldatenBamfErstverfahren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SchuldatenBamfErstverfahren == null))
            {
                this._SchuldatenBamfErstverfahren = Context.CreateQuery<Schuldaten>(GetPath("SchuldatenBamfErstverfahren"));
            }
            return this._SchuldatenBamfErstverfahren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Schuldaten> SchuldatenBamfWiederholerverfahren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SchuldatenBamfWiederholerverfahren == null))
            {
                this._SchuldatenBamfWiederholerverfahren = Context.CreateQuery<Schuldaten>(GetPath("SchuldatenBamfWiederholerverfahren"));
            }
            return this._SchuldatenBamfWiederholerverfahren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Telefonjournal> Telefonjournal
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Telefonjournal == null))
            {
                this._Telefonjournal = Context.CreateQuery<Telefonjournal>(GetPath("Telefonjournal"));
            }
            return this._Telefonjournal;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Verträge> Verträge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Verträge == null))
            {
                this._Verträge = Context.CreateQuery<Verträge>(GetPath("Verträge"));
            }
            return this._Verträge;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Vorgänge> Vorgänge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgänge == null))
            {
                this._Vorgänge = Context.CreateQuery<Vorgänge>(GetPath("Vorgänge"));
            }
            return this._Vorgänge;
        }
    }
}
