namespace Raldero.connect.core.Clients
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Microsoft.OData.Client;
    
    
    /// <summary>
    /// Class to represent the navigation path to an unique element in the model under VorgängeStatus
    /// </summary>
    public class VorgängeStatusSingle : DataServiceQuerySingle<VorgängeStatus>
    {
        /// <summary>
        /// Initializes a new <see cref="VorgängeStatusSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        public VorgängeStatusSingle(DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeStatusSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        /// <param name="isComposable">A value indicating whether the new query can be further composed.</param>
        public VorgängeStatusSingle(DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeStatusSingle"/> class.
        /// </summary>
        /// <param name="query">The original <see cref="DataServiceQuery"/> from which to clone the execution parameters.</param>
        public VorgängeStatusSingle(DataServiceQuerySingle<VorgängeStatus> query)
            : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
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
        
        /// <summary>
        /// There are no comments for Vorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<Vorgänge> Vorgänge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgänge == null))
                {
                    this._Vorgänge = this.Context.CreateQuery<Vorgänge>(this.GetPath("Vorgänge"));
                }
                return this._Vorgänge;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<Vorgänge> _Vorgänge;
    }
    
    /// <summary>
    /// There are no comments for Cysania.Core.DataModel.Vorgänge.Status in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class VorgängeStatus : BaseEntityType
    {
        /// <summary>
        /// Create a new VorgängeStatus object.
        /// </summary>
        /// <param name="id">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VorgängeStatus CreateVorgängeStatus(int ID, string bezeichnung, Mandanten mandant)
        {
            VorgängeStatus vorgängeStatus = new VorgängeStatus();
            vorgängeStatus.ID = ID;
            vorgängeStatus.Bezeichnung = bezeichnung;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            vorgängeStatus.Mandant = mandant;
            return vorgängeStatus;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Mandant is required.")]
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Vorgänge> Vorgänge
        {
            get
            {
                return this._Vorgänge;
            }
            set
            {
                this._Vorgänge = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Vorgänge> _Vorgänge = new System.Collections.ObjectModel.Collection<Vorgänge>();
    }
}
