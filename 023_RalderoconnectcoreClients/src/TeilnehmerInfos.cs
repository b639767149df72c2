namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// There are no comments for DataRoot.Priletra.TeilnehmerConnext.TeilnehmerInfos in the schema.
    /// </summary>
    /// <KeyProperties>
    /// TeilnehmerID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("TeilnehmerID")]
    public class TeilnehmerInfos : Microsoft.OData.Client.BaseEntityType {
        
        #region Fields
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnehmerID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Rechtskreis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _RehaFall;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Migrationshintergrund;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Aussiedler;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Spätaussiedler;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _UnbegleiteterFlüchtling;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _ElternGetrennt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Bedarfsgemeinschaft;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _ALGII;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _ALGI;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _ALGIbis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Sozialhilfe;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Härtefall;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Unterbringungsform;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _UnterbringungZeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _UnterbringungEinrichtungID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterbringungGruppenleiter;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterbringungHaus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterbringungEinheit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterbringungZimmer;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AmtsgerichtID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AmtsgerichtAz;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _AmtsgerichtBeschlussdatum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _SorgerechtID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZivilrechtlicherBetreuerID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BezugspersonID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KostenträgerWerkstattID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenträgerWerkstattAz;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _KostenträgerWerkstattZeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenträgerWerkstattSachbearbeiter;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KostenträgerWohnheimID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenträgerWohnheimAz;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _KostenträgerWohnheimZeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenträgerWohnheimSachbearbeiter;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Arbeitserlaubnis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UmfangBetreuung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _LernortWohnen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Amtsgericht;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Bezugsperson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _KostenträgerWerkstatt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _KostenträgerWohnheim;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Sorgerecht;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Unterbringungseinrichtung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _ZivilrechtlicherBetreuer;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnehmer _Teilnehmer;
        #endregion
        
        #region Factory Method
        
        /// <summary>
        /// Create a new TeilnehmerInfos object.
        /// </summary>
        /// <param name="teilnehmerID">Initial value of TeilnehmerID.</param>
        /// <param name="unterbringungZeitraum">Initial value of UnterbringungZeitraum.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="kostenträgerWerkstattZeitraum">Initial value of KostenträgerWerkstattZeitraum.</param>
        /// <param name="kostenträgerWohnheimZeitraum">Initial value of KostenträgerWohnheimZeitraum.</param>
        /// <param name="teilnehmer">Initial value of Teilnehmer.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static TeilnehmerInfos CreateTeilnehmerInfos(int teilnehmerID, ZeitraumType unterbringungZeitraum, TechDatenType techDaten, ZeitraumType kostenträgerWerkstattZeitraum, ZeitraumType kostenträgerWohnheimZeitraum, Teilnehmer teilnehmer) {
            TeilnehmerInfos teilnehmerInfos = new TeilnehmerInfos();
            teilnehmerInfos.TeilnehmerID = teilnehmerID;
            if ((unterbringungZeitraum == null)) {
                throw new System.ArgumentNullException("unterbringungZeitraum");
            }
            teilnehmerInfos.UnterbringungZeitraum = unterbringungZeitraum;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            teilnehmerInfos.TechDaten = techDaten;
            if ((kostenträgerWerkstattZeitraum == null)) {
                throw new System.ArgumentNullException("kostenträgerWerkstattZeitraum");
            }
            teilnehmerInfos.KostenträgerWerkstattZeitraum = kostenträgerWerkstattZeitraum;
            if ((kostenträgerWohnheimZeitraum == null)) {
                throw new System.ArgumentNullException("kostenträgerWohnheimZeitraum");
            }
            teilnehmerInfos.KostenträgerWohnheimZeitraum = kostenträgerWohnheimZeitraum;
            if ((teilnehmer == null)) {
                throw new System.ArgumentNullException("teilnehmer");
            }
            teilnehmerInfos.Teilnehmer = teilnehmer;
            return teilnehmerInfos;
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property TeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TeilnehmerID is required.")]
        public virtual int TeilnehmerID {
            get {
                return this._TeilnehmerID;
            }
            set {
                this._TeilnehmerID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Rechtskreis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Rechtskreis {
            get {
                return this._Rechtskreis;
            }
            set {
                this._Rechtskreis = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property RehaFall in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> RehaFall {
            get {
                return this._RehaFall;
            }
            set {
                this._RehaFall = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Migrationshintergrund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Migrationshintergrund {
            get {
                return this._Migrationshintergrund;
            }
            set {
                this._Migrationshintergrund = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Aussiedler in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Aussiedler {
            get {
                return this._Aussiedler;
            }
            set {
                this._Aussiedler = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Spätaussiedler in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Spätaussiedler {
            get {
                return this._Spätaussiedler;
            }
            set {
                this._Spätaussiedler = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnbegleiteterFlüchtling in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> UnbegleiteterFlüchtling {
            get {
                return this._UnbegleiteterFlüchtling;
            }
            set {
                this._UnbegleiteterFlüchtling = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ElternGetrennt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> ElternGetrennt {
            get {
                return this._ElternGetrennt;
            }
            set {
                this._ElternGetrennt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bedarfsgemeinschaft in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Bedarfsgemeinschaft {
            get {
                return this._Bedarfsgemeinschaft;
            }
            set {
                this._Bedarfsgemeinschaft = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ALGII in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> ALGII {
            get {
                return this._ALGII;
            }
            set {
                this._ALGII = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ALGI in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> ALGI {
            get {
                return this._ALGI;
            }
            set {
                this._ALGI = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ALGIbis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> ALGIbis {
            get {
                return this._ALGIbis;
            }
            set {
                this._ALGIbis = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Sozialhilfe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Sozialhilfe {
            get {
                return this._Sozialhilfe;
            }
            set {
                this._Sozialhilfe = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Härtefall in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Härtefall {
            get {
                return this._Härtefall;
            }
            set {
                this._Härtefall = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Unterbringungsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Unterbringungsform {
            get {
                return this._Unterbringungsform;
            }
            set {
                this._Unterbringungsform = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="UnterbringungZeitraum is required.")]
        public virtual ZeitraumType UnterbringungZeitraum {
            get {
                return this._UnterbringungZeitraum;
            }
            set {
                this._UnterbringungZeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungEinrichtungID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> UnterbringungEinrichtungID {
            get {
                return this._UnterbringungEinrichtungID;
            }
            set {
                this._UnterbringungEinrichtungID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungGruppenleiter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterbringungGruppenleiter {
            get {
                return this._UnterbringungGruppenleiter;
            }
            set {
                this._UnterbringungGruppenleiter = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungHaus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterbringungHaus {
            get {
                return this._UnterbringungHaus;
            }
            set {
                this._UnterbringungHaus = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungEinheit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterbringungEinheit {
            get {
                return this._UnterbringungEinheit;
            }
            set {
                this._UnterbringungEinheit = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UnterbringungZimmer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterbringungZimmer {
            get {
                return this._UnterbringungZimmer;
            }
            set {
                this._UnterbringungZimmer = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen {
            get {
                return this._Bemerkungen;
            }
            set {
                this._Bemerkungen = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AmtsgerichtID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AmtsgerichtID {
            get {
                return this._AmtsgerichtID;
            }
            set {
                this._AmtsgerichtID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AmtsgerichtAz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AmtsgerichtAz {
            get {
                return this._AmtsgerichtAz;
            }
            set {
                this._AmtsgerichtAz = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AmtsgerichtBeschlussdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> AmtsgerichtBeschlussdatum {
            get {
                return this._AmtsgerichtBeschlussdatum;
            }
            set {
                this._AmtsgerichtBeschlussdatum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property SorgerechtID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> SorgerechtID {
            get {
                return this._SorgerechtID;
            }
            set {
                this._SorgerechtID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ZivilrechtlicherBetreuerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZivilrechtlicherBetreuerID {
            get {
                return this._ZivilrechtlicherBetreuerID;
            }
            set {
                this._ZivilrechtlicherBetreuerID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BezugspersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BezugspersonID {
            get {
                return this._BezugspersonID;
            }
            set {
                this._BezugspersonID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWerkstattID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KostenträgerWerkstattID {
            get {
                return this._KostenträgerWerkstattID;
            }
            set {
                this._KostenträgerWerkstattID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWerkstattAz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenträgerWerkstattAz {
            get {
                return this._KostenträgerWerkstattAz;
            }
            set {
                this._KostenträgerWerkstattAz = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWerkstattZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="KostenträgerWerkstattZeitraum is required.")]
        public virtual ZeitraumType KostenträgerWerkstattZeitraum {
            get {
                return this._KostenträgerWerkstattZeitraum;
            }
            set {
                this._KostenträgerWerkstattZeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWerkstattSachbearbeiter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenträgerWerkstattSachbearbeiter {
            get {
                return this._KostenträgerWerkstattSachbearbeiter;
            }
            set {
                this._KostenträgerWerkstattSachbearbeiter = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWohnheimID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KostenträgerWohnheimID {
            get {
                return this._KostenträgerWohnheimID;
            }
            set {
                this._KostenträgerWohnheimID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWohnheimAz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenträgerWohnheimAz {
            get {
                return this._KostenträgerWohnheimAz;
            }
            set {
                this._KostenträgerWohnheimAz = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWohnheimZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="KostenträgerWohnheimZeitraum is required.")]
        public virtual ZeitraumType KostenträgerWohnheimZeitraum {
            get {
                return this._KostenträgerWohnheimZeitraum;
            }
            set {
                this._KostenträgerWohnheimZeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWohnheimSachbearbeiter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenträgerWohnheimSachbearbeiter {
            get {
                return this._KostenträgerWohnheimSachbearbeiter;
            }
            set {
                this._KostenträgerWohnheimSachbearbeiter = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Arbeitserlaubnis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Arbeitserlaubnis {
            get {
                return this._Arbeitserlaubnis;
            }
            set {
                this._Arbeitserlaubnis = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property UmfangBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UmfangBetreuung {
            get {
                return this._UmfangBetreuung;
            }
            set {
                this._UmfangBetreuung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property LernortWohnen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> LernortWohnen {
            get {
                return this._LernortWohnen;
            }
            set {
                this._LernortWohnen = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Amtsgericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Amtsgericht {
            get {
                return this._Amtsgericht;
            }
            set {
                this._Amtsgericht = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bezugsperson in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Bezugsperson {
            get {
                return this._Bezugsperson;
            }
            set {
                this._Bezugsperson = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWerkstatt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte KostenträgerWerkstatt {
            get {
                return this._KostenträgerWerkstatt;
            }
            set {
                this._KostenträgerWerkstatt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KostenträgerWohnheim in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte KostenträgerWohnheim {
            get {
                return this._KostenträgerWohnheim;
            }
            set {
                this._KostenträgerWohnheim = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Sorgerecht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Sorgerecht {
            get {
                return this._Sorgerecht;
            }
            set {
                this._Sorgerecht = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Unterbringungseinrichtung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Unterbringungseinrichtung {
            get {
                return this._Unterbringungseinrichtung;
            }
            set {
                this._Unterbringungseinrichtung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ZivilrechtlicherBetreuer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte ZivilrechtlicherBetreuer {
            get {
                return this._ZivilrechtlicherBetreuer;
            }
            set {
                this._ZivilrechtlicherBetreuer = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Teilnehmer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Teilnehmer is required.")]
        public virtual Teilnehmer Teilnehmer {
            get {
                return this._Teilnehmer;
            }
            set {
                this._Teilnehmer = value;
            }
        }
        #endregion
    }
}
