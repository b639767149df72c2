namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Formatdefinitionen für Berichtshefte (Kopfzeile, Timelog, Fußzeile), ggf. differenziert nach verschiedenen Maßnahmetypen bzw. berichtenden Personengruppen (TN, Azubi, ...)
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class Berichtsprofile : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MassnahmetypID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _StandardMassnahmetyp;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstIntern;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Berichtsbezeichnung;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KonfigDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Hinweistext;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Massnahmetyp;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// Formatdefinitionen für Berichtshefte (Kopfzeile, Timelog, Fußzeile), ggf. differenziert nach verschiedenen Maßnahmetypen bzw. berichtenden Personengruppen (TN, Azubi, ...)
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Berichtsprofile CreateBerichtsprofile(int ID, string bezeichnung, TechDatenType techDaten)
        {
            Berichtsprofile berichtsprofile = new Berichtsprofile();
            berichtsprofile.ID = ID;
            berichtsprofile.Bezeichnung = bezeichnung;
            if ((techDaten == null))
            {
                throw new ArgumentNullException("techDaten");
            }
            berichtsprofile.TechDaten = techDaten;
            return berichtsprofile;
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> MassnahmetypID
        {
            get
            {
                return this._MassnahmetypID;
            }
            set
            {
                this._MassnahmetypID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> StandardMassnahmetyp
        {
            get
            {
                return this._StandardMassnahmetyp;
            }
            set
            {
                this._StandardMassnahmetyp = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstIntern
        {
            get
            {
                return this._IstIntern;
            }
            set
            {
                this._IstIntern = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Berichtsbezeichnung
        {
            get
            {
                return this._Berichtsbezeichnung;
            }
            set
            {
                this._Berichtsbezeichnung = value;
            }
        }

        /// <summary>
        /// 
        /// &lt;p&gt;(Alle kaufmännischen/techn.) Details zum Mandanten. Dies ggf differenziert nach Maßnahmetypen/Berichtstypen&lt;/p&gt;
        /// &lt;p&gt;&lt;br&gt;&lt;/p&gt;
        /// &lt;p&gt;UX-HINWEIS: Da trotz Differenzierung im TechDatenType einiges gemeinsam ist, sollte der Oberbereich auch als gemeinsam verwaltbar sein (Massnahmeart=Undef.)! Siehe: dasselbe Themenfeld in PersonenBase - dort ist es noch unklarer, dass es zur Identifikation der DatenArt nicht ausreichen wird! &lt;/p&gt;
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KonfigDaten
        {
            get
            {
                return this._KonfigDaten;
            }
            set
            {
                this._KonfigDaten = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            set
            {
                this._TechDaten = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Hinweistext
        {
            get
            {
                return this._Hinweistext;
            }
            set
            {
                this._Hinweistext = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypen Massnahmetyp
        {
            get
            {
                return this._Massnahmetyp;
            }
            set
            {
                this._Massnahmetyp = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }
    }
}
