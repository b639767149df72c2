namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos in the schema.
    /// </summary>
    /// <KeyProperties>
    /// PersonID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("PersonID")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public partial class PersonenInfos : Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
        /// <summary>
        /// Create a new PersonenInfos object.
        /// </summary>
        /// <param name="personID">Initial value of PersonID.</param>
        /// <param name="kkAnspruchLeistungPflegekasseZeitraum">Initial value of KkAnspruchLeistungPflegekasseZeitraum.</param>
        /// <param name="kkZuzahlungsbefreiungZeitraum">Initial value of KkZuzahlungsbefreiungZeitraum.</param>
        /// <param name="rentenanstaltZeitraum">Initial value of RentenanstaltZeitraum.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="schwerbehinderungGültigkeit">Initial value of SchwerbehinderungGültigkeit.</param>
        /// <param name="person">Initial value of Person.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static PersonenInfos CreatePersonenInfos(int personID, ZeitraumType kkAnspruchLeistungPflegekasseZeitraum, ZeitraumType kkZuzahlungsbefreiungZeitraum, ZeitraumType rentenanstaltZeitraum, TechDatenType techDaten, ZeitraumType schwerbehinderungGültigkeit, PersonenBase person) {
            PersonenInfos personenInfos = new PersonenInfos();
            personenInfos.PersonID = personID;
            if ((kkAnspruchLeistungPflegekasseZeitraum == null)) {
                throw new System.ArgumentNullException("kkAnspruchLeistungPflegekasseZeitraum");
            }
            personenInfos.KkAnspruchLeistungPflegekasseZeitraum = kkAnspruchLeistungPflegekasseZeitraum;
            if ((kkZuzahlungsbefreiungZeitraum == null)) {
                throw new System.ArgumentNullException("kkZuzahlungsbefreiungZeitraum");
            }
            personenInfos.KkZuzahlungsbefreiungZeitraum = kkZuzahlungsbefreiungZeitraum;
            if ((rentenanstaltZeitraum == null)) {
                throw new System.ArgumentNullException("rentenanstaltZeitraum");
            }
            personenInfos.RentenanstaltZeitraum = rentenanstaltZeitraum;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            personenInfos.TechDaten = techDaten;
            if ((schwerbehinderungGültigkeit == null)) {
                throw new System.ArgumentNullException("schwerbehinderungGültigkeit");
            }
            personenInfos.SchwerbehinderungGültigkeit = schwerbehinderungGültigkeit;
            if ((person == null)) {
                throw new System.ArgumentNullException("person");
            }
            personenInfos.Person = person;
            return personenInfos;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for PersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="PersonID is required.")]
        public virtual int PersonID {
            get {
                return this._PersonID;
            }
            set {
                this._PersonID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _PersonID;
        /// <summary>
        /// There are no comments for KkMitgliedsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KkMitgliedsNr {
            get {
                return this._KkMitgliedsNr;
            }
            set {
                this._KkMitgliedsNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KkMitgliedsNr;
        /// <summary>
        /// There are no comments for KkGueltigBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> KkGueltigBis {
            get {
                return this._KkGueltigBis;
            }
            set {
                this._KkGueltigBis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _KkGueltigBis;
        /// <summary>
        /// There are no comments for KkStatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KkStatus {
            get {
                return this._KkStatus;
            }
            set {
                this._KkStatus = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KkStatus;
        /// <summary>
        /// There are no comments for KkAnspruchLeistungPflegekasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KkAnspruchLeistungPflegekasse {
            get {
                return this._KkAnspruchLeistungPflegekasse;
            }
            set {
                this._KkAnspruchLeistungPflegekasse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KkAnspruchLeistungPflegekasse;
        /// <summary>
        /// There are no comments for KkAnspruchLeistungPflegekasseZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="KkAnspruchLeistungPflegekasseZeitraum is required.")]
        public virtual ZeitraumType KkAnspruchLeistungPflegekasseZeitraum {
            get {
                return this._KkAnspruchLeistungPflegekasseZeitraum;
            }
            set {
                this._KkAnspruchLeistungPflegekasseZeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _KkAnspruchLeistungPflegekasseZeitraum;
        /// <summary>
        /// There are no comments for KkPflegestufe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KkPflegestufe {
            get {
                return this._KkPflegestufe;
            }
            set {
                this._KkPflegestufe = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KkPflegestufe;
        /// <summary>
        /// There are no comments for KkZuzahlungsbefreiung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KkZuzahlungsbefreiung {
            get {
                return this._KkZuzahlungsbefreiung;
            }
            set {
                this._KkZuzahlungsbefreiung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KkZuzahlungsbefreiung;
        /// <summary>
        /// There are no comments for KkZuzahlungsbefreiungZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="KkZuzahlungsbefreiungZeitraum is required.")]
        public virtual ZeitraumType KkZuzahlungsbefreiungZeitraum {
            get {
                return this._KkZuzahlungsbefreiungZeitraum;
            }
            set {
                this._KkZuzahlungsbefreiungZeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _KkZuzahlungsbefreiungZeitraum;
        /// <summary>
        /// There are no comments for KkZuzahlungsbefreiungMedikamente in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KkZuzahlungsbefreiungMedikamente {
            get {
                return this._KkZuzahlungsbefreiungMedikamente;
            }
            set {
                this._KkZuzahlungsbefreiungMedikamente = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KkZuzahlungsbefreiungMedikamente;
        /// <summary>
        /// There are no comments for KkZuzahlungsbefreiungTransport in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KkZuzahlungsbefreiungTransport {
            get {
                return this._KkZuzahlungsbefreiungTransport;
            }
            set {
                this._KkZuzahlungsbefreiungTransport = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KkZuzahlungsbefreiungTransport;
        /// <summary>
        /// There are no comments for Konfession in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Konfession {
            get {
                return this._Konfession;
            }
            set {
                this._Konfession = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Konfession;
        /// <summary>
        /// There are no comments for Fuehrerscheinklassen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Fuehrerscheinklassen {
            get {
                return this._Fuehrerscheinklassen;
            }
            set {
                this._Fuehrerscheinklassen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Fuehrerscheinklassen;
        /// <summary>
        /// There are no comments for Kfzvorhanden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Kfzvorhanden {
            get {
                return this._Kfzvorhanden;
            }
            set {
                this._Kfzvorhanden = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Kfzvorhanden;
        /// <summary>
        /// There are no comments for SVNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SVNr {
            get {
                return this._SVNr;
            }
            set {
                this._SVNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SVNr;
        /// <summary>
        /// There are no comments for SVAnmeldungErforderlich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SVAnmeldungErforderlich {
            get {
                return this._SVAnmeldungErforderlich;
            }
            set {
                this._SVAnmeldungErforderlich = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SVAnmeldungErforderlich;
        /// <summary>
        /// There are no comments for SVAnmeldungErfolgt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SVAnmeldungErfolgt {
            get {
                return this._SVAnmeldungErfolgt;
            }
            set {
                this._SVAnmeldungErfolgt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SVAnmeldungErfolgt;
        /// <summary>
        /// There are no comments for SVAnmeldungErfolgtAm in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> SVAnmeldungErfolgtAm {
            get {
                return this._SVAnmeldungErfolgtAm;
            }
            set {
                this._SVAnmeldungErfolgtAm = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _SVAnmeldungErfolgtAm;
        /// <summary>
        /// There are no comments for RentenanstaltZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="RentenanstaltZeitraum is required.")]
        public virtual ZeitraumType RentenanstaltZeitraum {
            get {
                return this._RentenanstaltZeitraum;
            }
            set {
                this._RentenanstaltZeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _RentenanstaltZeitraum;
        /// <summary>
        /// There are no comments for RentenanstaltRentenbezug in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> RentenanstaltRentenbezug {
            get {
                return this._RentenanstaltRentenbezug;
            }
            set {
                this._RentenanstaltRentenbezug = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _RentenanstaltRentenbezug;
        /// <summary>
        /// There are no comments for RentenanstaltRentenbezugAb in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> RentenanstaltRentenbezugAb {
            get {
                return this._RentenanstaltRentenbezugAb;
            }
            set {
                this._RentenanstaltRentenbezugAb = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _RentenanstaltRentenbezugAb;
        /// <summary>
        /// There are no comments for Rentenversicherungsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Rentenversicherungsnummer {
            get {
                return this._Rentenversicherungsnummer;
            }
            set {
                this._Rentenversicherungsnummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Rentenversicherungsnummer;
        /// <summary>
        /// There are no comments for RentenanstaltRentenart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RentenanstaltRentenart {
            get {
                return this._RentenanstaltRentenart;
            }
            set {
                this._RentenanstaltRentenart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RentenanstaltRentenart;
        /// <summary>
        /// There are no comments for RentenanstaltID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> RentenanstaltID {
            get {
                return this._RentenanstaltID;
            }
            set {
                this._RentenanstaltID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RentenanstaltID;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for VersorgungsamtID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VersorgungsamtID {
            get {
                return this._VersorgungsamtID;
            }
            set {
                this._VersorgungsamtID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VersorgungsamtID;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichen1KL in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichen1KL {
            get {
                return this._VersorgungsamtMerkzeichen1KL;
            }
            set {
                this._VersorgungsamtMerkzeichen1KL = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichen1KL;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenAG in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenAG {
            get {
                return this._VersorgungsamtMerkzeichenAG;
            }
            set {
                this._VersorgungsamtMerkzeichenAG = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenAG;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenB in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenB {
            get {
                return this._VersorgungsamtMerkzeichenB;
            }
            set {
                this._VersorgungsamtMerkzeichenB = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenB;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenBL in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenBL {
            get {
                return this._VersorgungsamtMerkzeichenBL;
            }
            set {
                this._VersorgungsamtMerkzeichenBL = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenBL;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenG in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenG {
            get {
                return this._VersorgungsamtMerkzeichenG;
            }
            set {
                this._VersorgungsamtMerkzeichenG = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenG;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenGL in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenGL {
            get {
                return this._VersorgungsamtMerkzeichenGL;
            }
            set {
                this._VersorgungsamtMerkzeichenGL = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenGL;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenH in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenH {
            get {
                return this._VersorgungsamtMerkzeichenH;
            }
            set {
                this._VersorgungsamtMerkzeichenH = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenH;
        /// <summary>
        /// There are no comments for VersorgungsamtMerkzeichenRF in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> VersorgungsamtMerkzeichenRF {
            get {
                return this._VersorgungsamtMerkzeichenRF;
            }
            set {
                this._VersorgungsamtMerkzeichenRF = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _VersorgungsamtMerkzeichenRF;
        /// <summary>
        /// There are no comments for SchwerbehindertenAusweisVorhanden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SchwerbehindertenAusweisVorhanden {
            get {
                return this._SchwerbehindertenAusweisVorhanden;
            }
            set {
                this._SchwerbehindertenAusweisVorhanden = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SchwerbehindertenAusweisVorhanden;
        /// <summary>
        /// There are no comments for SchwerbehindertenAusweisBeantragt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SchwerbehindertenAusweisBeantragt {
            get {
                return this._SchwerbehindertenAusweisBeantragt;
            }
            set {
                this._SchwerbehindertenAusweisBeantragt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SchwerbehindertenAusweisBeantragt;
        /// <summary>
        /// There are no comments for SchwerbehindertenAusweisGueltigBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> SchwerbehindertenAusweisGueltigBis {
            get {
                return this._SchwerbehindertenAusweisGueltigBis;
            }
            set {
                this._SchwerbehindertenAusweisGueltigBis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _SchwerbehindertenAusweisGueltigBis;
        /// <summary>
        /// There are no comments for SchwerbehindertenAusweisUnbefristet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SchwerbehindertenAusweisUnbefristet {
            get {
                return this._SchwerbehindertenAusweisUnbefristet;
            }
            set {
                this._SchwerbehindertenAusweisUnbefristet = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SchwerbehindertenAusweisUnbefristet;
        /// <summary>
        /// There are no comments for SchwerbehindertenAusweisNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SchwerbehindertenAusweisNr {
            get {
                return this._SchwerbehindertenAusweisNr;
            }
            set {
                this._SchwerbehindertenAusweisNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SchwerbehindertenAusweisNr;
        /// <summary>
        /// There are no comments for SchwerbehinderungGdB in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> SchwerbehinderungGdB {
            get {
                return this._SchwerbehinderungGdB;
            }
            set {
                this._SchwerbehinderungGdB = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _SchwerbehinderungGdB;
        /// <summary>
        /// There are no comments for HilfsmittelAndere in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HilfsmittelAndere {
            get {
                return this._HilfsmittelAndere;
            }
            set {
                this._HilfsmittelAndere = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HilfsmittelAndere;
        /// <summary>
        /// There are no comments for HilfsmittelAndereDetails in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string HilfsmittelAndereDetails {
            get {
                return this._HilfsmittelAndereDetails;
            }
            set {
                this._HilfsmittelAndereDetails = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _HilfsmittelAndereDetails;
        /// <summary>
        /// There are no comments for HilfsmittelGehhilfe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HilfsmittelGehhilfe {
            get {
                return this._HilfsmittelGehhilfe;
            }
            set {
                this._HilfsmittelGehhilfe = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HilfsmittelGehhilfe;
        /// <summary>
        /// There are no comments for HilfsmittelHoehrhilfe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HilfsmittelHoehrhilfe {
            get {
                return this._HilfsmittelHoehrhilfe;
            }
            set {
                this._HilfsmittelHoehrhilfe = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HilfsmittelHoehrhilfe;
        /// <summary>
        /// There are no comments for HilfsmittelProthese in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HilfsmittelProthese {
            get {
                return this._HilfsmittelProthese;
            }
            set {
                this._HilfsmittelProthese = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HilfsmittelProthese;
        /// <summary>
        /// There are no comments for HilfsmittelProtheseDetails in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string HilfsmittelProtheseDetails {
            get {
                return this._HilfsmittelProtheseDetails;
            }
            set {
                this._HilfsmittelProtheseDetails = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _HilfsmittelProtheseDetails;
        /// <summary>
        /// There are no comments for HilfsmittelSehhilfe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HilfsmittelSehhilfe {
            get {
                return this._HilfsmittelSehhilfe;
            }
            set {
                this._HilfsmittelSehhilfe = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HilfsmittelSehhilfe;
        /// <summary>
        /// There are no comments for AnzahlKinder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnzahlKinder {
            get {
                return this._AnzahlKinder;
            }
            set {
                this._AnzahlKinder = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnzahlKinder;
        /// <summary>
        /// There are no comments for Familienstand in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Familienstand {
            get {
                return this._Familienstand;
            }
            set {
                this._Familienstand = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Familienstand;
        /// <summary>
        /// There are no comments for Konfektionsgröße in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Konfektionsgröße {
            get {
                return this._Konfektionsgröße;
            }
            set {
                this._Konfektionsgröße = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Konfektionsgröße;
        /// <summary>
        /// There are no comments for Schuhgröße in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Schuhgröße {
            get {
                return this._Schuhgröße;
            }
            set {
                this._Schuhgröße = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Schuhgröße;
        /// <summary>
        /// There are no comments for KrankenkasseID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KrankenkasseID {
            get {
                return this._KrankenkasseID;
            }
            set {
                this._KrankenkasseID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KrankenkasseID;
        /// <summary>
        /// There are no comments for KinderBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KinderBetreuung {
            get {
                return this._KinderBetreuung;
            }
            set {
                this._KinderBetreuung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KinderBetreuung;
        /// <summary>
        /// There are no comments for RvBereichsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RvBereichsnummer {
            get {
                return this._RvBereichsnummer;
            }
            set {
                this._RvBereichsnummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RvBereichsnummer;
        /// <summary>
        /// There are no comments for RvATAD in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RvATAD {
            get {
                return this._RvATAD;
            }
            set {
                this._RvATAD = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RvATAD;
        /// <summary>
        /// There are no comments for RvMSATNR in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RvMSATNR {
            get {
                return this._RvMSATNR;
            }
            set {
                this._RvMSATNR = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RvMSATNR;
        /// <summary>
        /// There are no comments for RvDF in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RvDF {
            get {
                return this._RvDF;
            }
            set {
                this._RvDF = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RvDF;
        /// <summary>
        /// There are no comments for SchwerbehinderungVorhanden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SchwerbehinderungVorhanden {
            get {
                return this._SchwerbehinderungVorhanden;
            }
            set {
                this._SchwerbehinderungVorhanden = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SchwerbehinderungVorhanden;
        /// <summary>
        /// There are no comments for SchwerbehinderungGültigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="SchwerbehinderungGültigkeit is required.")]
        public virtual ZeitraumType SchwerbehinderungGültigkeit {
            get {
                return this._SchwerbehinderungGültigkeit;
            }
            set {
                this._SchwerbehinderungGültigkeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _SchwerbehinderungGültigkeit;
        /// <summary>
        /// There are no comments for SchwerbehinderungGleichstellung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SchwerbehinderungGleichstellung {
            get {
                return this._SchwerbehinderungGleichstellung;
            }
            set {
                this._SchwerbehinderungGleichstellung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SchwerbehinderungGleichstellung;
        /// <summary>
        /// There are no comments for SchwerbehinderungGdS in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> SchwerbehinderungGdS {
            get {
                return this._SchwerbehinderungGdS;
            }
            set {
                this._SchwerbehinderungGdS = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _SchwerbehinderungGdS;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos_Krankenkasse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Krankenkasse {
            get {
                return this._Krankenkasse;
            }
            set {
                this._Krankenkasse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Krankenkasse;
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos_Rentenanstalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Rentenanstalt {
            get {
                return this._Rentenanstalt;
            }
            set {
                this._Rentenanstalt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Rentenanstalt;
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos_Versorgungsamt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Versorgungsamt {
            get {
                return this._Versorgungsamt;
            }
            set {
                this._Versorgungsamt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Versorgungsamt;
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos_Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Person is required.")]
        public virtual PersonenBase Person {
            get {
                return this._Person;
            }
            set {
                this._Person = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        /// <summary>
        /// There are no comments for Priletra.connect.DataClient.Models.PersonenInfos_Kinder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PersonenInfosKinder> Kinder {
            get {
                return this._Kinder;
            }
            set {
                this._Kinder = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PersonenInfosKinder> _Kinder = new System.Collections.ObjectModel.Collection<PersonenInfosKinder>();
        #endregion
    }
}
