namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Berichtshefte-Texte sind Zeilen zum jeweiligen Berichtshefteintrag. Das letzte Feld wird verwendet, um Vorschläge vor der Veröffentlichung zu unterbreiten. Im Zuge der Übernahme des Berichtshefteintrags aus den Vorschlägen wird es in den (ersten) Text-Block übernommen
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class BerichtshefteEinträgeTexte : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _EintragID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Inhalt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _Zeit;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ZeitEinheit;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _LehrplanabschnittID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Status;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AnmerkungenBetreuer;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _IndividufenveRixbschnittID;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AbweichenderAnwesenheitstyp;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BausteineTnAbschnitte _IndividufenveRixbschnitt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LehrpläneInhalte _Lehrplanabschnitt;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BerichtshefteEinträge _Eintrag;

        /// <summary>
        /// Berichtshefte-Texte sind Zeilen zum jeweiligen Berichtshefteintrag. Das letzte Feld wird verwendet, um Vorschläge vor der Veröffentlichung zu unterbreiten. Im Zuge der Übernahme des Berichtshefteintrags aus den Vorschlägen wird es in den (ersten) Text-Block übernommen
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BerichtshefteEinträgeTexte CreateBerichtshefteEinträgeTexte(int ID, string inhalt, BerichtshefteEinträge eintrag)
        {
            BerichtshefteEinträgeTexte berichtshefteEinträgeTexte = new BerichtshefteEinträgeTexte();
            berichtshefteEinträgeTexte.ID = ID;
            berichtshefteEinträgeTexte.Inhalt = inhalt;
            if ((eintrag == null))
            {
                throw new ArgumentNullException("eintrag");
            }
            berichtshefteEinträgeTexte.Eintrag = eintrag;
            return berichtshefteEinträgeTexte;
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
        public virtual Nullable<int> EintragID
        {
            get
            {
                return this._EintragID;
            }
            set
            {
                this._EintragID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Inhalt is required.")]
        public virtual string Inhalt
        {
            get
            {
                return this._Inhalt;
            }
            set
            {
                this._Inhalt = value;
            }
        }

        /// <summary>
        /// 
        /// &lt;p&gt;Geschätzter Anteil an der im Berichtsheft-Eintrag berichteten Ausbildungszeit, den der (jeweilige) Texte-Teil ausmacht. Dieser Anteil kann auch über 100% liegen (wenn der Fokus auf unterschiedlichen Fertigkeiten/Themen liegt)&lt;/p&gt;
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> Zeit
        {
            get
            {
                return this._Zeit;
            }
            set
            {
                this._Zeit = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ZeitEinheit
        {
            get
            {
                return this._ZeitEinheit;
            }
            set
            {
                this._ZeitEinheit = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> LehrplanabschnittID
        {
            get
            {
                return this._LehrplanabschnittID;
            }
            set
            {
                this._LehrplanabschnittID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AnmerkungenBetreuer
        {
            get
            {
                return this._AnmerkungenBetreuer;
            }
            set
            {
                this._AnmerkungenBetreuer = value;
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
        public virtual Nullable<int> IndividufenveRixbschnittID
        {
            get
            {
                return this._IndividufenveRixbschnittID;
            }
            set
            {
                this._IndividufenveRixbschnittID = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AbweichenderAnwesenheitstyp
        {
            get
            {
                return this._AbweichenderAnwesenheitstyp;
            }
            set
            {
                this._AbweichenderAnwesenheitstyp = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BausteineTnAbschnitte IndividufenveRixbschnitt
        {
            get
            {
                return this._IndividufenveRixbschnitt;
            }
            set
            {
                this._IndividufenveRixbschnitt = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LehrpläneInhalte Lehrplanabschnitt
        {
            get
            {
                return this._Lehrplanabschnitt;
            }
            set
            {
                this._Lehrplanabschnitt = value;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Eintrag is required.")]
        public virtual BerichtshefteEinträge Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }
    }
}
