#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Microsoft.OData.Client;
    
    /// <summary>
    /// There are no comments for Products in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Products : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Products object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="productcategories">Initial value of Productcategories.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Products CreateProducts(int ID, Productcategories productcategories)
        {
            Products products = new Products();
            products.ID = ID;
            if ((productcategories == null))
            {
                throw new System.ArgumentNullException("productcategories");
            }
            products.Productcategories = productcategories;
            return products;
        }
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for DescriptionEn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DescriptionEn
        {
            get
            {
                return this._DescriptionEn;
            }
            set
            {
                this._DescriptionEn = value;
            }
        }
        /// <summary>
        /// There are no comments for Features in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Features
        {
            get
            {
                return this._Features;
            }
            set
            {
                this._Features = value;
            }
        }
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "ID is required.")]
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
        /// There are no comments for Image in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual byte[] Image
        {
            get
            {
                return this._Image;
            }
            set
            {
                this._Image = value;
            }
        }
        /// <summary>
        /// There are no comments for InShopVisible in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> InShopVisible
        {
            get
            {
                return this._InShopVisible;
            }
            set
            {
                this._InShopVisible = value;
            }
        }
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        /// <summary>
        /// There are no comments for NameEn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string NameEn
        {
            get
            {
                return this._NameEn;
            }
            set
            {
                this._NameEn = value;
            }
        }
        /// <summary>
        /// There are no comments for Price in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<decimal> Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
            }
        }
        /// <summary>
        /// There are no comments for ProductcategoryId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ProductcategoryId
        {
            get
            {
                return this._ProductcategoryId;
            }
            set
            {
                this._ProductcategoryId = value;
            }
        }
        /// <summary>
        /// There are no comments for Productcategories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Productcategories is required.")]
        public virtual Productcategories Productcategories
        {
            get
            {
                return this._Productcategories;
            }
            set
            {
                this._Productcategories = value;
            }
        }
        /// <summary>
        /// There are no comments for ShopCartContent in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ShopCartContent> ShopCartContent
        {
            get
            {
                return this._ShopCartContent;
            }
            set
            {
                this._ShopCartContent = value;
            }
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DescriptionEn;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Features;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private byte[] _Image;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _InShopVisible;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NameEn;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<decimal> _Price;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ProductcategoryId;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Productcategories _Productcategories;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ShopCartContent> _ShopCartContent = new System.Collections.ObjectModel.Collection<ShopCartContent>();
    }
    /// <summary>
    /// The class representing the query for Produktbilder.
    /// </summary>
    public class ProduktbilderSingle : Microsoft.OData.Client.DataServiceQuerySingle<Produktbilder>
    {
        /// <summary>
        /// Initialize a new ProduktbilderSingle object.
        /// </summary>
        public ProduktbilderSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new ProduktbilderSingle object.
        /// </summary>
        public ProduktbilderSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new ProduktbilderSingle object.
        /// </summary>
        public ProduktbilderSingle(DataServiceQuerySingle<Produktbilder> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Produkt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle Produkt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null))
                {
                    this._Produkt = new ProdukteSingle(this.Context, GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }



        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _Produkt;
    }
    /// <summary>
    /// There are no comments for Produktbilder in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Produktbilder : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Produktbilder object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="pictureData">Initial value of PictureData.</param>
        /// <param name="produkt">Initial value of Produkt.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Produktbilder CreateProduktbilder(int ID, byte[] pictureData, Produkte produkt)
        {
            Produktbilder produktbilder = new Produktbilder();
            produktbilder.ID = ID;
            produktbilder.PictureData = pictureData;
            if ((produkt == null))
            {
                throw new System.ArgumentNullException("produkt");
            }
            produktbilder.Produkt = produkt;
            return produktbilder;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "ID is required.")]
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
        /// There are no comments for ProduktID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> ProduktID
        {
            get
            {
                return this._ProduktID;
            }
            set
            {
                this._ProduktID = value;
            }
        }
        /// <summary>
        /// There are no comments for PictureData in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "PictureData is required.")]
        public virtual byte[] PictureData
        {
            get
            {
                return this._PictureData;
            }
            set
            {
                this._PictureData = value;
            }
        }
        /// <summary>
        /// There are no comments for Text in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this._Text = value;
            }
        }
        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Produkt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Produkt is required.")]
        public virtual Produkte Produkt
        {
            get
            {
                return this._Produkt;
            }
            set
            {
                this._Produkt = value;
            }
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _ProduktID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private byte[] _PictureData;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Text;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;
    }
    /// <summary>
    /// The class representing the query for Produkte.
    /// </summary>
    public class ProdukteSingle : Microsoft.OData.Client.DataServiceQuerySingle<Produkte>
    {
        /// <summary>
        /// Initialize a new ProdukteSingle object.
        /// </summary>
        public ProdukteSingle(DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new ProdukteSingle object.
        /// </summary>
        public ProdukteSingle(DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new ProdukteSingle object.
        /// </summary>
        public ProdukteSingle(DataServiceQuerySingle<Produkte> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Angebote in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Angebote> Angebote
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Angebote == null))
                {
                    this._Angebote = Context.CreateQuery<Angebote>(GetPath("Angebote"));
                }
                return this._Angebote;
            }
        }
        /// <summary>
        /// There are no comments for AuftraegeFk in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AuftraegeFk
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeFk == null))
                {
                    this._AuftraegeFk = Context.CreateQuery<Auftraege>(GetPath("AuftraegeFk"));
                }
                return this._AuftraegeFk;
            }
        }
        /// <summary>
        /// There are no comments for AuftraegeMae in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AuftraegeMae
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeMae == null))
                {
                    this._AuftraegeMae = Context.CreateQuery<Auftraege>(GetPath("AuftraegeMae"));
                }
                return this._AuftraegeMae;
            }
        }
        /// <summary>
        /// There are no comments for AuftraegeMkp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AuftraegeMkp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeMkp == null))
                {
                    this._AuftraegeMkp = Context.CreateQuery<Auftraege>(GetPath("AuftraegeMkp"));
                }
                return this._AuftraegeMkp;
            }
        }
        /// <summary>
        /// There are no comments for AuftraegeVz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AuftraegeVz
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeVz == null))
                {
                    this._AuftraegeVz = Context.CreateQuery<Auftraege>(GetPath("AuftraegeVz"));
                }
                return this._AuftraegeVz;
            }
        }
        /// <summary>
        /// There are no comments for Auftraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> Auftraege
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftraege == null))
                {
                    this._Auftraege = Context.CreateQuery<Auftraege>(GetPath("Auftraege"));
                }
                return this._Auftraege;
            }
        }
        /// <summary>
        /// There are no comments for Kontingente in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontingente> Kontingente
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontingente == null))
                {
                    this._Kontingente = Context.CreateQuery<Kontingente>(GetPath("Kontingente"));
                }
                return this._Kontingente;
            }
        }
        /// <summary>
        /// There are no comments for Produktbilder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Produktbilder> Produktbilder
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produktbilder == null))
                {
                    this._Produktbilder = Context.CreateQuery<Produktbilder>(GetPath("Produktbilder"));
                }
                return this._Produktbilder;
            }
        }
        /// <summary>
        /// There are no comments for OriginalProdukt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle OriginalProdukt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._OriginalProdukt == null))
                {
                    this._OriginalProdukt = new ProdukteSingle(this.Context, GetPath("OriginalProdukt"));
                }
                return this._OriginalProdukt;
            }
        }
        /// <summary>
        /// There are no comments for ProduktÄnderungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Produkte> ProduktÄnderungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ProduktÄnderungen == null))
                {
                    this._ProduktÄnderungen = Context.CreateQuery<Produkte>(GetPath("ProduktÄnderungen"));
                }
                return this._ProduktÄnderungen;
            }
        }
        /// <summary>
        /// There are no comments for Produktgruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProduktgruppenSingle Produktgruppe
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produktgruppe == null))
                {
                    this._Produktgruppe = new ProduktgruppenSingle(this.Context, GetPath("Produktgruppe"));
                }
                return this._Produktgruppe;
            }
        }
        /// <summary>
        /// There are no comments for Ressourcen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> Ressourcen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcen == null))
                {
                    this._Ressourcen = Context.CreateQuery<Ressourcen>(GetPath("Ressourcen"));
                }
                return this._Ressourcen;
            }
        }
        /// <summary>
        /// There are no comments for Ressourcenarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcenarten> Ressourcenarten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcenarten == null))
                {
                    this._Ressourcenarten = Context.CreateQuery<Ressourcenarten>(GetPath("Ressourcenarten"));
                }
                return this._Ressourcenarten;
            }
        }
        /// <summary>
        /// There are no comments for Rechnungspositionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Rechnungspositionen> Rechnungspositionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rechnungspositionen == null))
                {
                    this._Rechnungspositionen = Context.CreateQuery<Rechnungspositionen>(GetPath("Rechnungspositionen"));
                }
                return this._Rechnungspositionen;
            }
        }
        /// <summary>
        /// There are no comments for Steuerart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SteuerartenSingle Steuerart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Steuerart == null))
                {
                    this._Steuerart = new SteuerartenSingle(this.Context, GetPath("Steuerart"));
                }
                return this._Steuerart;
            }
        }
        /// <summary>
        /// There are no comments for Leistungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Leistungen> Leistungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungen == null))
                {
                    this._Leistungen = Context.CreateQuery<Leistungen>(GetPath("Leistungen"));
                }
                return this._Leistungen;
            }
        }
        /// <summary>
        /// There are no comments for Unterrichte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichte> Unterrichte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichte == null))
                {
                    this._Unterrichte = Context.CreateQuery<Unterrichte>(GetPath("Unterrichte"));
                }
                return this._Unterrichte;
            }
        }
        /// <summary>
        /// There are no comments for Verträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Verträge> Verträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verträge == null))
                {
                    this._Verträge = Context.CreateQuery<Verträge>(GetPath("Verträge"));
                }
                return this._Verträge;
            }
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Angebote> _Angebote;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AuftraegeFk;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AuftraegeMae;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AuftraegeMkp;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AuftraegeVz;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _Auftraege;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Kontingente> _Kontingente;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Produktbilder> _Produktbilder;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _OriginalProdukt;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Produkte> _ProduktÄnderungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProduktgruppenSingle _Produktgruppe;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _Ressourcen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcenarten> _Ressourcenarten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Rechnungspositionen> _Rechnungspositionen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SteuerartenSingle _Steuerart;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Leistungen> _Leistungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichte> _Unterrichte;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Verträge> _Verträge;
    }
}
#pragma warning restore 1591
