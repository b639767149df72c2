/*
 * Typed single-entity query for Fachverbände. Its three constructors pass a context and path, an
 * optional composability flag, or an existing query straight to DataServiceQuerySingle, and add no
 * navigation members.
 */
namespace Raldero.connect.core.Clients
{
    public class FachverbändeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Fachverbände>
    {
        public FachverbändeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        public FachverbändeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        public FachverbändeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Fachverbände> query) : 
                base(query)
        {
        }
    }
}
