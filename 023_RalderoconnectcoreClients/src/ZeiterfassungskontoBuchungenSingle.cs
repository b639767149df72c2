/*
 * Wraps a query for one ZeiterfassungskontoBuchungen entity and offers its Art and Konto links as
 * single-entity queries on the same DataServiceContext. Both navigation properties refuse to work
 * on a non-composable query, and otherwise build their target once from this query's path and
 * cache it. Their targets are ZeiterfassungsartenSingle and ZeiterfassungskontenSingle, so
 * navigation can continue from them. For example, a caller can go from a booking to its Konto and
 * on to that Konto's Buchungen.
 */
namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for ZeiterfassungskontoBuchung in the schema.
    /// </summary>
    public class ZeiterfassungskontoBuchungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<ZeiterfassungskontoBuchungen>
    {
        /// <summary>
        /// Initialize a new ZeiterfassungskontoBuchungenSingle object.
        /// </summary>
        public ZeiterfassungskontoBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungskontoBuchungenSingle object.
        /// </summary>
        public ZeiterfassungskontoBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungskontoBuchungenSingle object.
        /// </summary>
        public ZeiterfassungskontoBuchungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<ZeiterfassungskontoBuchungen> query)
            : base(query)
        {
        }
        /// <summary>
        /// These caches fill lazily, and after the first read each holds the query object its
        /// property hands out.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeiterfassungsartenSingle _Art;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeiterfassungskontenSingle _Konto;
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeiterfassungsartenSingle Art
        {
            get
            {
                // A non-composable query throws NotSupportedException here on every read, before
                // the cache is consulted.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Art == null))
                {
                    // The segment Art is appended to this query's path, and the resulting
                    // ZeiterfassungsartenSingle shares this.Context.
                    this._Art = new ZeiterfassungsartenSingle(this.Context, this.GetPath("Art"));
                }
                return this._Art;
            }
        }
        /// <summary>
        /// There are no comments for Konto in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeiterfassungskontenSingle Konto
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Konto == null))
                {
                    // Konto follows the same pattern, so reading Konto twice returns the same
                    // ZeiterfassungskontenSingle instance.
                    this._Konto = new ZeiterfassungskontenSingle(this.Context, this.GetPath("Konto"));
                }
                return this._Konto;
            }
        }
    }
}
