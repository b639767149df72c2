#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    using System;
    using Microsoft.OData.Client;
    using Microsoft.OData.Edm;
    
    /// <summary>
    /// There are no comments for TeilnehmerMaßnahmedaten in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("TeilnahmeverlaufID")]
    public class TeilnehmerMaßnahmedaten : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AbhStundenGesamt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AbhStundenFörderbereich;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AbhStundenLageVerteilung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AbhSozPädBetreuung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AbhBerufspraktischeInhalte;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _AbhSollstunden;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AbhBemerkungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Arbeitserlaubnis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _ArbeitserlaubnisGültigkeit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BaeBvBabsolviert;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BaeBvBDauer;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _AghWochenstunden;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AghZeitverteilung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AghBetragMAE;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AghFahrkosten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AghEinsatzstelle;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenType _AghEsAdresse;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AghBerufsbezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _AghDkzZeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AghEsBezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AghDkz;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AghMkp;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DtzBogennummer;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DtzStatus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _DtzAnmeldedatum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DtzTransaktionsId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _DtzTestdatum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        /// <summary>
        /// Create a new TeilnehmerMaßnahmedaten object.
        /// </summary>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="arbeitserlaubnisGültigkeit">Initial value of ArbeitserlaubnisGültigkeit.</param>
        /// <param name="aghEsAdresse">Initial value of AghEsAdresse.</param>
        /// <param name="aghDkzZeitraum">Initial value of AghDkzZeitraum.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static TeilnehmerMaßnahmedaten CreateTeilnehmerMaßnahmedaten(int teilnahmeverlaufID, ZeitraumType arbeitserlaubnisGültigkeit, AdressenType aghEsAdresse, ZeitraumType aghDkzZeitraum, Teilnahmeverlauf teilnahmeverlauf)
        {
            TeilnehmerMaßnahmedaten teilnehmerMaßnahmedaten = new TeilnehmerMaßnahmedaten();
            teilnehmerMaßnahmedaten.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((arbeitserlaubnisGültigkeit == null))
            {
                throw new System.ArgumentNullException("arbeitserlaubnisGültigkeit");
            }
            teilnehmerMaßnahmedaten.ArbeitserlaubnisGültigkeit = arbeitserlaubnisGültigkeit;
            if ((aghEsAdresse == null))
            {
                throw new System.ArgumentNullException("aghEsAdresse");
            }
            teilnehmerMaßnahmedaten.AghEsAdresse = aghEsAdresse;
            if ((aghDkzZeitraum == null))
            {
                throw new System.ArgumentNullException("aghDkzZeitraum");
            }
            teilnehmerMaßnahmedaten.AghDkzZeitraum = aghDkzZeitraum;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            teilnehmerMaßnahmedaten.Teilnahmeverlauf = teilnahmeverlauf;
            return teilnehmerMaßnahmedaten;
        }
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhStundenGesamt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AbhStundenGesamt
        {
            get
            {
                return this._AbhStundenGesamt;
            }
            set
            {
                this._AbhStundenGesamt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhStundenFörderbereich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AbhStundenFörderbereich
        {
            get
            {
                return this._AbhStundenFörderbereich;
            }
            set
            {
                this._AbhStundenFörderbereich = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhStundenLageVerteilung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AbhStundenLageVerteilung
        {
            get
            {
                return this._AbhStundenLageVerteilung;
            }
            set
            {
                this._AbhStundenLageVerteilung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhSozPädBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AbhSozPädBetreuung
        {
            get
            {
                return this._AbhSozPädBetreuung;
            }
            set
            {
                this._AbhSozPädBetreuung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhBerufspraktischeInhalte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AbhBerufspraktischeInhalte
        {
            get
            {
                return this._AbhBerufspraktischeInhalte;
            }
            set
            {
                this._AbhBerufspraktischeInhalte = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhSollstunden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> AbhSollstunden
        {
            get
            {
                return this._AbhSollstunden;
            }
            set
            {
                this._AbhSollstunden = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AbhBemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AbhBemerkungen
        {
            get
            {
                return this._AbhBemerkungen;
            }
            set
            {
                this._AbhBemerkungen = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Arbeitserlaubnis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Arbeitserlaubnis
        {
            get
            {
                return this._Arbeitserlaubnis;
            }
            set
            {
                this._Arbeitserlaubnis = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ArbeitserlaubnisGültigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ArbeitserlaubnisGültigkeit is required.")]
        public virtual ZeitraumType ArbeitserlaubnisGültigkeit
        {
            get
            {
                return this._ArbeitserlaubnisGültigkeit;
            }
            set
            {
                this._ArbeitserlaubnisGültigkeit = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BaeBvBabsolviert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BaeBvBabsolviert
        {
            get
            {
                return this._BaeBvBabsolviert;
            }
            set
            {
                this._BaeBvBabsolviert = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BaeBvBDauer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BaeBvBDauer
        {
            get
            {
                return this._BaeBvBDauer;
            }
            set
            {
                this._BaeBvBDauer = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghWochenstunden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> AghWochenstunden
        {
            get
            {
                return this._AghWochenstunden;
            }
            set
            {
                this._AghWochenstunden = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghZeitverteilung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AghZeitverteilung
        {
            get
            {
                return this._AghZeitverteilung;
            }
            set
            {
                this._AghZeitverteilung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghBetragMAE in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> AghBetragMAE
        {
            get
            {
                return this._AghBetragMAE;
            }
            set
            {
                this._AghBetragMAE = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghFahrkosten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> AghFahrkosten
        {
            get
            {
                return this._AghFahrkosten;
            }
            set
            {
                this._AghFahrkosten = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghEinsatzstelle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AghEinsatzstelle
        {
            get
            {
                return this._AghEinsatzstelle;
            }
            set
            {
                this._AghEinsatzstelle = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghEsAdresse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AghEsAdresse is required.")]
        public virtual AdressenType AghEsAdresse
        {
            get
            {
                return this._AghEsAdresse;
            }
            set
            {
                this._AghEsAdresse = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghBerufsbezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AghBerufsbezeichnung
        {
            get
            {
                return this._AghBerufsbezeichnung;
            }
            set
            {
                this._AghBerufsbezeichnung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghDkzZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AghDkzZeitraum is required.")]
        public virtual ZeitraumType AghDkzZeitraum
        {
            get
            {
                return this._AghDkzZeitraum;
            }
            set
            {
                this._AghDkzZeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghEsBezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AghEsBezeichnung
        {
            get
            {
                return this._AghEsBezeichnung;
            }
            set
            {
                this._AghEsBezeichnung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghDkz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AghDkz
        {
            get
            {
                return this._AghDkz;
            }
            set
            {
                this._AghDkz = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AghMkp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> AghMkp
        {
            get
            {
                return this._AghMkp;
            }
            set
            {
                this._AghMkp = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property DtzBogennummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DtzBogennummer
        {
            get
            {
                return this._DtzBogennummer;
            }
            set
            {
                this._DtzBogennummer = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property DtzStatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DtzStatus
        {
            get
            {
                return this._DtzStatus;
            }
            set
            {
                this._DtzStatus = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property DtzAnmeldedatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> DtzAnmeldedatum
        {
            get
            {
                return this._DtzAnmeldedatum;
            }
            set
            {
                this._DtzAnmeldedatum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property DtzTransaktionsId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DtzTransaktionsId
        {
            get
            {
                return this._DtzTransaktionsId;
            }
            set
            {
                this._DtzTransaktionsId = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property DtzTestdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> DtzTestdatum
        {
            get
            {
                return this._DtzTestdatum;
            }
            set
            {
                this._DtzTestdatum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get
            {
                return this._Eigenschaften;
            }
            set
            {
                this._Eigenschaften = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }
    }
}
