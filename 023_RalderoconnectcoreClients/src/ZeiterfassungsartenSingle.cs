/*
 * Represents a query that resolves to one Zeiterfassungsarten entity and lets callers walk from it
 * to related data without sending a request. Each navigation property first checks that the query
 * is composable. It then builds its target once, from the shared DataServiceContext and this
 * query's path extended by the navigation name, and caches it in a private field so repeated reads
 * return the same object. Mandant and Anwesenheitsschlüssel lead to further single-entity queries,
 * while Buchungen leads to a collection query.
 */
namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for Zeiterfassungsart in the schema.
    /// </summary>
    public class ZeiterfassungsartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Zeiterfassungsarten>
    {
        /// <summary>
        /// Initialize a new ZeiterfassungsartenSingle object.
        /// </summary>
        public ZeiterfassungsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungsartenSingle object.
        /// </summary>
        public ZeiterfassungsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungsartenSingle object.
        /// </summary>
        public ZeiterfassungsartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Zeiterfassungsarten> query)
            : base(query)
        {
        }
        /// <summary>
        /// These caches for the navigation queries stay null until their property is first read.
        /// From then on each holds the object returned on every later read, and nothing in the
        /// class resets it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ZeiterfassungskontoBuchungen> _Buchungen;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _Anwesenheitsschlüssel;
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                // A query whose IsComposable is false rejects every navigation with
                // NotSupportedException. The check comes first, so nothing is built or cached in
                // that case.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    // GetPath extends this query's path with the Mandant segment. The new
                    // MandantenSingle shares this.Context, so anything executed through it runs
                    // against the same context.
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ZeiterfassungskontoBuchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    // Buchungen is many-valued, so the context's CreateQuery yields a collection
                    // query rather than a Single-style wrapper. The result is cached like the
                    // single-entity navigations.
                    this._Buchungen = this.Context.CreateQuery<ZeiterfassungskontoBuchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        /// <summary>
        /// There are no comments for Anwesenheitsschlüssel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle Anwesenheitsschlüssel
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Anwesenheitsschlüssel == null))
                {
                    // The path segment is the umlaut name Anwesenheitsschlüssel, while the wrapper
                    // type is AnwesenheitsschluesselSingle. The segment string has to match the
                    // service's navigation name, not the C# type name.
                    this._Anwesenheitsschlüssel = new AnwesenheitsschluesselSingle(this.Context, this.GetPath("Anwesenheitsschlüssel"));
                }
                return this._Anwesenheitsschlüssel;
            }
        }
    }
}
