namespace Raldero.connect.core.Clients
{
    public class VorgängeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Vorgänge>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgänge> _FilterfelderVorgänge;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgangsfilterReg> _VorgangsfilterReg;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PriletraVerträgeDatenbankenSingle _PriletraDatenbank;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressenSingle _Kundenadresse;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Kunde;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitarbeiterSingle _Zuständigkeit;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _KundeAnsprechpartner;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KbDokumenteVorgänge> _KbDokumente;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> _Arbeitsschritte;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeKontaktartenSingle _Kontaktart;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeOutlookConversations> _OutlookConversations;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeStatusSingle _Status;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeStatuswechselGründeSingle _Statuswechselgrund;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> _Wiedervorlagen;
        
        /// <summary>
        /// Initialize a new VorgängeSingle object.
        /// </summary>
        public VorgängeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new VorgängeSingle object.
        /// </summary>
        public VorgängeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new VorgängeSingle object.
        /// </summary>
        public VorgängeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Vorgänge> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgänge> FilterfelderVorgänge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderVorgänge == null))
                {
                    this._FilterfelderVorgänge = this.Context.CreateQuery<FilterfelderVorgänge>(GetPath("FilterfelderVorgänge"));
                }
                return this._FilterfelderVorgänge;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgangsfilterReg> VorgangsfilterReg
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgangsfilterReg == null))
                {
                    this._VorgangsfilterReg = this.Context.CreateQuery<VorgangsfilterReg>(GetPath("VorgangsfilterReg"));
                }
                return this._VorgangsfilterReg;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PriletraVerträgeDatenbankenSingle PriletraDatenbank
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraDatenbank == null))
                {
                    this._PriletraDatenbank = new PriletraVerträgeDatenbankenSingle(this.Context, GetPath("PriletraDatenbank"));
                }
                return this._PriletraDatenbank;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAdressenSingle Kundenadresse
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kundenadresse == null))
                {
                    this._Kundenadresse = new FirmenAdressenSingle(this.Context, GetPath("Kundenadresse"));
                }
                return this._Kundenadresse;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Kunde
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kunde == null))
                {
                    this._Kunde = new FirmenBaseSingle(this.Context, GetPath("Kunde"));
                }
                return this._Kunde;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitarbeiterSingle Zuständigkeit
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zuständigkeit == null))
                {
                    this._Zuständigkeit = new MitarbeiterSingle(this.Context, GetPath("Zuständigkeit"));
                }
                return this._Zuständigkeit;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle KundeAnsprechpartner
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KundeAnsprechpartner == null))
                {
                    this._KundeAnsprechpartner = new PersonenBaseSingle(this.Context, GetPath("KundeAnsprechpartner"));
                }
                return this._KundeAnsprechpartner;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KbDokumenteVorgänge> KbDokumente
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KbDokumente == null))
                {
                    this._KbDokumente = this.Context.CreateQuery<KbDokumenteVorgänge>(GetPath("KbDokumente"));
                }
                return this._KbDokumente;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> Arbeitsschritte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Arbeitsschritte == null))
                {
                    this._Arbeitsschritte = this.Context.CreateQuery<VorgängeArbeitsschritte>(GetPath("Arbeitsschritte"));
                }
                return this._Arbeitsschritte;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgängeKontaktartenSingle Kontaktart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontaktart == null))
                {
                    this._Kontaktart = new VorgängeKontaktartenSingle(this.Context, GetPath("Kontaktart"));
                }
                return this._Kontaktart;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeOutlookConversations> OutlookConversations
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._OutlookConversations == null))
                {
                    this._OutlookConversations = this.Context.CreateQuery<VorgängeOutlookConversations>(GetPath("OutlookConversations"));
                }
                return this._OutlookConversations;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgängeStatusSingle Status
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Status == null))
                {
                    this._Status = new VorgängeStatusSingle(this.Context, GetPath("Status"));
                }
                return this._Status;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgängeStatuswechselGründeSingle Statuswechselgrund
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Statuswechselgrund == null))
                {
                    this._Statuswechselgrund = new VorgängeStatuswechselGründeSingle(this.Context, GetPath("Statuswechselgrund"));
                }
                return this._Statuswechselgrund;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> Wiedervorlagen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Wiedervorlagen == null))
                {
                    this._Wiedervorlagen = this.Context.CreateQuery<VorgängeWiedervorlage>(GetPath("Wiedervorlagen"));
                }
                return this._Wiedervorlagen;
            }
        }
    }
}
