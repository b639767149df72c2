namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.Vorgangsfilter in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Vorgangsfilter : FilterCategoriesBase
    {
        /// <summary>
        /// Create a new Vorgangsfilter object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Vorgangsfilter CreateVorgangsfilter(int ID, string bezeichnung, TechDatenType techDaten)
        {
            Vorgangsfilter vorgangsfilter = new Vorgangsfilter();
            vorgangsfilter.ID = ID;
            vorgangsfilter.Bezeichnung = bezeichnung;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            vorgangsfilter.TechDaten = techDaten;
            return vorgangsfilter;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VorgangsfilterReg> _VorgangsfilterReg = new System.Collections.ObjectModel.Collection<VorgangsfilterReg>();
        /// <summary>
        /// There are no comments for VorgangsfilterReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VorgangsfilterReg> VorgangsfilterReg
        {
            get
            {
                return this._VorgangsfilterReg;
            }
            set
            {
                this._VorgangsfilterReg = value;
            }
        }
    }

    /// <summary>
    /// Class to represent queries producing a single result of ns1.Vorgangsfilter while representing the query path.
    /// </summary>
    public class VorgangsfilterSingle : Microsoft.OData.Client.DataServiceQuerySingle<Vorgangsfilter>
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VorgangsfilterReg> _VorgangsfilterReg;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.FilterfelderGruppen> _FilterfelderGruppen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        /// <summary>
        /// Initialize a new VorgangsfilterSingle object.
        /// </summary>
        public VorgangsfilterSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VorgangsfilterSingle object.
        /// </summary>
        public VorgangsfilterSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VorgangsfilterSingle object.
        /// </summary>
        public VorgangsfilterSingle(Microsoft.OData.Client.DataServiceQuerySingle<Vorgangsfilter> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VorgangsfilterReg> VorgangsfilterReg
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgangsfilterReg == null))
                {
                    this._VorgangsfilterReg = this.Context.CreateQuery<Raldero.connect.core.Clients.VorgangsfilterReg>(this.GetPath("VorgangsfilterReg"));
                }
                return this._VorgangsfilterReg;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.FilterfelderGruppen> FilterfelderGruppen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderGruppen == null))
                {
                    this._FilterfelderGruppen = this.Context.CreateQuery<Raldero.connect.core.Clients.FilterfelderGruppen>(this.GetPath("FilterfelderGruppen"));
                }
                return this._FilterfelderGruppen;
            }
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
    }
}
