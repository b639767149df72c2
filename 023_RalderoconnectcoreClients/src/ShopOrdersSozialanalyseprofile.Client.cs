namespace Raldero.connect.core.Clients {

    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class ShopOrders : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Created;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _GrossPrice;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressCity;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressCompany;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressCountry;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressFirstname;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressLastname;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressPostalCode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressState;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InvoiceAddressStreet;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Language;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _NetPrice;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PaymentMethode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalPayerContactPhone;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalPayerID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalPayerMessage;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalState;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalToken;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PayPalTransactionID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressCity;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressCompany;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressCountry;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressFirstname;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressLastname;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressPostalCode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressState;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingAddressStreet;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _ShippingPrice;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _State;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _TaxPercent;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _TaxPrice;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ShopOrders CreateShopOrders(int ID, string invoiceAddressCity, string invoiceAddressCountry, string invoiceAddressFirstname, string invoiceAddressLastname, string invoiceAddressPostalCode, string invoiceAddressStreet, string shippingAddressCity, string shippingAddressCountry, string shippingAddressFirstname, string shippingAddressLastname, string shippingAddressPostalCode, string shippingAddressStreet) {
            ShopOrders shopOrders = new ShopOrders();
            shopOrders.ID = ID;
            shopOrders.InvoiceAddressCity = invoiceAddressCity;
            shopOrders.InvoiceAddressCountry = invoiceAddressCountry;
            shopOrders.InvoiceAddressFirstname = invoiceAddressFirstname;
            shopOrders.InvoiceAddressLastname = invoiceAddressLastname;
            shopOrders.InvoiceAddressPostalCode = invoiceAddressPostalCode;
            shopOrders.InvoiceAddressStreet = invoiceAddressStreet;
            shopOrders.ShippingAddressCity = shippingAddressCity;
            shopOrders.ShippingAddressCountry = shippingAddressCountry;
            shopOrders.ShippingAddressFirstname = shippingAddressFirstname;
            shopOrders.ShippingAddressLastname = shippingAddressLastname;
            shopOrders.ShippingAddressPostalCode = shippingAddressPostalCode;
            shopOrders.ShippingAddressStreet = shippingAddressStreet;
            return shopOrders;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Created {
            get {
                return this._Created;
            }
            set {
                this._Created = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> GrossPrice {
            get {
                return this._GrossPrice;
            }
            set {
                this._GrossPrice = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressCity is required.")]
        public virtual string InvoiceAddressCity {
            get {
                return this._InvoiceAddressCity;
            }
            set {
                this._InvoiceAddressCity = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string InvoiceAddressCompany {
            get {
                return this._InvoiceAddressCompany;
            }
            set {
                this._InvoiceAddressCompany = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressCountry is required.")]
        public virtual string InvoiceAddressCountry {
            get {
                return this._InvoiceAddressCountry;
            }
            set {
                this._InvoiceAddressCountry = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressFirstname is required.")]
        public virtual string InvoiceAddressFirstname {
            get {
                return this._InvoiceAddressFirstname;
            }
            set {
                this._InvoiceAddressFirstname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressLastname is required.")]
        public virtual string InvoiceAddressLastname {
            get {
                return this._InvoiceAddressLastname;
            }
            set {
                this._InvoiceAddressLastname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressPostalCode is required.")]
        public virtual string InvoiceAddressPostalCode {
            get {
                return this._InvoiceAddressPostalCode;
            }
            set {
                this._InvoiceAddressPostalCode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string InvoiceAddressState {
            get {
                return this._InvoiceAddressState;
            }
            set {
                this._InvoiceAddressState = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="InvoiceAddressStreet is required.")]
        public virtual string InvoiceAddressStreet {
            get {
                return this._InvoiceAddressStreet;
            }
            set {
                this._InvoiceAddressStreet = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Language {
            get {
                return this._Language;
            }
            set {
                this._Language = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> NetPrice {
            get {
                return this._NetPrice;
            }
            set {
                this._NetPrice = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PaymentMethode {
            get {
                return this._PaymentMethode;
            }
            set {
                this._PaymentMethode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalPayerContactPhone {
            get {
                return this._PayPalPayerContactPhone;
            }
            set {
                this._PayPalPayerContactPhone = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalPayerID {
            get {
                return this._PayPalPayerID;
            }
            set {
                this._PayPalPayerID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalPayerMessage {
            get {
                return this._PayPalPayerMessage;
            }
            set {
                this._PayPalPayerMessage = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalState {
            get {
                return this._PayPalState;
            }
            set {
                this._PayPalState = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalToken {
            get {
                return this._PayPalToken;
            }
            set {
                this._PayPalToken = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PayPalTransactionID {
            get {
                return this._PayPalTransactionID;
            }
            set {
                this._PayPalTransactionID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressCity is required.")]
        public virtual string ShippingAddressCity {
            get {
                return this._ShippingAddressCity;
            }
            set {
                this._ShippingAddressCity = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ShippingAddressCompany {
            get {
                return this._ShippingAddressCompany;
            }
            set {
                this._ShippingAddressCompany = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressCountry is required.")]
        public virtual string ShippingAddressCountry {
            get {
                return this._ShippingAddressCountry;
            }
            set {
                this._ShippingAddressCountry = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressFirstname is required.")]
        public virtual string ShippingAddressFirstname {
            get {
                return this._ShippingAddressFirstname;
            }
            set {
                this._ShippingAddressFirstname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressLastname is required.")]
        public virtual string ShippingAddressLastname {
            get {
                return this._ShippingAddressLastname;
            }
            set {
                this._ShippingAddressLastname = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressPostalCode is required.")]
        public virtual string ShippingAddressPostalCode {
            get {
                return this._ShippingAddressPostalCode;
            }
            set {
                this._ShippingAddressPostalCode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ShippingAddressState {
            get {
                return this._ShippingAddressState;
            }
            set {
                this._ShippingAddressState = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ShippingAddressStreet is required.")]
        public virtual string ShippingAddressStreet {
            get {
                return this._ShippingAddressStreet;
            }
            set {
                this._ShippingAddressStreet = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> ShippingPrice {
            get {
                return this._ShippingPrice;
            }
            set {
                this._ShippingPrice = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> State {
            get {
                return this._State;
            }
            set {
                this._State = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> TaxPercent {
            get {
                return this._TaxPercent;
            }
            set {
                this._TaxPercent = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> TaxPrice {
            get {
                return this._TaxPrice;
            }
            set {
                this._TaxPrice = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ShopCarts> _ShopCarts = new System.Collections.ObjectModel.Collection<ShopCarts>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ShopCarts> ShopCarts {
            get {
                return this._ShopCarts;
            }
            set {
                this._ShopCarts = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ShopOrderPositions> _ShopOrderPositions = new System.Collections.ObjectModel.Collection<ShopOrderPositions>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ShopOrderPositions> ShopOrderPositions {
            get {
                return this._ShopOrderPositions;
            }
            set {
                this._ShopOrderPositions = value;
            }
        }
    }
    public partial class SozialanalyseprofileSingle : Microsoft.OData.Client.DataServiceQuerySingle<Sozialanalyseprofile> {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<SozialanalyseprofileBereiche> _Bereiche;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfile> _SozialanalyseTnProfile;

        public SozialanalyseprofileSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        public SozialanalyseprofileSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        public SozialanalyseprofileSingle(Microsoft.OData.Client.DataServiceQuerySingle<Sozialanalyseprofile> query) : 
                base(query) {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<SozialanalyseprofileBereiche> Bereiche {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bereiche == null)) {
                    this._Bereiche = this.Context.CreateQuery<SozialanalyseprofileBereiche>(this.GetPath("Bereiche"));
                }
                return this._Bereiche;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<SozialanalyseTnProfile> SozialanalyseTnProfile {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SozialanalyseTnProfile == null)) {
                    this._SozialanalyseTnProfile = this.Context.CreateQuery<SozialanalyseTnProfile>(this.GetPath("SozialanalyseTnProfile"));
                }
                return this._SozialanalyseTnProfile;
            }
        }
    }

    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Sozialanalyseprofile : Microsoft.OData.Client.BaseEntityType {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Sozialanalyseprofile CreateSozialanalyseprofile(int ID, string bezeichnung) {
            Sozialanalyseprofile sozialanalyseprofile = new Sozialanalyseprofile();
            sozialanalyseprofile.ID = ID;
            sozialanalyseprofile.Bezeichnung = bezeichnung;
            return sozialanalyseprofile;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung {
            get {
                return this._Beschreibung;
            }
            set {
                this._Beschreibung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SozialanalyseprofileBereiche> _Bereiche = new System.Collections.ObjectModel.Collection<SozialanalyseprofileBereiche>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SozialanalyseprofileBereiche> Bereiche {
            get {
                return this._Bereiche;
            }
            set {
                this._Bereiche = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SozialanalyseTnProfile> _SozialanalyseTnProfile = new System.Collections.ObjectModel.Collection<SozialanalyseTnProfile>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SozialanalyseTnProfile> SozialanalyseTnProfile {
            get {
                return this._SozialanalyseTnProfile;
            }
            set {
                this._SozialanalyseTnProfile = value;
            }
        }
    }
    public partial class SozialanalyseprofileBereicheSingle : Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseprofileBereiche> {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SozialanalyseprofileSingle _Profil;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<SozialanalyseprofileIndikatoren> _Indikatoren;

        public SozialanalyseprofileBereicheSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        public SozialanalyseprofileBereicheSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        public SozialanalyseprofileBereicheSingle(Microsoft.OData.Client.DataServiceQuerySingle<SozialanalyseprofileBereiche> query) : 
                base(query) {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SozialanalyseprofileSingle Profil {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profil == null)) {
                    this._Profil = new SozialanalyseprofileSingle(this.Context, this.GetPath("Profil"));
                }
                return this._Profil;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<SozialanalyseprofileIndikatoren> Indikatoren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Indikatoren == null)) {
                    this._Indikatoren = this.Context.CreateQuery<SozialanalyseprofileIndikatoren>(this.GetPath("Indikatoren"));
                }
                return this._Indikatoren;
            }
        }
    }
}
