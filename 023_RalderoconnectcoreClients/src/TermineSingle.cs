/*
 * Wraps an OData query that yields one Termine entity; with no navigation properties to add, it
 * only forwards its three constructors to DataServiceQuerySingle.
 */
namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for connect.Client.Termine in the schema.
    /// </summary>
    public class TermineSingle : Microsoft.OData.Client.DataServiceQuerySingle<Termine> {
        public TermineSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// isComposable goes to the base class, which exposes it as IsComposable.
        /// </summary>
        public TermineSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Builds from an existing single-entity query for Termine.
        /// </summary>
        public TermineSingle(Microsoft.OData.Client.DataServiceQuerySingle<Termine> query) : 
                base(query) {
        }
    }
}
