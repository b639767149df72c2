namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591
    /// <summary>
    /// There are no comments for QlDataClient in the schema.
    /// </summary>
    public partial class QlDataClient : Microsoft.OData.Client.DataServiceContext, System.IDisposable
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RechnungenZahlungsbedingungen> RechnungenZahlungsbedingungen
        {
            get
            {
                if ((this._RechnungenZahlungsbedingungen == null))
                {
                    this._RechnungenZahlungsbedingungen = base.CreateQuery<global::Raldero.connect.core.Clients.RechnungenZahlungsbedingungen>("RechnungenZahlungsbedingungen");
                }
                return this._RechnungenZahlungsbedingungen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Rechnungskonfig> Rechnungskonfig
        {
            get
            {
                if ((this._Rechnungskonfig == null))
                {
                    this._Rechnungskonfig = base.CreateQuery<global::Raldero.connect.core.Clients.Rechnungskonfig>("Rechnungskonfig");
                }
                return this._Rechnungskonfig;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Rechnungspositionen> Rechnungspositionen
        {
            get
            {
                if ((this._Rechnungspositionen == null))
                {
                    this._Rechnungspositionen = base.CreateQuery<global::Raldero.connect.core.Clients.Rechnungspositionen>("Rechnungspositionen");
                }
                return this._Rechnungspositionen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RechnungsvorlageGruppen> RechnungsvorlageGruppen
        {
            get
            {
                if ((this._RechnungsvorlageGruppen == null))
                {
                    this._RechnungsvorlageGruppen = base.CreateQuery<global::Raldero.connect.core.Clients.RechnungsvorlageGruppen>("RechnungsvorlageGruppen");
                }
                return this._RechnungsvorlageGruppen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Referenznummerarten> Referenznummerarten
        {
            get
            {
                if ((this._Referenznummerarten == null))
                {
                    this._Referenznummerarten = base.CreateQuery<global::Raldero.connect.core.Clients.Referenznummerarten>("Referenznummerarten");
                }
                return this._Referenznummerarten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Referenznummern> Referenznummern
        {
            get
            {
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = base.CreateQuery<global::Raldero.connect.core.Clients.Referenznummern>("Referenznummern");
                }
                return this._Referenznummern;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RegisteredCodes> RegisteredCodes
        {
            get
            {
                if ((this._RegisteredCodes == null))
                {
                    this._RegisteredCodes = base.CreateQuery<global::Raldero.connect.core.Clients.RegisteredCodes>("RegisteredCodes");
                }
                return this._RegisteredCodes;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Reisen> Reisen
        {
            get
            {
                if ((this._Reisen == null))
                {
                    this._Reisen = base.CreateQuery<global::Raldero.connect.core.Clients.Reisen>("Reisen");
                }
                return this._Reisen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Reisende> Reisende
        {
            get
            {
                if ((this._Reisende == null))
                {
                    this._Reisende = base.CreateQuery<global::Raldero.connect.core.Clients.Reisende>("Reisende");
                }
                return this._Reisende;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Reiseziele> Reiseziele
        {
            get
            {
                if ((this._Reiseziele == null))
                {
                    this._Reiseziele = base.CreateQuery<global::Raldero.connect.core.Clients.Reiseziele>("Reiseziele");
                }
                return this._Reiseziele;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Resources> Resources
        {
            get
            {
                if ((this._Resources == null))
                {
                    this._Resources = base.CreateQuery<global::Raldero.connect.core.Clients.Resources>("Resources");
                }
                return this._Resources;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ResourcesActivities> ResourcesActivities
        {
            get
            {
                if ((this._ResourcesActivities == null))
                {
                    this._ResourcesActivities = base.CreateQuery<global::Raldero.connect.core.Clients.ResourcesActivities>("ResourcesActivities");
                }
                return this._ResourcesActivities;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ResourcesCalendar> ResourcesCalendar
        {
            get
            {
                if ((this._ResourcesCalendar == null))
                {
                    this._ResourcesCalendar = base.CreateQuery<global::Raldero.connect.core.Clients.ResourcesCalendar>("ResourcesCalendar");
                }
                return this._ResourcesCalendar;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Ressourcen> Ressourcen
        {
            get
            {
                if ((this._Ressourcen == null))
                {
                    this._Ressourcen = base.CreateQuery<global::Raldero.connect.core.Clients.Ressourcen>("Ressourcen");
                }
                return this._Ressourcen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Ressourcenarten> Ressourcenarten
        {
            get
            {
                if ((this._Ressourcenarten == null))
                {
                    this._Ressourcenarten = base.CreateQuery<global::Raldero.connect.core.Clients.Ressourcenarten>("Ressourcenarten");
                }
                return this._Ressourcenarten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RessourcenVerfügbarkeiten> RessourcenVerfügbarkeiten
        {
            get
            {
                if ((this._RessourcenVerfügbarkeiten == null))
                {
                    this._RessourcenVerfügbarkeiten = base.CreateQuery<global::Raldero.connect.core.Clients.RessourcenVerfügbarkeiten>("RessourcenVerfügbarkeiten");
                }
                return this._RessourcenVerfügbarkeiten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RessourcenZuweisung> RessourcenZuweisung
        {
            get
            {
                if ((this._RessourcenZuweisung == null))
                {
                    this._RessourcenZuweisung = base.CreateQuery<global::Raldero.connect.core.Clients.RessourcenZuweisung>("RessourcenZuweisung");
                }
                return this._RessourcenZuweisung;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.RibbonConfiguration> RibbonConfiguration
        {
            get
            {
                if ((this._RibbonConfiguration == null))
                {
                    this._RibbonConfiguration = base.CreateQuery<global::Raldero.connect.core.Clients.RibbonConfiguration>("RibbonConfiguration");
                }
                return this._RibbonConfiguration;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Saisonzeiten> Saisonzeiten
        {
            get
            {
                if ((this._Saisonzeiten == null))
                {
                    this._Saisonzeiten = base.CreateQuery<global::Raldero.connect.core.Clients.Saisonzeiten>("Saisonzeiten");
                }
                return this._Saisonzeiten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchedulerAppointmentParticipants> SchedulerAppointmentParticipants
        {
            get
            {
                if ((this._SchedulerAppointmentParticipants == null))
                {
                    this._SchedulerAppointmentParticipants = base.CreateQuery<global::Raldero.connect.core.Clients.SchedulerAppointmentParticipants>("SchedulerAppointmentParticipants");
                }
                return this._SchedulerAppointmentParticipants;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchedulerAppointments> SchedulerAppointments
        {
            get
            {
                if ((this._SchedulerAppointments == null))
                {
                    this._SchedulerAppointments = base.CreateQuery<global::Raldero.connect.core.Clients.SchedulerAppointments>("SchedulerAppointments");
                }
                return this._SchedulerAppointments;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchedulerResources> SchedulerResources
        {
            get
            {
                if ((this._SchedulerResources == null))
                {
                    this._SchedulerResources = base.CreateQuery<global::Raldero.connect.core.Clients.SchedulerResources>("SchedulerResources");
                }
                return this._SchedulerResources;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Schulabschluesse> Schulabschluesse
        {
            get
            {
                if ((this._Schulabschluesse == null))
                {
                    this._Schulabschluesse = base.CreateQuery<global::Raldero.connect.core.Clients.Schulabschluesse>("Schulabschluesse");
                }
                return this._Schulabschluesse;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Schuldaten> Schuldaten
        {
            get
            {
                if ((this._Schuldaten == null))
                {
                    this._Schuldaten = base.CreateQuery<global::Raldero.connect.core.Clients.Schuldaten>("Schuldaten");
                }
                return this._Schuldaten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchuldatenAkademisch> SchuldatenAkademisch
        {
            get
            {
                if ((this._SchuldatenAkademisch == null))
                {
                    this._SchuldatenAkademisch = base.CreateQuery<global::Raldero.connect.core.Clients.SchuldatenAkademisch>("SchuldatenAkademisch");
                }
                return this._SchuldatenAkademisch;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchuldatenAllgemein> SchuldatenAllgemein
        {
            get
            {
                if ((this._SchuldatenAllgemein == null))
                {
                    this._SchuldatenAllgemein = base.CreateQuery<global::Raldero.connect.core.Clients.SchuldatenAllgemein>("SchuldatenAllgemein");
                }
                return this._SchuldatenAllgemein;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchuldatenBase> SchuldatenBase
        {
            get
            {
                if ((this._SchuldatenBase == null))
                {
                    this._SchuldatenBase = base.CreateQuery<global::Raldero.connect.core.Clients.SchuldatenBase>("SchuldatenBase");
                }
                return this._SchuldatenBase;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SchuldatenBeruflich> SchuldatenBeruflich
        {
            get
            {
                if ((this._SchuldatenBeruflich == null))
                {
                    this._SchuldatenBeruflich = base.CreateQuery<global::Raldero.connect.core.Clients.SchuldatenBeruflich>("SchuldatenBeruflich");
                }
                return this._SchuldatenBeruflich;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sendeaufträge> Sendeaufträge
        {
            get
            {
                if ((this._Sendeaufträge == null))
                {
                    this._Sendeaufträge = base.CreateQuery<global::Raldero.connect.core.Clients.Sendeaufträge>("Sendeaufträge");
                }
                return this._Sendeaufträge;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SendeaufträgePositionen> SendeaufträgePositionen
        {
            get
            {
                if ((this._SendeaufträgePositionen == null))
                {
                    this._SendeaufträgePositionen = base.CreateQuery<global::Raldero.connect.core.Clients.SendeaufträgePositionen>("SendeaufträgePositionen");
                }
                return this._SendeaufträgePositionen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ServerLog> ServerLog
        {
            get
            {
                if ((this._ServerLog == null))
                {
                    this._ServerLog = base.CreateQuery<global::Raldero.connect.core.Clients.ServerLog>("ServerLog");
                }
                return this._ServerLog;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sessions> Sessions
        {
            get
            {
                if ((this._Sessions == null))
                {
                    this._Sessions = base.CreateQuery<global::Raldero.connect.core.Clients.Sessions>("Sessions");
                }
                return this._Sessions;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopCartContent> ShopCartContent
        {
            get
            {
                if ((this._ShopCartContent == null))
                {
                    this._ShopCartContent = base.CreateQuery<global::Raldero.connect.core.Clients.ShopCartContent>("ShopCartContent");
                }
                return this._ShopCartContent;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopCarts> ShopCarts
        {
            get
            {
                if ((this._ShopCarts == null))
                {
                    this._ShopCarts = base.CreateQuery<global::Raldero.connect.core.Clients.ShopCarts>("ShopCarts");
                }
                return this._ShopCarts;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopOrderPositions> ShopOrderPositions
        {
            get
            {
                if ((this._ShopOrderPositions == null))
                {
                    this._ShopOrderPositions = base.CreateQuery<global::Raldero.connect.core.Clients.ShopOrderPositions>("ShopOrderPositions");
                }
                return this._ShopOrderPositions;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopOrders> ShopOrders
        {
            get
            {
                if ((this._ShopOrders == null))
                {
                    this._ShopOrders = base.CreateQuery<global::Raldero.connect.core.Clients.ShopOrders>("ShopOrders");
                }
                return this._ShopOrders;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sozialanalyseprofile> Sozialanalyseprofile
        {
            get
            {
                if ((this._Sozialanalyseprofile == null))
                {
                    this._Sozialanalyseprofile = base.CreateQuery<global::Raldero.connect.core.Clients.Sozialanalyseprofile>("Sozialanalyseprofile");
                }
                return this._Sozialanalyseprofile;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SozialanalyseprofileBereiche> SozialanalyseprofileBereiche
        {
            get
            {
                if ((this._SozialanalyseprofileBereiche == null))
                {
                    this._SozialanalyseprofileBereiche = base.CreateQuery<global::Raldero.connect.core.Clients.SozialanalyseprofileBereiche>("SozialanalyseprofileBereiche");
                }
                return this._SozialanalyseprofileBereiche;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SozialanalyseprofileIndikatoren> SozialanalyseprofileIndikatoren
        {
            get
            {
                if ((this._SozialanalyseprofileIndikatoren == null))
                {
                    this._SozialanalyseprofileIndikatoren = base.CreateQuery<global::Raldero.connect.core.Clients.SozialanalyseprofileIndikatoren>("SozialanalyseprofileIndikatoren");
                }
                return this._SozialanalyseprofileIndikatoren;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SozialanalyseTnProfile> SozialanalyseTnProfile
        {
            get
            {
                if ((this._SozialanalyseTnProfile == null))
                {
                    this._SozialanalyseTnProfile = base.CreateQuery<global::Raldero.connect.core.Clients.SozialanalyseTnProfile>("SozialanalyseTnProfile");
                }
                return this._SozialanalyseTnProfile;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten
        {
            get
            {
                if ((this._SozialanalyseTnProfileAntworten == null))
                {
                    this._SozialanalyseTnProfileAntworten = base.CreateQuery<global::Raldero.connect.core.Clients.SozialanalyseTnProfileAntworten>("SozialanalyseTnProfileAntworten");
                }
                return this._SozialanalyseTnProfileAntworten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sportarten> Sportarten
        {
            get
            {
                if ((this._Sportarten == null))
                {
                    this._Sportarten = base.CreateQuery<global::Raldero.connect.core.Clients.Sportarten>("Sportarten");
                }
                return this._Sportarten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sprachen> Sprachen
        {
            get
            {
                if ((this._Sprachen == null))
                {
                    this._Sprachen = base.CreateQuery<global::Raldero.connect.core.Clients.Sprachen>("Sprachen");
                }
                return this._Sprachen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Sprachkenntnisse> Sprachkenntnisse
        {
            get
            {
                if ((this._Sprachkenntnisse == null))
                {
                    this._Sprachkenntnisse = base.CreateQuery<global::Raldero.connect.core.Clients.Sprachkenntnisse>("Sprachkenntnisse");
                }
                return this._Sprachkenntnisse;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Staatsangehörigkeiten> Staatsangehörigkeiten
        {
            get
            {
                if ((this._Staatsangehörigkeiten == null))
                {
                    this._Staatsangehörigkeiten = base.CreateQuery<global::Raldero.connect.core.Clients.Staatsangehörigkeiten>("Staatsangehörigkeiten");
                }
                return this._Staatsangehörigkeiten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Standardkontenrahmen> Standardkontenrahmen
        {
            get
            {
                if ((this._Standardkontenrahmen == null))
                {
                    this._Standardkontenrahmen = base.CreateQuery<global::Raldero.connect.core.Clients.Standardkontenrahmen>("Standardkontenrahmen");
                }
                return this._Standardkontenrahmen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenBWA> StandardkontenrahmenBWA
        {
            get
            {
                if ((this._StandardkontenrahmenBWA == null))
                {
                    this._StandardkontenrahmenBWA = base.CreateQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenBWA>("StandardkontenrahmenBWA");
                }
                return this._StandardkontenrahmenBWA;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenBWAEintraege> StandardkontenrahmenBWAEintraege
        {
            get
            {
                if ((this._StandardkontenrahmenBWAEintraege == null))
                {
                    this._StandardkontenrahmenBWAEintraege = base.CreateQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenBWAEintraege>("StandardkontenrahmenBWAEintraege");
                }
                return this._StandardkontenrahmenBWAEintraege;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenFunktionen> StandardkontenrahmenFunktionen
        {
            get
            {
                if ((this._StandardkontenrahmenFunktionen == null))
                {
                    this._StandardkontenrahmenFunktionen = base.CreateQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenFunktionen>("StandardkontenrahmenFunktionen");
                }
                return this._StandardkontenrahmenFunktionen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenKonten> StandardkontenrahmenKonten
        {
            get
            {
                if ((this._StandardkontenrahmenKonten == null))
                {
                    this._StandardkontenrahmenKonten = base.CreateQuery<global::Raldero.connect.core.Clients.StandardkontenrahmenKonten>("StandardkontenrahmenKonten");
                }
                return this._StandardkontenrahmenKonten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Steuerarten> Steuerarten
        {
            get
            {
                if ((this._Steuerarten == null))
                {
                    this._Steuerarten = base.CreateQuery<global::Raldero.connect.core.Clients.Steuerarten>("Steuerarten");
                }
                return this._Steuerarten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Straßen> Straßen
        {
            get
            {
                if ((this._Straßen == null))
                {
                    this._Straßen = base.CreateQuery<global::Raldero.connect.core.Clients.Straßen>("Straßen");
                }
                return this._Straßen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.SummenSaldenKonfig> SummenSaldenKonfig
        {
            get
            {
                if ((this._SummenSaldenKonfig == null))
                {
                    this._SummenSaldenKonfig = base.CreateQuery<global::Raldero.connect.core.Clients.SummenSaldenKonfig>("SummenSaldenKonfig");
                }
                return this._SummenSaldenKonfig;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Teams> Teams
        {
            get
            {
                if ((this._Teams == null))
                {
                    this._Teams = base.CreateQuery<global::Raldero.connect.core.Clients.Teams>("Teams");
                }
                return this._Teams;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeamZuordnung> TeamZuordnung
        {
            get
            {
                if ((this._TeamZuordnung == null))
                {
                    this._TeamZuordnung = base.CreateQuery<global::Raldero.connect.core.Clients.TeamZuordnung>("TeamZuordnung");
                }
                return this._TeamZuordnung;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Teilnahmeverlauf> Teilnahmeverlauf
        {
            get
            {
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = base.CreateQuery<global::Raldero.connect.core.Clients.Teilnahmeverlauf>("Teilnahmeverlauf");
                }
                return this._Teilnahmeverlauf;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnahmeverlaufsStufen> TeilnahmeverlaufsStufen
        {
            get
            {
                if ((this._TeilnahmeverlaufsStufen == null))
                {
                    this._TeilnahmeverlaufsStufen = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnahmeverlaufsStufen>("TeilnahmeverlaufsStufen");
                }
                return this._TeilnahmeverlaufsStufen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Teilnehmer> Teilnehmer
        {
            get
            {
                if ((this._Teilnehmer == null))
                {
                    this._Teilnehmer = base.CreateQuery<global::Raldero.connect.core.Clients.Teilnehmer>("Teilnehmer");
                }
                return this._Teilnehmer;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerEmawDaten> TeilnehmerEmawDaten
        {
            get
            {
                if ((this._TeilnehmerEmawDaten == null))
                {
                    this._TeilnehmerEmawDaten = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerEmawDaten>("TeilnehmerEmawDaten");
                }
                return this._TeilnehmerEmawDaten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Teilnehmerfilter> Teilnehmerfilter
        {
            get
            {
                if ((this._Teilnehmerfilter == null))
                {
                    this._Teilnehmerfilter = base.CreateQuery<global::Raldero.connect.core.Clients.Teilnehmerfilter>("Teilnehmerfilter");
                }
                return this._Teilnehmerfilter;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerfilterReg> TeilnehmerfilterReg
        {
            get
            {
                if ((this._TeilnehmerfilterReg == null))
                {
                    this._TeilnehmerfilterReg = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerfilterReg>("TeilnehmerfilterReg");
                }
                return this._TeilnehmerfilterReg;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
        {
            get
            {
                if ((this._TeilnehmerFilterzuordnung == null))
                {
                    this._TeilnehmerFilterzuordnung = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerFilterzuordnung>("TeilnehmerFilterzuordnung");
                }
                return this._TeilnehmerFilterzuordnung;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten> TeilnehmerfilterZuständigkeiten
        {
            get
            {
                if ((this._TeilnehmerfilterZuständigkeiten == null))
                {
                    this._TeilnehmerfilterZuständigkeiten = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerfilterZuständigkeiten>("TeilnehmerfilterZuständigkeiten");
                }
                return this._TeilnehmerfilterZuständigkeiten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerFotos> TeilnehmerFotos
        {
            get
            {
                if ((this._TeilnehmerFotos == null))
                {
                    this._TeilnehmerFotos = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerFotos>("TeilnehmerFotos");
                }
                return this._TeilnehmerFotos;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerInfos> TeilnehmerInfos
        {
            get
            {
                if ((this._TeilnehmerInfos == null))
                {
                    this._TeilnehmerInfos = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerInfos>("TeilnehmerInfos");
                }
                return this._TeilnehmerInfos;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten> TeilnehmerMaßnahmedaten
        {
            get
            {
                if ((this._TeilnehmerMaßnahmedaten == null))
                {
                    this._TeilnehmerMaßnahmedaten = base.CreateQuery<global::Raldero.connect.core.Clients.TeilnehmerMaßnahmedaten>("TeilnehmerMaßnahmedaten");
                }
                return this._TeilnehmerMaßnahmedaten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Teilnehmerprofil> Teilnehmerprofil
        {
            get
            {
                if ((this._Teilnehmerprofil == null))
                {
                    this._Teilnehmerprofil = base.CreateQuery<global::Raldero.connect.core.Clients.Teilnehmerprofil>("Teilnehmerprofil");
                }
                return this._Teilnehmerprofil;
            }
        }
    }
}
#pragma warning restore 1591
