using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MandantenSingle in the schema.
/// </summary>
public partial class MandantenSingle : DataServiceQuerySingle<Mandanten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AccessRights> _AccessRights;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Aktivierung> _Aktivierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Angebote> _Angebote;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselMandanten> _Anwesenheitsschluessel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftraege> _Auftraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ausschreibungen> _Ausschreibungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beendigungsgruende> _Beendigungsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichtsprofile> _Berichtsprofile;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berufsfelder> _Berufsfelder;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumententypen> _Dokumententypen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumentkategorien> _Dokumentkategorien;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EinträgeThemen> _EinträgeThemen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EntryCategories> _EntryCategories;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ereignisse> _EmawEreignisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Export> _Exporte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Fälle> _Fälle;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Feiertage> _Feiertage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterCategoriesBase> _FilterCategories;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Filterfelder> _Filterfelder;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formularvorlagen> _Formularvorlagen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GästeReg> _GästeReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geldtransferlisten> _Geldtransferlisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenProfile> _GeldtransferlistenProfile;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geräte> _Geraete;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kompetenzen> _Kompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontakte> _Kontakte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kostenpauschalen> _Kostenpauschalen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Lehrmittel> _Lehrmittel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Lehrpläne> _Lehrpläne;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungsarten> _Leistungsarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MandantAccess> _MandantAccess;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MandantenBgRegistration> _BgMitglieder;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MandantenBgRegistration> _MitgliedInBg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitarbeiter> _Mitarbeiter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitglieder> _Mitglieder;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Positionen> _Positionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Produktgruppen> _Produktgruppens;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen> _Rechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungskonfig> _Rechnungskonfig;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<RechnungsvorlageGruppen> _RechnungsvorlageGruppen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummerarten> _Referenznummerarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcenarten> _Ressourcenarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sendeaufträge> _Sendeaufträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sozialanalyseprofile> _Sozialanalyseprofile;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Steuerarten> _Steuerarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teams> _Teams;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnehmer> _Teilnehmer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Telefonjournal> _TelefonjournalMandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TnListenProfile> _TnListenProfile;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKategorien> _UnterrichteKategorien;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verbleibsgruende> _Verbleibsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vertragsarten> _Vertragsarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckVorlagen> _VitaCheckVorlagen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeKontaktarten> _VorgängeKontaktarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeStatus> _VorgängeStatus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Wirtschaftsjahre> _Wirtschaftsjahre;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeiterfassungsarten> _Zeiterfassungsarten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zustaendigkeiten> _Zustaendigkeiten;

    public MandantenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MandantenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MandantenSingle(DataServiceQuerySingle<Mandanten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AccessRights> AccessRights
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AccessRights == null))
            {
                this._AccessRights = Context.CreateQuery<AccessRights>(GetPath("AccessRights"));
            }
            return this._AccessRights;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Aktivierung> Aktivierung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aktivierung == null))
            {
                this._Aktivierung = Context.CreateQuery<Aktivierung>(GetPath("Aktivierung"));
            }
            return this._Aktivierung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Angebote> Angebote
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebote == null))
            {
                this._Angebote = Context.CreateQuery<Angebote>(GetPath("Angebote"));
            }
            return this._Angebote;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AnwesenheitsschluesselMandanten> Anwesenheitsschluessel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Anwesenheitsschluessel == null))
            {
                this._Anwesenheitsschluessel = Context.CreateQuery<AnwesenheitsschluesselMandanten>(GetPath("Anwesenheitsschluessel"));
            }
            return this._Anwesenheitsschluessel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Auftraege> Auftraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftraege == null))
            {
                this._Auftraege = Context.CreateQuery<Auftraege>(GetPath("Auftraege"));
            }
            return this._Auftraege;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ausschreibungen> Ausschreibungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ausschreibungen == null))
            {
                this._Ausschreibungen = Context.CreateQuery<Ausschreibungen>(GetPath("Ausschreibungen"));
            }
            return this._Ausschreibungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beendigungsgruende> Beendigungsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beendigungsgründe == null))
            {
                this._Beendigungsgründe = Context.CreateQuery<Beendigungsgruende>(GetPath("Beendigungsgründe"));
            }
            return this._Beendigungsgründe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Berichtsprofile> Berichtsprofile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berichtsprofile == null))
            {
                this._Berichtsprofile = Context.CreateQuery<Berichtsprofile>(GetPath("Berichtsprofile"));
            }
            return this._Berichtsprofile;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Berufsfelder> Berufsfelder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berufsfelder == null))
            {
                this._Berufsfelder = Context.CreateQuery<Berufsfelder>(GetPath("Berufsfelder"));
            }
            return this._Berufsfelder;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Dokumententypen> Dokumententypen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokumententypen == null))
            {
                this._Dokumententypen = Context.CreateQuery<Dokumententypen>(GetPath("Dokumententypen"));
            }
            return this._Dokumententypen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Dokumentkategorien> Dokumentkategorien
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokumentkategorien == null))
            {
                this._Dokumentkategorien = Context.CreateQuery<Dokumentkategorien>(GetPath("Dokumentkategorien"));
            }
            return this._Dokumentkategorien;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<EinträgeThemen> EinträgeThemen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EinträgeThemen == null))
            {
                this._EinträgeThemen = Context.CreateQuery<EinträgeThemen>(GetPath("EinträgeThemen"));
            }
            return this._EinträgeThemen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<EntryCategories> EntryCategories
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EntryCategories == null))
            {
                this._EntryCategories = Context.CreateQuery<EntryCategories>(GetPath("EntryCategories"));
            }
            return this._EntryCategories;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ereignisse> EmawEreignisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EmawEreignisse == null))
            {
                this._EmawEreignisse = Context.CreateQuery<Ereignisse>(GetPath("EmawEreignisse"));
            }
            return this._EmawEreignisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Export> Exporte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Exporte == null))
            {
                this._Exporte = Context.CreateQuery<Export>(GetPath("Exporte"));
            }
            return this._Exporte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Fälle> Fälle
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Fälle == null))
            {
                this._Fälle = Context.CreateQuery<Fälle>(GetPath("Fälle"));
            }
            return this._Fälle;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Feiertage> Feiertage
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Feiertage == null))
            {
                this._Feiertage = Context.CreateQuery<Feiertage>(GetPath("Feiertage"));
            }
            return this._Feiertage;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FilterCategoriesBase> FilterCategories
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FilterCategories == null))
            {
                this._FilterCategories = Context.CreateQuery<FilterCategoriesBase>(GetPath("FilterCategories"));
            }
            return this._FilterCategories;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Filterfelder> Filterfelder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Filterfelder == null))
            {
                this._Filterfelder = Context.CreateQuery<Filterfelder>(GetPath("Filterfelder"));
            }
            return this._Filterfelder;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Formularvorlagen> Formularvorlagen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Formularvorlagen == null))
            {
                this._Formularvorlagen = Context.CreateQuery<Formularvorlagen>(GetPath("Formularvorlagen"));
            }
            return this._Formularvorlagen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<GästeReg> GästeReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._GästeReg == null))
            {
                this._GästeReg = Context.CreateQuery<GästeReg>(GetPath("GästeReg"));
            }
            return this._GästeReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Geldtransferlisten> Geldtransferlisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Geldtransferlisten == null))
            {
                this._Geldtransferlisten = Context.CreateQuery<Geldtransferlisten>(GetPath("Geldtransferlisten"));
            }
            return this._Geldtransferlisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<GeldtransferlistenProfile> GeldtransferlistenProfile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._GeldtransferlistenProfile == null))
            {
                this._GeldtransferlistenProfile = Context.CreateQuery<GeldtransferlistenProfile>(GetPath("GeldtransferlistenProfile"));
            }
            return this._GeldtransferlistenProfile;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Geräte> Geraete
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Geraete == null))
            {
                this._Geraete = Context.CreateQuery<Geräte>(GetPath("Geraete"));
            }
            return this._Geraete;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kompetenzen> Kompetenzen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kompetenzen == null))
            {
                this._Kompetenzen = Context.CreateQuery<Kompetenzen>(GetPath("Kompetenzen"));
            }
            return this._Kompetenzen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kontakte> Kontakte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakte == null))
            {
                this._Kontakte = Context.CreateQuery<Kontakte>(GetPath("Kontakte"));
            }
            return this._Kontakte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kostenpauschalen> Kostenpauschalen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kostenpauschalen == null))
            {
                this._Kostenpauschalen = Context.CreateQuery<Kostenpauschalen>(GetPath("Kostenpauschalen"));
            }
            return this._Kostenpauschalen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Lehrmittel> Lehrmittel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrmittel == null))
            {
                this._Lehrmittel = Context.CreateQuery<Lehrmittel>(GetPath("Lehrmittel"));
            }
            return this._Lehrmittel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Lehrpläne> Lehrpläne
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrpläne == null))
            {
                this._Lehrpläne = Context.CreateQuery<Lehrpläne>(GetPath("Lehrpläne"));
            }
            return this._Lehrpläne;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Leistungsarten> Leistungsarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Leistungsarten == null))
            {
                this._Leistungsarten = Context.CreateQuery<Leistungsarten>(GetPath("Leistungsarten"));
            }
            return this._Leistungsarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MandantAccess> MandantAccess
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MandantAccess == null))
            {
                this._MandantAccess = Context.CreateQuery<MandantAccess>(GetPath("MandantAccess"));
            }
            return this._MandantAccess;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MandantenBgRegistration> BgMitglieder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BgMitglieder == null))
            {
                this._BgMitglieder = Context.CreateQuery<MandantenBgRegistration>(GetPath("BgMitglieder"));
            }
            return this._BgMitglieder;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MandantenBgRegistration> MitgliedInBg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MitgliedInBg == null))
            {
                this._MitgliedInBg = Context.CreateQuery<MandantenBgRegistration>(GetPath("MitgliedInBg"));
            }
            return this._MitgliedInBg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitarbeiter> Mitarbeiter
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitarbeiter == null))
            {
                this._Mitarbeiter = Context.CreateQuery<Mitarbeiter>(GetPath("Mitarbeiter"));
            }
            return this._Mitarbeiter;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitglieder> Mitglieder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitglieder == null))
            {
                this._Mitglieder = Context.CreateQuery<Mitglieder>(GetPath("Mitglieder"));
            }
            return this._Mitglieder;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Positionen> Positionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Positionen == null))
            {
                this._Positionen = Context.CreateQuery<Positionen>(GetPath("Positionen"));
            }
            return this._Positionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Produktgruppen> Produktgruppens
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Produktgruppens == null))
            {
                this._Produktgruppens = Context.CreateQuery<Produktgruppen>(GetPath("Produktgruppens"));
            }
            return this._Produktgruppens;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Rechnungen> Rechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rechnungen == null))
            {
                this._Rechnungen = Context.CreateQuery<Rechnungen>(GetPath("Rechnungen"));
            }
            return this._Rechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Rechnungskonfig> Rechnungskonfig
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rechnungskonfig == null))
            {
                this._Rechnungskonfig = Context.CreateQuery<Rechnungskonfig>(GetPath("Rechnungskonfig"));
            }
            return this._Rechnungskonfig;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<RechnungsvorlageGruppen> RechnungsvorlageGruppen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._RechnungsvorlageGruppen == null))
            {
                this._RechnungsvorlageGruppen = Context.CreateQuery<RechnungsvorlageGruppen>(GetPath("RechnungsvorlageGruppen"));
            }
            return this._RechnungsvorlageGruppen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Referenznummerarten> Referenznummerarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Referenznummerarten == null))
            {
                this._Referenznummerarten = Context.CreateQuery<Referenznummerarten>(GetPath("Referenznummerarten"));
            }
            return this._Referenznummerarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcenarten> Ressourcenarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ressourcenarten == null))
            {
                this._Ressourcenarten = Context.CreateQuery<Ressourcenarten>(GetPath("Ressourcenarten"));
            }
            return this._Ressourcenarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Sendeaufträge> Sendeaufträge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sendeaufträge == null))
            {
                this._Sendeaufträge = Context.CreateQuery<Sendeaufträge>(GetPath("Sendeaufträge"));
            }
            return this._Sendeaufträge;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Sozialanalyseprofile> Sozialanalyseprofile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sozialanalyseprofile == null))
            {
                this._Sozialanalyseprofile = Context.CreateQuery<Sozialanalyseprofile>(GetPath("Sozialanalyseprofile"));
            }
            return this._Sozialanalyseprofile;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Steuerarten> Steuerarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Steuerarten == null))
            {
                this._Steuerarten = Context.CreateQuery<Steuerarten>(GetPath("Steuerarten"));
            }
            return this._Steuerarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teams> Teams
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teams == null))
            {
                this._Teams = Context.CreateQuery<Teams>(GetPath("Teams"));
            }
            return this._Teams;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teilnehmer> Teilnehmer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmer == null))
            {
                this._Teilnehmer = Context.CreateQuery<Teilnehmer>(GetPath("Teilnehmer"));
            }
            return this._Teilnehmer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnehmerFilterzuordnung == null))
            {
                this._TeilnehmerFilterzuordnung = Context.CreateQuery<TeilnehmerFilterzuordnung>(GetPath("TeilnehmerFilterzuordnung"));
            }
            return this._TeilnehmerFilterzuordnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Telefonjournal> TelefonjournalMandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TelefonjournalMandant == null))
            {
                this._TelefonjournalMandant = Context.CreateQuery<Telefonjournal>(GetPath("TelefonjournalMandant"));
            }
            return this._TelefonjournalMandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TnListenProfile> TnListenProfile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TnListenProfile == null))
            {
                this._TnListenProfile = Context.CreateQuery<TnListenProfile>(GetPath("TnListenProfile"));
            }
            return this._TnListenProfile;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteKategorien> UnterrichteKategorien
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UnterrichteKategorien == null))
            {
                this._UnterrichteKategorien = Context.CreateQuery<UnterrichteKategorien>(GetPath("UnterrichteKategorien"));
            }
            return this._UnterrichteKategorien;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Verbleibsgruende> Verbleibsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Verbleibsgründe == null))
            {
                this._Verbleibsgründe = Context.CreateQuery<Verbleibsgruende>(GetPath("Verbleibsgründe"));
            }
            return this._Verbleibsgründe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Vertragsarten> Vertragsarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vertragsarten == null))
            {
                this._Vertragsarten = Context.CreateQuery<Vertragsarten>(GetPath("Vertragsarten"));
            }
            return this._Vertragsarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VitaCheckVorlagen> VitaCheckVorlagen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VitaCheckVorlagen == null))
            {
                this._VitaCheckVorlagen = Context.CreateQuery<VitaCheckVorlagen>(GetPath("VitaCheckVorlagen"));
            }
            return this._VitaCheckVorlagen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VorgängeKontaktarten> VorgängeKontaktarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VorgängeKontaktarten == null))
            {
                this._VorgängeKontaktarten = Context.CreateQuery<VorgängeKontaktarten>(GetPath("VorgängeKontaktarten"));
            }
            return this._VorgängeKontaktarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VorgängeStatus> VorgängeStatus
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VorgängeStatus == null))
            {
                this._VorgängeStatus = Context.CreateQuery<VorgängeStatus>(GetPath("VorgängeStatus"));
            }
            return this._VorgängeStatus;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Wirtschaftsjahre> Wirtschaftsjahre
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Wirtschaftsjahre == null))
            {
                this._Wirtschaftsjahre = Context.CreateQuery<Wirtschaftsjahre>(GetPath("Wirtschaftsjahre"));
            }
            return this._Wirtschaftsjahre;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zeiterfassungsarten> Zeiterfassungsarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeiterfassungsarten == null))
            {
                this._Zeiterfassungsarten = Context.CreateQuery<Zeiterfassungsarten>(GetPath("Zeiterfassungsarten"));
            }
            return this._Zeiterfassungsarten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zustaendigkeiten == null))
            {
                this._Zustaendigkeiten = Context.CreateQuery<Zustaendigkeiten>(GetPath("Zustaendigkeiten"));
            }
            return this._Zustaendigkeiten;
        }
    }
}
