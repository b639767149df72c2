using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PersonenBaseSingle in the schema.
/// </summary>
public partial class PersonenBaseSingle : DataServiceQuerySingle<PersonenBase>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AccessRights> _AccessRights;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AdressenTelefonIndex> _TelefonIndexPerson;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Aktivierung> _Aktivierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Bankverbindungen> _Bankverbindungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BerufsdatenSingle _Berufsdaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen> _PersonenBeziehungen1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen> _PersonenBeziehungen2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungen> _Buchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTn> _FahrkostenlistenTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formulare> _Formulare;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Kontingente;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungen> _Leistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MedDatSingle _MedizinischeDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MedDatZuständigkeiten> _MedDatZuständigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteAufgaben> _MietobjekteAufgaben;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _MitgliedschaftenKostenträgerPerson;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _Mitgliedschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenAdressen> _Adressen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PositionenSingle _Position;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAbteilungenSingle _VorgesetzteAbteilung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenFirmenadressenReg> _PersonenFirmenadressenReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenInfosSingle _Infos;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen> _Rechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummern> _Referenznummern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reisende> _Reisende;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _DebitorAnsprechpartnerRessourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _DebitorPersonRessourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _KreditorAnsprechpartnerRessourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ressourcen> _Ressourcen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SchuldatenSingle _Schuldaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Sprachkenntnisse> _Sprachkenntnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Staatsangehörigkeiten> _Staatsangehörigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeamZuordnung> _Teamzuordnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnahmeverlauf> _Registrierungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerFotosSingle _Foto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Telefonjournal> _Telefonjournal;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Transaktionen> _Transaktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichte> _Unterrichte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKlassenbuch> _UnterrichteKlassenbuch;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsdurchführung> _Unterrichtsdurchführung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UserSingle _User;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VerträgeZuständigkeiten> _VerträgeZuständigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeArbeitsschritte> _VorgängeArbeitsschritteFeedbackAP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgänge> _Vorgänge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeiterfassungskonten> _Zeiterfassungskonten;

    public PersonenBaseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PersonenBaseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PersonenBaseSingle(DataServiceQuerySingle<PersonenBase> query)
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
    public virtual DataServiceQuery<AdressenTelefonIndex> TelefonIndexPerson
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TelefonIndexPerson == null))
            {
                this._TelefonIndexPerson = Context.CreateQuery<AdressenTelefonIndex>(GetPath("TelefonIndexPerson"));
            }
            return this._TelefonIndexPerson;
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
    public virtual BerufsdatenSingle Berufsdaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berufsdaten == null))
            {
                this._Berufsdaten = new BerufsdatenSingle(Context, GetPath("Berufsdaten"));
            }
            return this._Berufsdaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beziehungen> PersonenBeziehungen1
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._PersonenBeziehungen1 == null))
            {
                this._PersonenBeziehungen1 = Context.CreateQuery<Beziehungen>(GetPath("PersonenBeziehungen1"));
            }
            return this._PersonenBeziehungen1;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beziehungen> PersonenBeziehungen2
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._PersonenBeziehungen2 == null))
            {
                this._PersonenBeziehungen2 = Context.CreateQuery<Beziehungen>(GetPath("PersonenBeziehungen2"));
            }
            return this._PersonenBeziehungen2;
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
    public virtual DataServiceQuery<FahrkostenlistenTn> FahrkostenlistenTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FahrkostenlistenTn == null))
            {
                this._FahrkostenlistenTn = Context.CreateQuery<FahrkostenlistenTn>(GetPath("FahrkostenlistenTn"));
            }
            return this._FahrkostenlistenTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Formulare> Formulare
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Formulare == null))
            {
                this._Formulare = Context.CreateQuery<Formulare>(GetPath("Formulare"));
            }
            return this._Formulare;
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
    public virtual DataServiceQuery<Leistungen> Leistungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Leistungen == null))
            {
                this._Leistungen = Context.CreateQuery<Leistungen>(GetPath("Leistungen"));
            }
            return this._Leistungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MedDatSingle MedizinischeDaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MedizinischeDaten == null))
            {
                this._MedizinischeDaten = new MedDatSingle(Context, GetPath("MedizinischeDaten"));
            }
            return this._MedizinischeDaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MedDatZuständigkeiten> MedDatZuständigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MedDatZuständigkeiten == null))
            {
                this._MedDatZuständigkeiten = Context.CreateQuery<MedDatZuständigkeiten>(GetPath("MedDatZuständigkeiten"));
            }
            return this._MedDatZuständigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MietobjekteAufgaben> MietobjekteAufgaben
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MietobjekteAufgaben == null))
            {
                this._MietobjekteAufgaben = Context.CreateQuery<MietobjekteAufgaben>(GetPath("MietobjekteAufgaben"));
            }
            return this._MietobjekteAufgaben;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedschaften> MitgliedschaftenKostenträgerPerson
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MitgliedschaftenKostenträgerPerson == null))
            {
                this._MitgliedschaftenKostenträgerPerson = Context.CreateQuery<Mitgliedschaften>(GetPath("MitgliedschaftenKostenträgerPerson"));
            }
            return this._MitgliedschaftenKostenträgerPerson;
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
    public virtual DataServiceQuery<PersonenAdressen> Adressen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Adressen == null))
            {
                this._Adressen = Context.CreateQuery<PersonenAdressen>(GetPath("Adressen"));
            }
            return this._Adressen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PositionenSingle Position
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Position == null))
            {
                this._Position = new PositionenSingle(Context, GetPath("Position"));
            }
            return this._Position;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAbteilungenSingle VorgesetzteAbteilung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VorgesetzteAbteilung == null))
            {
                this._VorgesetzteAbteilung = new FirmenAbteilungenSingle(Context, GetPath("VorgesetzteAbteilung"));
            }
            return this._VorgesetzteAbteilung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<PersonenFirmenadressenReg> PersonenFirmenadressenReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._PersonenFirmenadressenReg == null))
            {
                this._PersonenFirmenadressenReg = Context.CreateQuery<PersonenFirmenadressenReg>(GetPath("PersonenFirmenadressenReg"));
            }
            return this._PersonenFirmenadressenReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenInfosSingle Infos
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Infos == null))
            {
                this._Infos = new PersonenInfosSingle(Context, GetPath("Infos"));
            }
            return this._Infos;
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
    public virtual DataServiceQuery<Reisende> Reisende
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Reisende == null))
            {
                this._Reisende = Context.CreateQuery<Reisende>(GetPath("Reisende"));
            }
            return this._Reisende;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcen> DebitorAnsprechpartnerRessourcen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DebitorAnsprechpartnerRessourcen == null))
            {
                this._DebitorAnsprechpartnerRessourcen = Context.CreateQuery<Ressourcen>(GetPath("DebitorAnsprechpartnerRessourcen"));
            }
            return this._DebitorAnsprechpartnerRessourcen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcen> DebitorPersonRessourcen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DebitorPersonRessourcen == null))
            {
                this._DebitorPersonRessourcen = Context.CreateQuery<Ressourcen>(GetPath("DebitorPersonRessourcen"));
            }
            return this._DebitorPersonRessourcen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ressourcen> KreditorAnsprechpartnerRessourcen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KreditorAnsprechpartnerRessourcen == null))
            {
                this._KreditorAnsprechpartnerRessourcen = Context.CreateQuery<Ressourcen>(GetPath("KreditorAnsprechpartnerRessourcen"));
            }
            return this._KreditorAnsprechpartnerRessourcen;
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
    public virtual SchuldatenSingle Schuldaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Schuldaten == null))
            {
                this._Schuldaten = new SchuldatenSingle(Context, GetPath("Schuldaten"));
            }
            return this._Schuldaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Sprachkenntnisse> Sprachkenntnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sprachkenntnisse == null))
            {
                this._Sprachkenntnisse = Context.CreateQuery<Sprachkenntnisse>(GetPath("Sprachkenntnisse"));
            }
            return this._Sprachkenntnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Staatsangehörigkeiten> Staatsangehörigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Staatsangehörigkeiten == null))
            {
                this._Staatsangehörigkeiten = Context.CreateQuery<Staatsangehörigkeiten>(GetPath("Staatsangehörigkeiten"));
            }
            return this._Staatsangehörigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeamZuordnung> Teamzuordnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teamzuordnung == null))
            {
                this._Teamzuordnung = Context.CreateQuery<TeamZuordnung>(GetPath("Teamzuordnung"));
            }
            return this._Teamzuordnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teilnahmeverlauf> Registrierungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Registrierungen == null))
            {
                this._Registrierungen = Context.CreateQuery<Teilnahmeverlauf>(GetPath("Registrierungen"));
            }
            return this._Registrierungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerFotosSingle Foto
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Foto == null))
            {
                this._Foto = new TeilnehmerFotosSingle(Context, GetPath("Foto"));
            }
            return this._Foto;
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
    public virtual DataServiceQuery<Transaktionen> Transaktionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Transaktionen == null))
            {
                this._Transaktionen = Context.CreateQuery<Transaktionen>(GetPath("Transaktionen"));
            }
            return this._Transaktionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichte> Unterrichte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichte == null))
            {
                this._Unterrichte = Context.CreateQuery<Unterrichte>(GetPath("Unterrichte"));
            }
            return this._Unterrichte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteKlassenbuch> UnterrichteKlassenbuch
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UnterrichteKlassenbuch == null))
            {
                this._UnterrichteKlassenbuch = Context.CreateQuery<UnterrichteKlassenbuch>(GetPath("UnterrichteKlassenbuch"));
            }
            return this._UnterrichteKlassenbuch;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichtsdurchführung> Unterrichtsdurchführung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichtsdurchführung == null))
            {
                this._Unterrichtsdurchführung = Context.CreateQuery<Unterrichtsdurchführung>(GetPath("Unterrichtsdurchführung"));
            }
            return this._Unterrichtsdurchführung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UserSingle User
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._User == null))
            {
                this._User = new UserSingle(Context, GetPath("User"));
            }
            return this._User;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VerträgeZuständigkeiten> VerträgeZuständigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VerträgeZuständigkeiten == null))
            {
                this._VerträgeZuständigkeiten = Context.CreateQuery<VerträgeZuständigkeiten>(GetPath("VerträgeZuständigkeiten"));
            }
            return this._VerträgeZuständigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VorgängeArbeitsschritte> VorgängeArbeitsschritteFeedbackAP
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VorgängeArbeitsschritteFeedbackAP == null))
            {
                this._VorgängeArbeitsschritteFeedbackAP = Context.CreateQuery<VorgängeArbeitsschritte>(GetPath("VorgängeArbeitsschritteFeedbackAP"));
            }
            return this._VorgängeArbeitsschritteFeedbackAP;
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zeiterfassungskonten> Zeiterfassungskonten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeiterfassungskonten == null))
            {
                this._Zeiterfassungskonten = Context.CreateQuery<Zeiterfassungskonten>(GetPath("Zeiterfassungskonten"));
            }
            return this._Zeiterfassungskonten;
        }
    }
}
