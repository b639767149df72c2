namespace Raldero.connect.core.Clients {
    public partial class KrankenkassenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Krankenkassen> {
        /// <summary>
        /// Initialize a new KrankenkassenSingle object.
        /// </summary>
        public KrankenkassenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new KrankenkassenSingle object.
        /// </summary>
        public KrankenkassenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new KrankenkassenSingle object.
        /// </summary>
        public KrankenkassenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Krankenkassen> query) : 
                base(query) {
        }
    }
}
