namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for QlDataClient in the schema.
    /// </summary>
    public partial class QlDataClient : Microsoft.OData.Client.DataServiceContext, System.IDisposable
    {
        /// <summary>
        /// There are no comments for Filterfelder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Filterfelder> Filterfelder
        {
            get
            {
                if ((this._Filterfelder == null))
                {
                    this._Filterfelder = base.CreateQuery<Filterfelder>("Filterfelder");
                }
                return this._Filterfelder;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderAdressen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderAdressen> FilterfelderAdressen
        {
            get
            {
                if ((this._FilterfelderAdressen == null))
                {
                    this._FilterfelderAdressen = base.CreateQuery<FilterfelderAdressen>("FilterfelderAdressen");
                }
                return this._FilterfelderAdressen;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderAufträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderAufträge> FilterfelderAufträge
        {
            get
            {
                if ((this._FilterfelderAufträge == null))
                {
                    this._FilterfelderAufträge = base.CreateQuery<FilterfelderAufträge>("FilterfelderAufträge");
                }
                return this._FilterfelderAufträge;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderEintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderEintraege> FilterfelderEintraege
        {
            get
            {
                if ((this._FilterfelderEintraege == null))
                {
                    this._FilterfelderEintraege = base.CreateQuery<FilterfelderEintraege>("FilterfelderEintraege");
                }
                return this._FilterfelderEintraege;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderGruppen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderGruppen> FilterfelderGruppen
        {
            get
            {
                if ((this._FilterfelderGruppen == null))
                {
                    this._FilterfelderGruppen = base.CreateQuery<FilterfelderGruppen>("FilterfelderGruppen");
                }
                return this._FilterfelderGruppen;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderKontakte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderKontakte> FilterfelderKontakte
        {
            get
            {
                if ((this._FilterfelderKontakte == null))
                {
                    this._FilterfelderKontakte = base.CreateQuery<FilterfelderKontakte>("FilterfelderKontakte");
                }
                return this._FilterfelderKontakte;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderMitgliedschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften
        {
            get
            {
                if ((this._FilterfelderMitgliedschaften == null))
                {
                    this._FilterfelderMitgliedschaften = base.CreateQuery<FilterfelderMitgliedschaften>("FilterfelderMitgliedschaften");
                }
                return this._FilterfelderMitgliedschaften;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderRessourcenarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenarten> FilterfelderRessourcenarten
        {
            get
            {
                if ((this._FilterfelderRessourcenarten == null))
                {
                    this._FilterfelderRessourcenarten = base.CreateQuery<FilterfelderRessourcenarten>("FilterfelderRessourcenarten");
                }
                return this._FilterfelderRessourcenarten;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderRessourcenEinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenEinträge> FilterfelderRessourcenEinträge
        {
            get
            {
                if ((this._FilterfelderRessourcenEinträge == null))
                {
                    this._FilterfelderRessourcenEinträge = base.CreateQuery<FilterfelderRessourcenEinträge>("FilterfelderRessourcenEinträge");
                }
                return this._FilterfelderRessourcenEinträge;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderTn> FilterfelderTn
        {
            get
            {
                if ((this._FilterfelderTn == null))
                {
                    this._FilterfelderTn = base.CreateQuery<FilterfelderTn>("FilterfelderTn");
                }
                return this._FilterfelderTn;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderUnterrichte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderUnterrichte> FilterfelderUnterrichte
        {
            get
            {
                if ((this._FilterfelderUnterrichte == null))
                {
                    this._FilterfelderUnterrichte = base.CreateQuery<FilterfelderUnterrichte>("FilterfelderUnterrichte");
                }
                return this._FilterfelderUnterrichte;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderVerträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVerträge> FilterfelderVerträge
        {
            get
            {
                if ((this._FilterfelderVerträge == null))
                {
                    this._FilterfelderVerträge = base.CreateQuery<FilterfelderVerträge>("FilterfelderVerträge");
                }
                return this._FilterfelderVerträge;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderVorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgänge> FilterfelderVorgänge
        {
            get
            {
                if ((this._FilterfelderVorgänge == null))
                {
                    this._FilterfelderVorgänge = base.CreateQuery<FilterfelderVorgänge>("FilterfelderVorgänge");
                }
                return this._FilterfelderVorgänge;
            }
        }
        
        /// <summary>
        /// There are no comments for FilterfelderVorgängeArbeitsschritte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte
        {
            get
            {
                if ((this._FilterfelderVorgängeArbeitsschritte == null))
                {
                    this._FilterfelderVorgängeArbeitsschritte = base.CreateQuery<FilterfelderVorgängeArbeitsschritte>("FilterfelderVorgängeArbeitsschritte");
                }
                return this._FilterfelderVorgängeArbeitsschritte;
            }
        }
        
        /// <summary>
        /// There are no comments for FirmenAbteilungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FirmenAbteilungen> FirmenAbteilungen
        {
            get
            {
                if ((this._FirmenAbteilungen == null))
                {
                    this._FirmenAbteilungen = base.CreateQuery<FirmenAbteilungen>("FirmenAbteilungen");
                }
                return this._FirmenAbteilungen;
            }
        }
        
        /// <summary>
        /// There are no comments for FirmenAdressen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FirmenAdressen> FirmenAdressen
        {
            get
            {
                if ((this._FirmenAdressen == null))
                {
                    this._FirmenAdressen = base.CreateQuery<FirmenAdressen>("FirmenAdressen");
                }
                return this._FirmenAdressen;
            }
        }
        
        /// <summary>
        /// There are no comments for FirmenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FirmenBase> FirmenBase
        {
            get
            {
                if ((this._FirmenBase == null))
                {
                    this._FirmenBase = base.CreateQuery<FirmenBase>("FirmenBase");
                }
                return this._FirmenBase;
            }
        }
        
        /// <summary>
        /// There are no comments for Formulare in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Formulare> Formulare
        {
            get
            {
                if ((this._Formulare == null))
                {
                    this._Formulare = base.CreateQuery<Formulare>("Formulare");
                }
                return this._Formulare;
            }
        }
        
        /// <summary>
        /// There are no comments for Formularvorlagen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Formularvorlagen> Formularvorlagen
        {
            get
            {
                if ((this._Formularvorlagen == null))
                {
                    this._Formularvorlagen = base.CreateQuery<Formularvorlagen>("Formularvorlagen");
                }
                return this._Formularvorlagen;
            }
        }
        
        /// <summary>
        /// There are no comments for Funktionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Funktionen> Funktionen
        {
            get
            {
                if ((this._Funktionen == null))
                {
                    this._Funktionen = base.CreateQuery<Funktionen>("Funktionen");
                }
                return this._Funktionen;
            }
        }
        
        /// <summary>
        /// There are no comments for GästeReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GästeReg> GästeReg
        {
            get
            {
                if ((this._GästeReg == null))
                {
                    this._GästeReg = base.CreateQuery<GästeReg>("GästeReg");
                }
                return this._GästeReg;
            }
        }
        
        /// <summary>
        /// There are no comments for Geldtransferlisten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Geldtransferlisten> Geldtransferlisten
        {
            get
            {
                if ((this._Geldtransferlisten == null))
                {
                    this._Geldtransferlisten = base.CreateQuery<Geldtransferlisten>("Geldtransferlisten");
                }
                return this._Geldtransferlisten;
            }
        }
        
        /// <summary>
        /// There are no comments for GeldtransferlistenBuchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen
        {
            get
            {
                if ((this._GeldtransferlistenBuchungen == null))
                {
                    this._GeldtransferlistenBuchungen = base.CreateQuery<GeldtransferlistenBuchungen>("GeldtransferlistenBuchungen");
                }
                return this._GeldtransferlistenBuchungen;
            }
        }
        
        /// <summary>
        /// There are no comments for GeldtransferlistenFelder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenFelder> GeldtransferlistenFelder
        {
            get
            {
                if ((this._GeldtransferlistenFelder == null))
                {
                    this._GeldtransferlistenFelder = base.CreateQuery<GeldtransferlistenFelder>("GeldtransferlistenFelder");
                }
                return this._GeldtransferlistenFelder;
            }
        }
        
        /// <summary>
        /// There are no comments for GeldtransferlistenProfile in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenProfile> GeldtransferlistenProfile
        {
            get
            {
                if ((this._GeldtransferlistenProfile == null))
                {
                    this._GeldtransferlistenProfile = base.CreateQuery<GeldtransferlistenProfile>("GeldtransferlistenProfile");
                }
                return this._GeldtransferlistenProfile;
            }
        }
        
        /// <summary>
        /// There are no comments for GeldtransferlistenSpalteneinstellungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenSpalteneinstellungen> GeldtransferlistenSpalteneinstellungen
        {
            get
            {
                if ((this._GeldtransferlistenSpalteneinstellungen == null))
                {
                    this._GeldtransferlistenSpalteneinstellungen = base.CreateQuery<GeldtransferlistenSpalteneinstellungen>("GeldtransferlistenSpalteneinstellungen");
                }
                return this._GeldtransferlistenSpalteneinstellungen;
            }
        }
        
        /// <summary>
        /// There are no comments for GeldtransferlistenWerte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenWerte> GeldtransferlistenWerte
        {
            get
            {
                if ((this._GeldtransferlistenWerte == null))
                {
                    this._GeldtransferlistenWerte = base.CreateQuery<GeldtransferlistenWerte>("GeldtransferlistenWerte");
                }
                return this._GeldtransferlistenWerte;
            }
        }
        
        /// <summary>
        /// There are no comments for Geräte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Geräte> Geräte
        {
            get
            {
                if ((this._Geräte == null))
                {
                    this._Geräte = base.CreateQuery<Geräte>("Geräte");
                }
                return this._Geräte;
            }
        }
        
        /// <summary>
        /// There are no comments for Haushalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Haushalt> Haushalt
        {
            get
            {
                if ((this._Haushalt == null))
                {
                    this._Haushalt = base.CreateQuery<Haushalt>("Haushalt");
                }
                return this._Haushalt;
            }
        }
        
        /// <summary>
        /// There are no comments for HaushaltPositionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<HaushaltPositionen> HaushaltPositionen
        {
            get
            {
                if ((this._HaushaltPositionen == null))
                {
                    this._HaushaltPositionen = base.CreateQuery<HaushaltPositionen>("HaushaltPositionen");
                }
                return this._HaushaltPositionen;
            }
        }
        
        /// <summary>
        /// There are no comments for Institutionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Institutionen> Institutionen
        {
            get
            {
                if ((this._Institutionen == null))
                {
                    this._Institutionen = base.CreateQuery<Institutionen>("Institutionen");
                }
                return this._Institutionen;
            }
        }
        
        /// <summary>
        /// There are no comments for InstitutionenAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<InstitutionenAnsprechpartner> InstitutionenAnsprechpartner
        {
            get
            {
                if ((this._InstitutionenAnsprechpartner == null))
                {
                    this._InstitutionenAnsprechpartner = base.CreateQuery<InstitutionenAnsprechpartner>("InstitutionenAnsprechpartner");
                }
                return this._InstitutionenAnsprechpartner;
            }
        }
        
        /// <summary>
        /// There are no comments for Institutionsarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Institutionsarten> Institutionsarten
        {
            get
            {
                if ((this._Institutionsarten == null))
                {
                    this._Institutionsarten = base.CreateQuery<Institutionsarten>("Institutionsarten");
                }
                return this._Institutionsarten;
            }
        }
        
        /// <summary>
        /// There are no comments for Jobnetzwerk in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Jobnetzwerk> Jobnetzwerk
        {
            get
            {
                if ((this._Jobnetzwerk == null))
                {
                    this._Jobnetzwerk = base.CreateQuery<Jobnetzwerk>("Jobnetzwerk");
                }
                return this._Jobnetzwerk;
            }
        }
        
        /// <summary>
        /// There are no comments for JobnetzwerkLog in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<JobnetzwerkLog> JobnetzwerkLog
        {
            get
            {
                if ((this._JobnetzwerkLog == null))
                {
                    this._JobnetzwerkLog = base.CreateQuery<JobnetzwerkLog>("JobnetzwerkLog");
                }
                return this._JobnetzwerkLog;
            }
        }
        
        /// <summary>
        /// There are no comments for KbDokumente in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KbDokumente> KbDokumente
        {
            get
            {
                if ((this._KbDokumente == null))
                {
                    this._KbDokumente = base.CreateQuery<KbDokumente>("KbDokumente");
                }
                return this._KbDokumente;
            }
        }
        
        /// <summary>
        /// There are no comments for KbDokumenteArtikel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KbDokumenteArtikel> KbDokumenteArtikel
        {
            get
            {
                if ((this._KbDokumenteArtikel == null))
                {
                    this._KbDokumenteArtikel = base.CreateQuery<KbDokumenteArtikel>("KbDokumenteArtikel");
                }
                return this._KbDokumenteArtikel;
            }
        }
        
        /// <summary>
        /// There are no comments for KbDokumenteHistorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KbDokumenteHistorie> KbDokumenteHistorie
        {
            get
            {
                if ((this._KbDokumenteHistorie == null))
                {
                    this._KbDokumenteHistorie = base.CreateQuery<KbDokumenteHistorie>("KbDokumenteHistorie");
                }
                return this._KbDokumenteHistorie;
            }
        }
        
        /// <summary>
        /// There are no comments for KbDokumenteVorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KbDokumenteVorgänge> KbDokumenteVorgänge
        {
            get
            {
                if ((this._KbDokumenteVorgänge == null))
                {
                    this._KbDokumenteVorgänge = base.CreateQuery<KbDokumenteVorgänge>("KbDokumenteVorgänge");
                }
                return this._KbDokumenteVorgänge;
            }
        }
        
        /// <summary>
        /// There are no comments for Kompetenzen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kompetenzen> Kompetenzen
        {
            get
            {
                if ((this._Kompetenzen == null))
                {
                    this._Kompetenzen = base.CreateQuery<Kompetenzen>("Kompetenzen");
                }
                return this._Kompetenzen;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontakte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontakte> Kontakte
        {
            get
            {
                if ((this._Kontakte == null))
                {
                    this._Kontakte = base.CreateQuery<Kontakte>("Kontakte");
                }
                return this._Kontakte;
            }
        }
        
        /// <summary>
        /// There are no comments for KontakteAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontakteAnsprechpartner> KontakteAnsprechpartner
        {
            get
            {
                if ((this._KontakteAnsprechpartner == null))
                {
                    this._KontakteAnsprechpartner = base.CreateQuery<KontakteAnsprechpartner>("KontakteAnsprechpartner");
                }
                return this._KontakteAnsprechpartner;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontaktefilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontaktefilter> Kontaktefilter
        {
            get
            {
                if ((this._Kontaktefilter == null))
                {
                    this._Kontaktefilter = base.CreateQuery<Kontaktefilter>("Kontaktefilter");
                }
                return this._Kontaktefilter;
            }
        }
        
        /// <summary>
        /// There are no comments for KontaktefilterReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontaktefilterReg> KontaktefilterReg
        {
            get
            {
                if ((this._KontaktefilterReg == null))
                {
                    this._KontaktefilterReg = base.CreateQuery<KontaktefilterReg>("KontaktefilterReg");
                }
                return this._KontaktefilterReg;
            }
        }
        
        /// <summary>
        /// There are no comments for KontakteGesprächsnotizen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontakteGesprächsnotizen> KontakteGesprächsnotizen
        {
            get
            {
                if ((this._KontakteGesprächsnotizen == null))
                {
                    this._KontakteGesprächsnotizen = base.CreateQuery<KontakteGesprächsnotizen>("KontakteGesprächsnotizen");
                }
                return this._KontakteGesprächsnotizen;
            }
        }
        
        /// <summary>
        /// There are no comments for Konten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Konten> Konten
        {
            get
            {
                if ((this._Konten == null))
                {
                    this._Konten = base.CreateQuery<Konten>("Konten");
                }
                return this._Konten;
            }
        }
        
        /// <summary>
        /// There are no comments for KontenBWA in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontenBWA> KontenBWA
        {
            get
            {
                if ((this._KontenBWA == null))
                {
                    this._KontenBWA = base.CreateQuery<KontenBWA>("KontenBWA");
                }
                return this._KontenBWA;
            }
        }
        
        /// <summary>
        /// There are no comments for KontenBWAEintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontenBWAEintraege> KontenBWAEintraege
        {
            get
            {
                if ((this._KontenBWAEintraege == null))
                {
                    this._KontenBWAEintraege = base.CreateQuery<KontenBWAEintraege>("KontenBWAEintraege");
                }
                return this._KontenBWAEintraege;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontingente in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontingente> Kontingente
        {
            get
            {
                if ((this._Kontingente == null))
                {
                    this._Kontingente = base.CreateQuery<Kontingente>("Kontingente");
                }
                return this._Kontingente;
            }
        }
        
        /// <summary>
        /// There are no comments for Kostenpauschalen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kostenpauschalen> Kostenpauschalen
        {
            get
            {
                if ((this._Kostenpauschalen == null))
                {
                    this._Kostenpauschalen = base.CreateQuery<Kostenpauschalen>("Kostenpauschalen");
                }
                return this._Kostenpauschalen;
            }
        }
        
        /// <summary>
        /// There are no comments for Kostenstellen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kostenstellen> Kostenstellen
        {
            get
            {
                if ((this._Kostenstellen == null))
                {
                    this._Kostenstellen = base.CreateQuery<Kostenstellen>("Kostenstellen");
                }
                return this._Kostenstellen;
            }
        }
        
        /// <summary>
        /// There are no comments for Krankenkassen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Krankenkassen> Krankenkassen
        {
            get
            {
                if ((this._Krankenkassen == null))
                {
                    this._Krankenkassen = base.CreateQuery<Krankenkassen>("Krankenkassen");
                }
                return this._Krankenkassen;
            }
        }
        
        /// <summary>
        /// There are no comments for Laender in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Laender> Laender
        {
            get
            {
                if ((this._Laender == null))
                {
                    this._Laender = base.CreateQuery<Laender>("Laender");
                }
                return this._Laender;
            }
        }
        
        /// <summary>
        /// There are no comments for Lehrmittel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Lehrmittel> Lehrmittel
        {
            get
            {
                if ((this._Lehrmittel == null))
                {
                    this._Lehrmittel = base.CreateQuery<Lehrmittel>("Lehrmittel");
                }
                return this._Lehrmittel;
            }
        }
        
        /// <summary>
        /// There are no comments for Lehrpläne in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Lehrpläne> Lehrpläne
        {
            get
            {
                if ((this._Lehrpläne == null))
                {
                    this._Lehrpläne = base.CreateQuery<Lehrpläne>("Lehrpläne");
                }
                return this._Lehrpläne;
            }
        }
        
        /// <summary>
        /// There are no comments for LehrpläneAusbildungsbausteine in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LehrpläneAusbildungsbausteine> LehrpläneAusbildungsbausteine
        {
            get
            {
                if ((this._LehrpläneAusbildungsbausteine == null))
                {
                    this._LehrpläneAusbildungsbausteine = base.CreateQuery<LehrpläneAusbildungsbausteine>("LehrpläneAusbildungsbausteine");
                }
                return this._LehrpläneAusbildungsbausteine;
            }
        }
        
        /// <summary>
        /// There are no comments for LehrpläneInhalte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LehrpläneInhalte> LehrpläneInhalte
        {
            get
            {
                if ((this._LehrpläneInhalte == null))
                {
                    this._LehrpläneInhalte = base.CreateQuery<LehrpläneInhalte>("LehrpläneInhalte");
                }
                return this._LehrpläneInhalte;
            }
        }
        
        /// <summary>
        /// There are no comments for LehrpläneQualifizierungsbausteine in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LehrpläneQualifizierungsbausteine> LehrpläneQualifizierungsbausteine
        {
            get
            {
                if ((this._LehrpläneQualifizierungsbausteine == null))
                {
                    this._LehrpläneQualifizierungsbausteine = base.CreateQuery<LehrpläneQualifizierungsbausteine>("LehrpläneQualifizierungsbausteine");
                }
                return this._LehrpläneQualifizierungsbausteine;
            }
        }
        
        /// <summary>
        /// There are no comments for Leistungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Leistungen> Leistungen
        {
            get
            {
                if ((this._Leistungen == null))
                {
                    this._Leistungen = base.CreateQuery<Leistungen>("Leistungen");
                }
                return this._Leistungen;
            }
        }
        
        /// <summary>
        /// There are no comments for Leistungsarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Leistungsarten> Leistungsarten
        {
            get
            {
                if ((this._Leistungsarten == null))
                {
                    this._Leistungsarten = base.CreateQuery<Leistungsarten>("Leistungsarten");
                }
                return this._Leistungsarten;
            }
        }
        
        /// <summary>
        /// There are no comments for LockEntry in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LockEntry> LockEntry
        {
            get
            {
                if ((this._LockEntry == null))
                {
                    this._LockEntry = base.CreateQuery<LockEntry>("LockEntry");
                }
                return this._LockEntry;
            }
        }
        
        /// <summary>
        /// There are no comments for Log in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Log> Log
        {
            get
            {
                if ((this._Log == null))
                {
                    this._Log = base.CreateQuery<Log>("Log");
                }
                return this._Log;
            }
        }
        
        /// <summary>
        /// There are no comments for LogChanges in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LogChanges> LogChanges
        {
            get
            {
                if ((this._LogChanges == null))
                {
                    this._LogChanges = base.CreateQuery<LogChanges>("LogChanges");
                }
                return this._LogChanges;
            }
        }
        
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LostFoundObjects> LostFoundObjects
        {
            get
            {
                if ((this._LostFoundObjects == null))
                {
                    this._LostFoundObjects = base.CreateQuery<LostFoundObjects>("LostFoundObjects");
                }
                return this._LostFoundObjects;
            }
        }
        
        /// <summary>
        /// There are no comments for MandantAccess in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MandantAccess> MandantAccess
        {
            get
            {
                if ((this._MandantAccess == null))
                {
                    this._MandantAccess = base.CreateQuery<MandantAccess>("MandantAccess");
                }
                return this._MandantAccess;
            }
        }
        
        /// <summary>
        /// There are no comments for Mandanten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mandanten> Mandanten
        {
            get
            {
                if ((this._Mandanten == null))
                {
                    this._Mandanten = base.CreateQuery<Mandanten>("Mandanten");
                }
                return this._Mandanten;
            }
        }
        
        /// <summary>
        /// There are no comments for MandantenBgRegistration in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MandantenBgRegistration> MandantenBgRegistration
        {
            get
            {
                if ((this._MandantenBgRegistration == null))
                {
                    this._MandantenBgRegistration = base.CreateQuery<MandantenBgRegistration>("MandantenBgRegistration");
                }
                return this._MandantenBgRegistration;
            }
        }
        
        /// <summary>
        /// There are no comments for Massnahmeergebnisse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> Massnahmeergebnisse
        {
            get
            {
                if ((this._Massnahmeergebnisse == null))
                {
                    this._Massnahmeergebnisse = base.CreateQuery<Massnahmeergebnisse>("Massnahmeergebnisse");
                }
                return this._Massnahmeergebnisse;
            }
        }
    }
}
