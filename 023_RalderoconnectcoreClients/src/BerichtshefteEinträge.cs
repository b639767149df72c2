namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Es gibt für jeden Tag einen Eintrag - auch Wochenende und Ferien wie Fehltage (Unterbrechungen) werden eingetragen
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class BerichtshefteEinträge : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BerichtsheftID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Anwesenheitstyp;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Berichtshefte _Berichtsheft;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<BerichtshefteEinträgeTexte> _Texte = new Collection<BerichtshefteEinträgeTexte>();

        /// <summary>
        /// Es gibt für jeden Tag einen Eintrag - auch Wochenende und Ferien wie Fehltage (Unterbrechungen) werden eingetragen
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BerichtshefteEinträge CreateBerichtshefteEinträge(int ID, Berichtshefte berichtsheft)
        {
            BerichtshefteEinträge berichtshefteEinträge = new BerichtshefteEinträge();
            berichtshefteEinträge.ID = ID;
            if ((berichtsheft == null))
            {
                throw new ArgumentNullException("berichtsheft");
            }
            berichtshefteEinträge.Berichtsheft = berichtsheft;
            return berichtshefteEinträge;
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
        public virtual Nullable<int> BerichtsheftID
        {
            get
            {
                return this._BerichtsheftID;
            }
            set
            {
                this._BerichtsheftID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Anwesenheitstyp
        {
            get
            {
                return this._Anwesenheitstyp;
            }
            set
            {
                this._Anwesenheitstyp = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [Required(ErrorMessage="Berichtsheft is required.")]
        public virtual Berichtshefte Berichtsheft
        {
            get
            {
                return this._Berichtsheft;
            }
            set
            {
                this._Berichtsheft = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<BerichtshefteEinträgeTexte> Texte
        {
            get
            {
                return this._Texte;
            }
            set
            {
                this._Texte = value;
            }
        }
    }
}
