#pragma warning disable 1591
namespace Raldero.connect.core.Clients
{
    public class MandantenBgRegistrationSingle : Microsoft.OData.Client.DataServiceQuerySingle<MandantenBgRegistration>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mitgliedsdaten;

        public MandantenBgRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public MandantenBgRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public MandantenBgRegistrationSingle(Microsoft.OData.Client.DataServiceQuerySingle<MandantenBgRegistration> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mitgliedsdaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedsdaten == null))
                {
                    this._Mitgliedsdaten = new MandantenSingle(this.Context, this.GetPath("Mitgliedsdaten"));
                }
                return this._Mitgliedsdaten;
            }
        }
    }
    /// <summary>
    /// There are no comments for MandantenBgRegistration in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MandantenBgRegistration : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MitgliedsdatenID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstHauptbieter;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Anteil;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mitgliedsdaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MandantenBgRegistration CreateMandantenBgRegistration(int ID, Mandanten mandant, Mandanten mitgliedsdaten)
        {
            MandantenBgRegistration mandantenBgRegistration = new MandantenBgRegistration();
            mandantenBgRegistration.ID = ID;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            mandantenBgRegistration.Mandant = mandant;
            if ((mitgliedsdaten == null))
            {
                throw new System.ArgumentNullException("mitgliedsdaten");
            }
            mandantenBgRegistration.Mitgliedsdaten = mitgliedsdaten;
            return mandantenBgRegistration;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID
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
        /// <summary>
        /// There are no comments for Property MitgliedsdatenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MitgliedsdatenID
        {
            get
            {
                return this._MitgliedsdatenID;
            }
            set
            {
                this._MitgliedsdatenID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IstHauptbieter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstHauptbieter
        {
            get
            {
                return this._IstHauptbieter;
            }
            set
            {
                this._IstHauptbieter = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Anteil in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Anteil
        {
            get
            {
                return this._Anteil;
            }
            set
            {
                this._Anteil = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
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
        /// <summary>
        /// There are no comments for Mitgliedsdaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mitgliedsdaten is required.")]
        public virtual Mandanten Mitgliedsdaten
        {
            get
            {
                return this._Mitgliedsdaten;
            }
            set
            {
                this._Mitgliedsdaten = value;
            }
        }
    }
    public class MassnahmeergebnisseSingle : Microsoft.OData.Client.DataServiceQuerySingle<Massnahmeergebnisse>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BeendigungsgruendeSingle _Beendigungsgrund;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerbleibsgruendeSingle _Verbleibsgrund;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Kontakt;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufsStufenSingle _TeilnahmeverlaufAbschnitt;
        
        public MassnahmeergebnisseSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public MassnahmeergebnisseSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public MassnahmeergebnisseSingle(Microsoft.OData.Client.DataServiceQuerySingle<Massnahmeergebnisse> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BeendigungsgruendeSingle Beendigungsgrund
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Beendigungsgrund == null))
                {
                    this._Beendigungsgrund = new BeendigungsgruendeSingle(this.Context, this.GetPath("Beendigungsgrund"));
                }
                return this._Beendigungsgrund;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VerbleibsgruendeSingle Verbleibsgrund
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verbleibsgrund == null))
                {
                    this._Verbleibsgrund = new VerbleibsgruendeSingle(this.Context, this.GetPath("Verbleibsgrund"));
                }
                return this._Verbleibsgrund;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Kontakt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null))
                {
                    this._Kontakt = new KontakteSingle(this.Context, this.GetPath("Kontakt"));
                }
                return this._Kontakt;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufsStufenSingle TeilnahmeverlaufAbschnitt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnahmeverlaufAbschnitt == null))
                {
                    this._TeilnahmeverlaufAbschnitt = new TeilnahmeverlaufsStufenSingle(this.Context, this.GetPath("TeilnahmeverlaufAbschnitt"));
                }
                return this._TeilnahmeverlaufAbschnitt;
            }
        }
    }
}
#pragma warning restore 1591
