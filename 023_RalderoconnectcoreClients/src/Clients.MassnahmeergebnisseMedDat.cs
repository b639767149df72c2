#pragma warning disable 1591

namespace Raldero.connect.core.Clients {
    public class MaßnahmeergebnisseWeitereEntwicklungSingle : Microsoft.OData.Client.DataServiceQuerySingle<MaßnahmeergebnisseWeitereEntwicklung>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BeendigungsgruendeSingle _Beendigungsgrund;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerbleibsgruendeSingle _Verbleibsgrund;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        
        public MaßnahmeergebnisseWeitereEntwicklungSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public MaßnahmeergebnisseWeitereEntwicklungSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public MaßnahmeergebnisseWeitereEntwicklungSingle(Microsoft.OData.Client.DataServiceQuerySingle<MaßnahmeergebnisseWeitereEntwicklung> query) : 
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
                    this._Beendigungsgrund = new BeendigungsgruendeSingle(this.Context, GetPath("Beendigungsgrund"));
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
                    this._Verbleibsgrund = new VerbleibsgruendeSingle(this.Context, GetPath("Verbleibsgrund"));
                }
                return this._Verbleibsgrund;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Kontakt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null))
                {
                    this._Kontakt = new FirmenBaseSingle(this.Context, GetPath("Kontakt"));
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
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    }
}

namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for Priletra.connect.core.MaßnahmeergebnisseWeitereEntwicklung in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MaßnahmeergebnisseWeitereEntwicklung : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PostVermittlungsstatus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PostVermittlungBemerkung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _GültigAb;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _MassnahmzielErreicht;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Vermittlungsart;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _VermittlungBegruendung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _VermittlungDatum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KontaktID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _VermittlungWirksamAb;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AussagenVermittlungsfaehigkeit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AussagenVerbleib;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Taetigkeit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VerbleibsgrundID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BeendigungsgrundID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<Ausbildungsform> _VermittlungAusbildungsform;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<VermittlungArbeitszeitform> _VermittlungArbeitszeitform;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _VermittlungAuftragstyp;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BeendigungsgrundText;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _VerbleibsgrundText;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Bool1;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Bool2;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Bool3;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _String1;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _String2;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _String3;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Beendigungsgruende _Beendigungsgrund;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Verbleibsgruende _Verbleibsgrund;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        /// <summary>
        /// Create a new Priletra.connect.core.MaßnahmeergebnisseWeitereEntwicklung entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MaßnahmeergebnisseWeitereEntwicklung CreateMaßnahmeergebnisseWeitereEntwicklung(int ID, TechDatenType techDaten, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf)
        {
            MaßnahmeergebnisseWeitereEntwicklung maßnahmeergebnisseWeitereEntwicklung = new MaßnahmeergebnisseWeitereEntwicklung();
            maßnahmeergebnisseWeitereEntwicklung.ID = ID;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            maßnahmeergebnisseWeitereEntwicklung.TechDaten = techDaten;
            maßnahmeergebnisseWeitereEntwicklung.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            maßnahmeergebnisseWeitereEntwicklung.Teilnahmeverlauf = teilnahmeverlauf;
            return maßnahmeergebnisseWeitereEntwicklung;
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
        /// There are no comments for Property PostVermittlungsstatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PostVermittlungsstatus
        {
            get
            {
                return this._PostVermittlungsstatus;
            }
            set
            {
                this._PostVermittlungsstatus = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property PostVermittlungBemerkung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PostVermittlungBemerkung
        {
            get
            {
                return this._PostVermittlungBemerkung;
            }
            set
            {
                this._PostVermittlungBemerkung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property GültigAb in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> GültigAb
        {
            get
            {
                return this._GültigAb;
            }
            set
            {
                this._GültigAb = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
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
        
        /// <summary>
        /// There are no comments for Property MassnahmzielErreicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> MassnahmzielErreicht
        {
            get
            {
                return this._MassnahmzielErreicht;
            }
            set
            {
                this._MassnahmzielErreicht = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Vermittlungsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Vermittlungsart
        {
            get
            {
                return this._Vermittlungsart;
            }
            set
            {
                this._Vermittlungsart = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungBegruendung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string VermittlungBegruendung
        {
            get
            {
                return this._VermittlungBegruendung;
            }
            set
            {
                this._VermittlungBegruendung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungDatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> VermittlungDatum
        {
            get
            {
                return this._VermittlungDatum;
            }
            set
            {
                this._VermittlungDatum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KontaktID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontaktID
        {
            get
            {
                return this._KontaktID;
            }
            set
            {
                this._KontaktID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungWirksamAb in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> VermittlungWirksamAb
        {
            get
            {
                return this._VermittlungWirksamAb;
            }
            set
            {
                this._VermittlungWirksamAb = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AussagenVermittlungsfaehigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AussagenVermittlungsfaehigkeit
        {
            get
            {
                return this._AussagenVermittlungsfaehigkeit;
            }
            set
            {
                this._AussagenVermittlungsfaehigkeit = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property AussagenVerbleib in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AussagenVerbleib
        {
            get
            {
                return this._AussagenVerbleib;
            }
            set
            {
                this._AussagenVerbleib = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Taetigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Taetigkeit
        {
            get
            {
                return this._Taetigkeit;
            }
            set
            {
                this._Taetigkeit = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VerbleibsgrundID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VerbleibsgrundID
        {
            get
            {
                return this._VerbleibsgrundID;
            }
            set
            {
                this._VerbleibsgrundID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BeendigungsgrundID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BeendigungsgrundID
        {
            get
            {
                return this._BeendigungsgrundID;
            }
            set
            {
                this._BeendigungsgrundID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungAusbildungsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<Ausbildungsform> VermittlungAusbildungsform
        {
            get
            {
                return this._VermittlungAusbildungsform;
            }
            set
            {
                this._VermittlungAusbildungsform = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungArbeitszeitform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<VermittlungArbeitszeitform> VermittlungArbeitszeitform
        {
            get
            {
                return this._VermittlungArbeitszeitform;
            }
            set
            {
                this._VermittlungArbeitszeitform = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VermittlungAuftragstyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string VermittlungAuftragstyp
        {
            get
            {
                return this._VermittlungAuftragstyp;
            }
            set
            {
                this._VermittlungAuftragstyp = value;
            }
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
        /// There are no comments for Property BeendigungsgrundText in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BeendigungsgrundText
        {
            get
            {
                return this._BeendigungsgrundText;
            }
            set
            {
                this._BeendigungsgrundText = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property VerbleibsgrundText in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string VerbleibsgrundText
        {
            get
            {
                return this._VerbleibsgrundText;
            }
            set
            {
                this._VerbleibsgrundText = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bool1 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Bool1
        {
            get
            {
                return this._Bool1;
            }
            set
            {
                this._Bool1 = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bool2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Bool2
        {
            get
            {
                return this._Bool2;
            }
            set
            {
                this._Bool2 = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bool3 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Bool3
        {
            get
            {
                return this._Bool3;
            }
            set
            {
                this._Bool3 = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property String1 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string String1
        {
            get
            {
                return this._String1;
            }
            set
            {
                this._String1 = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property String2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string String2
        {
            get
            {
                return this._String2;
            }
            set
            {
                this._String2 = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property String3 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string String3
        {
            get
            {
                return this._String3;
            }
            set
            {
                this._String3 = value;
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
        /// There are no comments for Property Beendigungsgrund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Beendigungsgruende Beendigungsgrund
        {
            get
            {
                return this._Beendigungsgrund;
            }
            set
            {
                this._Beendigungsgrund = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Verbleibsgrund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Verbleibsgruende Verbleibsgrund
        {
            get
            {
                return this._Verbleibsgrund;
            }
            set
            {
                this._Verbleibsgrund = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Kontakt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase Kontakt
        {
            get
            {
                return this._Kontakt;
            }
            set
            {
                this._Kontakt = value;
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

namespace Raldero.connect.core.Clients {
    public class MedDatSingle : Microsoft.OData.Client.DataServiceQuerySingle<MedDat>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatDiagnosen> _Diagnosen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatImpfungen> _Impfungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatMedikation> _Medikation;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> _Untersuchungen;
        
        public MedDatSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public MedDatSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public MedDatSingle(Microsoft.OData.Client.DataServiceQuerySingle<MedDat> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new PersonenBaseSingle(this.Context, GetPath("Person"));
                }
                return this._Person;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatDiagnosen> Diagnosen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Diagnosen == null))
                {
                    this._Diagnosen = this.Context.CreateQuery<MedDatDiagnosen>(GetPath("Diagnosen"));
                }
                return this._Diagnosen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatImpfungen> Impfungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Impfungen == null))
                {
                    this._Impfungen = this.Context.CreateQuery<MedDatImpfungen>(GetPath("Impfungen"));
                }
                return this._Impfungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatMedikation> Medikation
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Medikation == null))
                {
                    this._Medikation = this.Context.CreateQuery<MedDatMedikation>(GetPath("Medikation"));
                }
                return this._Medikation;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> Untersuchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Untersuchungen == null))
                {
                    this._Untersuchungen = this.Context.CreateQuery<MedDatUntersuchungen>(GetPath("Untersuchungen"));
                }
                return this._Untersuchungen;
            }
        }
    }
}

#pragma warning restore 1591
