namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// Class representing a single value singleton or the target of a containment navigation property of the DataRoot.Priletra.TeilnehmerConnext.TeilnehmerMaßnahmedaten element bound to a query
    /// </summary>
    public class TeilnehmerMaßnahmedatenSingle : Microsoft.OData.Client.DataServiceQuerySingle<TeilnehmerMaßnahmedaten> {
        
        #region Fields
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        #endregion
        
        #region Query Composition Constructors
        /// <summary>
        /// Constructs a new single value wrapper for the specified request path query.
        /// </summary>
        /// <param name="context">The context in which to create the request query.</param>
        /// <param name="path">The request for the single value wrapper.</param>
        public TeilnehmerMaßnahmedatenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
        base(context, path) {
        }
        
        /// <summary>
        /// Constructs a new single value wrapper for the specified request path query.
        /// </summary>
        /// <param name="context">The context in which to create the request query.</param>
        /// <param name="path">The request for the single value wrapper.</param>
        /// <param name="isComposable">Indicates whether the query can compose query options.</param>
        public TeilnehmerMaßnahmedatenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
        base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Constructs a new single value wrapper for the specified query.
        /// </summary>
        /// <param name="query">The query to wrap.</param>
        public TeilnehmerMaßnahmedatenSingle(Microsoft.OData.Client.DataServiceQuerySingle<TeilnehmerMaßnahmedaten> query) : 
        base(query) {
        }
        #endregion
        #region Complex Properties Wrappers
        /// <summary>
        /// Complex property wrapper class for Priletra.TeilnehmerMaßnahmedaten.Teilnahmeverlauf
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        #endregion
    }
}
