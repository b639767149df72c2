using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients {

    [Microsoft.OData.Client.Key("ID")]
    public class Auftraege : Microsoft.OData.Client.BaseEntityType {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _MandantenID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ProdukteID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AngeboteID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _VerwendetStufen;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Leistungstitel;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Anzeigename;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GesetzlicheGrundlage;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Leistungsbeschreibung;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _AnzahlTnMax;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _AnzahlTnMin;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _Auftragsdatum;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Kostenstelle;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ControllingType _Controlling;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _TypID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StandortID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AuftragsNrIntern;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AuftragsNrDebitor;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Zeitmodell;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _Schulferien;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghKontoMaE;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghKontoMkp;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghKontoFk;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghKontoVz;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghProduktMaeID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghProduktMkpID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghProduktFkID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghProduktVzID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghReVorlageID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AghReVorlageTnID;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeEmawDaten _EmawDaten;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Angebote _Angebot;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeInGeDaten _InGeDaten;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeKonfig _Konfig;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Typ;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressen _Standort;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _AghProduktFk;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _AghProduktMae;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _AghProduktMkp;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _AghProduktVz;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Rechnungen _AghReVorlage;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Rechnungen _AghReVorlageTn;
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Auftraege CreateAuftraege(int ID, int mandantenID, string leistungstitel, string anzeigename, Mandanten mandant) {
            Auftraege auftraege = new Auftraege();
            auftraege.ID = ID;
            auftraege.MandantenID = mandantenID;
            auftraege.Leistungstitel = leistungstitel;
            auftraege.Anzeigename = anzeigename;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            auftraege.Mandant = mandant;
            return auftraege;
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return _ID;
            }
            set {
                _ID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="MandantenID is required.")]
        public virtual int MandantenID {
            get {
                return _MandantenID;
            }
            set {
                _MandantenID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ProdukteID {
            get {
                return _ProdukteID;
            }
            set {
                _ProdukteID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AngeboteID {
            get {
                return _AngeboteID;
            }
            set {
                _AngeboteID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> VerwendetStufen {
            get {
                return _VerwendetStufen;
            }
            set {
                _VerwendetStufen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Leistungstitel is required.")]
        public virtual string Leistungstitel {
            get {
                return _Leistungstitel;
            }
            set {
                _Leistungstitel = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Anzeigename is required.")]
        public virtual string Anzeigename {
            get {
                return _Anzeigename;
            }
            set {
                _Anzeigename = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GesetzlicheGrundlage {
            get {
                return _GesetzlicheGrundlage;
            }
            set {
                _GesetzlicheGrundlage = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Leistungsbeschreibung {
            get {
                return _Leistungsbeschreibung;
            }
            set {
                _Leistungsbeschreibung = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum {
            get {
                return _Zeitraum;
            }
            set {
                _Zeitraum = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> AnzahlTnMax {
            get {
                return _AnzahlTnMax;
            }
            set {
                _AnzahlTnMax = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> AnzahlTnMin {
            get {
                return _AnzahlTnMin;
            }
            set {
                _AnzahlTnMin = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> Auftragsdatum {
            get {
                return _Auftragsdatum;
            }
            set {
                _Auftragsdatum = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Kostenstelle {
            get {
                return _Kostenstelle;
            }
            set {
                _Kostenstelle = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ControllingType Controlling {
            get {
                return _Controlling;
            }
            set {
                _Controlling = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return _TechDaten;
            }
            set {
                _TechDaten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> TypID {
            get {
                return _TypID;
            }
            set {
                _TypID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> StandortID {
            get {
                return _StandortID;
            }
            set {
                _StandortID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AuftragsNrIntern {
            get {
                return _AuftragsNrIntern;
            }
            set {
                _AuftragsNrIntern = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AuftragsNrDebitor {
            get {
                return _AuftragsNrDebitor;
            }
            set {
                _AuftragsNrDebitor = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Zeitmodell {
            get {
                return _Zeitmodell;
            }
            set {
                _Zeitmodell = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Schulferien {
            get {
                return _Schulferien;
            }
            set {
                _Schulferien = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghKontoMaE {
            get {
                return _AghKontoMaE;
            }
            set {
                _AghKontoMaE = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghKontoMkp {
            get {
                return _AghKontoMkp;
            }
            set {
                _AghKontoMkp = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghKontoFk {
            get {
                return _AghKontoFk;
            }
            set {
                _AghKontoFk = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghKontoVz {
            get {
                return _AghKontoVz;
            }
            set {
                _AghKontoVz = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghProduktMaeID {
            get {
                return _AghProduktMaeID;
            }
            set {
                _AghProduktMaeID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghProduktMkpID {
            get {
                return _AghProduktMkpID;
            }
            set {
                _AghProduktMkpID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghProduktFkID {
            get {
                return _AghProduktFkID;
            }
            set {
                _AghProduktFkID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghProduktVzID {
            get {
                return _AghProduktVzID;
            }
            set {
                _AghProduktVzID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghReVorlageID {
            get {
                return _AghReVorlageID;
            }
            set {
                _AghReVorlageID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AghReVorlageTnID {
            get {
                return _AghReVorlageTnID;
            }
            set {
                _AghReVorlageTnID = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return _Eigenschaften;
            }
            set {
                _Eigenschaften = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Transaktionen> Transaktionen {
            get {
                return _Transaktionen;
            }
            set {
                _Transaktionen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AghAbrechnungen> AghAbrechnungen {
            get {
                return _AghAbrechnungen;
            }
            set {
                _AghAbrechnungen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AghBerichte> AghBerichte {
            get {
                return _AghBerichte;
            }
            set {
                _AghBerichte = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AsaAbrechnungen> AsaAbrechnungen {
            get {
                return _AsaAbrechnungen;
            }
            set {
                _AsaAbrechnungen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeEmawAwAutomatikLog> AwAutomatikLog {
            get {
                return _AwAutomatikLog;
            }
            set {
                _AwAutomatikLog = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeEmawDaten EmawDaten {
            get {
                return _EmawDaten;
            }
            set {
                _EmawDaten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeEmawNummern> EmawNummern {
            get {
                return _EmawNummern;
            }
            set {
                _EmawNummern = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Beendigungsgruende> Beendigungsgründe {
            get {
                return _Beendigungsgründe;
            }
            set {
                _Beendigungsgründe = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Verbleibsgruende> Verbleibsgründe {
            get {
                return _Verbleibsgründe;
            }
            set {
                _Verbleibsgründe = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderAufträge> Filterfelder {
            get {
                return _Filterfelder;
            }
            set {
                _Filterfelder = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung {
            get {
                return _TeilnehmerFilterzuordnung;
            }
            set {
                _TeilnehmerFilterzuordnung = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Akquise> Akquise {
            get {
                return _Akquise;
            }
            set {
                _Akquise = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Angebote Angebot {
            get {
                return _Angebot;
            }
            set {
                _Angebot = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Arbeitszeiten> Arbeitszeiten {
            get {
                return _Arbeitszeiten;
            }
            set {
                _Arbeitszeiten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeDurchführungsorte> Durchführungsorte {
            get {
                return _Durchführungsorte;
            }
            set {
                _Durchführungsorte = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeInGeDaten InGeDaten {
            get {
                return _InGeDaten;
            }
            set {
                _InGeDaten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeKonfig Konfig {
            get {
                return _Konfig;
            }
            set {
                _Konfig = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeKursNet> KursNetAngebot {
            get {
                return _KursNetAngebot;
            }
            set {
                _KursNetAngebot = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeLehrmittel> Lehrmittel {
            get {
                return _Lehrmittel;
            }
            set {
                _Lehrmittel = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeStufen> Stufen {
            get {
                return _Stufen;
            }
            set {
                _Stufen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypen Typ {
            get {
                return _Typ;
            }
            set {
                _Typ = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeUnterbrechungen> Unterbrechungen {
            get {
                return _Unterbrechungen;
            }
            set {
                _Unterbrechungen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeZustaendigkeiten> Zustaendigkeiten {
            get {
                return _Zustaendigkeiten;
            }
            set {
                _Zustaendigkeiten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftragschecklisten> Checklisten {
            get {
                return _Checklisten;
            }
            set {
                _Checklisten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAdressen Standort {
            get {
                return _Standort;
            }
            set {
                _Standort = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Kontingente> Kontingente {
            get {
                return _Kontingente;
            }
            set {
                _Kontingente = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant {
            get {
                return _Mandant;
            }
            set {
                _Mandant = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte AghProduktFk {
            get {
                return _AghProduktFk;
            }
            set {
                _AghProduktFk = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte AghProduktMae {
            get {
                return _AghProduktMae;
            }
            set {
                _AghProduktMae = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte AghProduktMkp {
            get {
                return _AghProduktMkp;
            }
            set {
                _AghProduktMkp = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte AghProduktVz {
            get {
                return _AghProduktVz;
            }
            set {
                _AghProduktVz = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte Produkt {
            get {
                return _Produkt;
            }
            set {
                _Produkt = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Referenznummern> Referenznummern {
            get {
                return _Referenznummern;
            }
            set {
                _Referenznummern = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Teilnahmeverlauf> Teilnahmeverlauf {
            get {
                return _Teilnahmeverlauf;
            }
            set {
                _Teilnahmeverlauf = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeDebitoren> Debitoren {
            get {
                return _Debitoren;
            }
            set {
                _Debitoren = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeLeistungen> AufträgeLeistungen {
            get {
                return _AufträgeLeistungen;
            }
            set {
                _AufträgeLeistungen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren {
            get {
                return _AufträgeLeistungsfaktoren;
            }
            set {
                _AufträgeLeistungsfaktoren = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Buchungslisten> Buchungslisten {
            get {
                return _Buchungslisten;
            }
            set {
                _Buchungslisten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Fahrkostenlisten> Fahrkostenlisten {
            get {
                return _Fahrkostenlisten;
            }
            set {
                _Fahrkostenlisten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Geldtransferlisten> Geldtransferlisten {
            get {
                return _Geldtransferlisten;
            }
            set {
                _Geldtransferlisten = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Rechnungen AghReVorlage {
            get {
                return _AghReVorlage;
            }
            set {
                _AghReVorlage = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Rechnungen AghReVorlageTn {
            get {
                return _AghReVorlageTn;
            }
            set {
                _AghReVorlageTn = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AnwesenheitsschluesselMassnahmen> Anwesenheitsschluessel {
            get {
                return _Anwesenheitsschluessel;
            }
            set {
                _Anwesenheitsschluessel = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeKompetenzen> Kompetenzen {
            get {
                return _Kompetenzen;
            }
            set {
                _Kompetenzen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Formulare> Formulare {
            get {
                return _Formulare;
            }
            set {
                _Formulare = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Leistungen> Leistungen {
            get {
                return _Leistungen;
            }
            set {
                _Leistungen = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Massnahmeplanung> Massnahmeplanung {
            get {
                return _Massnahmeplanung;
            }
            set {
                _Massnahmeplanung = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Unterrichte> Unterrichte {
            get {
                return _Unterrichte;
            }
            set {
                _Unterrichte = value;
            }
        }
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Transaktionen> _Transaktionen = new Collection<Transaktionen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AghAbrechnungen> _AghAbrechnungen = new Collection<AghAbrechnungen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AghBerichte> _AghBerichte = new Collection<AghBerichte>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AsaAbrechnungen> _AsaAbrechnungen = new Collection<AsaAbrechnungen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeEmawAwAutomatikLog> _AwAutomatikLog = new Collection<AuftraegeEmawAwAutomatikLog>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeEmawNummern> _EmawNummern = new Collection<AuftraegeEmawNummern>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Beendigungsgruende> _Beendigungsgründe = new Collection<Beendigungsgruende>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Verbleibsgruende> _Verbleibsgründe = new Collection<Verbleibsgruende>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<FilterfelderAufträge> _Filterfelder = new Collection<FilterfelderAufträge>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung = new Collection<TeilnehmerFilterzuordnung>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Akquise> _Akquise = new Collection<Akquise>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Arbeitszeiten> _Arbeitszeiten = new Collection<Arbeitszeiten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeDurchführungsorte> _Durchführungsorte = new Collection<AuftraegeDurchführungsorte>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeKursNet> _KursNetAngebot = new Collection<AuftraegeKursNet>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeLehrmittel> _Lehrmittel = new Collection<AuftraegeLehrmittel>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeStufen> _Stufen = new Collection<AuftraegeStufen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeUnterbrechungen> _Unterbrechungen = new Collection<AuftraegeUnterbrechungen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeZustaendigkeiten> _Zustaendigkeiten = new Collection<AuftraegeZustaendigkeiten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Auftragschecklisten> _Checklisten = new Collection<Auftragschecklisten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Kontingente> _Kontingente = new Collection<Kontingente>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Referenznummern> _Referenznummern = new Collection<Referenznummern>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Teilnahmeverlauf> _Teilnahmeverlauf = new Collection<Teilnahmeverlauf>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeDebitoren> _Debitoren = new Collection<AuftraegeDebitoren>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AufträgeLeistungen> _AufträgeLeistungen = new Collection<AufträgeLeistungen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren = new Collection<AufträgeLeistungsfaktoren>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Buchungslisten> _Buchungslisten = new Collection<Buchungslisten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Fahrkostenlisten> _Fahrkostenlisten = new Collection<Fahrkostenlisten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Geldtransferlisten> _Geldtransferlisten = new Collection<Geldtransferlisten>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AnwesenheitsschluesselMassnahmen> _Anwesenheitsschluessel = new Collection<AnwesenheitsschluesselMassnahmen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AufträgeKompetenzen> _Kompetenzen = new Collection<AufträgeKompetenzen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Formulare> _Formulare = new Collection<Formulare>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Leistungen> _Leistungen = new Collection<Leistungen>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Massnahmeplanung> _Massnahmeplanung = new Collection<Massnahmeplanung>();
        
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Unterrichte> _Unterrichte = new Collection<Unterrichte>();
    }
}
