namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.VorgangsfilterReg in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VorgangsfilterReg : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new VorgangsfilterReg object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VorgangsfilterReg CreateVorgangsfilterReg(int ID, int vorgangsfilterID, int vorgängeID, Vorgangsfilter vorgangsfilter, Vorgänge vorgänge)
        {
            VorgangsfilterReg vorgangsfilterReg = new VorgangsfilterReg();
            vorgangsfilterReg.ID = ID;
            vorgangsfilterReg.VorgangsfilterID = vorgangsfilterID;
            vorgangsfilterReg.VorgängeID = vorgängeID;
            if ((vorgangsfilter == null))
            {
                throw new System.ArgumentNullException("vorgangsfilter");
            }
            vorgangsfilterReg.Vorgangsfilter = vorgangsfilter;
            if ((vorgänge == null))
            {
                throw new System.ArgumentNullException("vorgänge");
            }
            vorgangsfilterReg.Vorgänge = vorgänge;
            return vorgangsfilterReg;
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VorgangsfilterID;
        /// <summary>
        /// There are no comments for Property VorgangsfilterID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="VorgangsfilterID is required.")]
        public virtual int VorgangsfilterID
        {
            get
            {
                return this._VorgangsfilterID;
            }
            set
            {
                this._VorgangsfilterID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VorgängeID;
        /// <summary>
        /// There are no comments for Property VorgängeID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="VorgängeID is required.")]
        public virtual int VorgängeID
        {
            get
            {
                return this._VorgängeID;
            }
            set
            {
                this._VorgängeID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vorgangsfilter _Vorgangsfilter;
        /// <summary>
        /// There are no comments for Vorgangsfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vorgangsfilter is required.")]
        public virtual Vorgangsfilter Vorgangsfilter
        {
            get
            {
                return this._Vorgangsfilter;
            }
            set
            {
                this._Vorgangsfilter = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vorgänge _Vorgänge;
        /// <summary>
        /// There are no comments for Vorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vorgänge is required.")]
        public virtual Vorgänge Vorgänge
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
    }

    /// <summary>
    /// Class to represent queries producing a single result of ns1.VorgangsfilterReg while representing the query path.
    /// </summary>
    public class VorgangsfilterRegSingle : Microsoft.OData.Client.DataServiceQuerySingle<VorgangsfilterReg>
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgangsfilterSingle _Vorgangsfilter;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeSingle _Vorgänge;

        /// <summary>
        /// Initialize a new VorgangsfilterRegSingle object.
        /// </summary>
        public VorgangsfilterRegSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VorgangsfilterRegSingle object.
        /// </summary>
        public VorgangsfilterRegSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VorgangsfilterRegSingle object.
        /// </summary>
        public VorgangsfilterRegSingle(Microsoft.OData.Client.DataServiceQuerySingle<VorgangsfilterReg> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgangsfilterSingle Vorgangsfilter
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgangsfilter == null))
                {
                    this._Vorgangsfilter = new VorgangsfilterSingle(this.Context, this.GetPath("Vorgangsfilter"));
                }
                return this._Vorgangsfilter;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgängeSingle Vorgänge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgänge == null))
                {
                    this._Vorgänge = new VorgängeSingle(this.Context, this.GetPath("Vorgänge"));
                }
                return this._Vorgänge;
            }
        }
    }
}
