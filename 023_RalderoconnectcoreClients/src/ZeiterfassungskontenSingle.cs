/*
 * Describes a query for one Zeiterfassungskonten entity and exposes its links to a person, a
 * Teilnahmeverlauf and the Buchungen as further queries on the same DataServiceContext. Each
 * navigation property refuses to run on a non-composable query. Otherwise it lazily creates its
 * target from this query's path plus the navigation name and caches it for later reads. These
 * properties send no request; they only assemble query objects that the caller executes later.
 */
namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for Zeiterfassungskonto in the schema.
    /// </summary>
    public class ZeiterfassungskontenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Zeiterfassungskonten>
    {
        /// <summary>
        /// Initialize a new ZeiterfassungskontenSingle object.
        /// </summary>
        public ZeiterfassungskontenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungskontenSingle object.
        /// </summary>
        public ZeiterfassungskontenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new ZeiterfassungskontenSingle object.
        /// </summary>
        public ZeiterfassungskontenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Zeiterfassungskonten> query)
            : base(query)
        {
        }
        /// <summary>
        /// Each cached navigation starts null and is filled on the first read of its property. The
        /// class never resets it, so the first query object built is the one returned from then on.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ZeiterfassungskontoBuchungen> _Buchungen;
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                // A query constructed with isComposable false throws NotSupportedException here,
                // before any object is created or cached.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    // The new query extends this query's path with the Person segment and shares
                    // this.Context. It is typed as PersonenBaseSingle to match the PersonenBase
                    // reference on the entity.
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    // This is built the same way as Person, under the Teilnahmeverlauf segment.
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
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
                    // Buchungen is many-valued, so the context's CreateQuery supplies a collection
                    // query rather than a Single-style wrapper.
                    this._Buchungen = this.Context.CreateQuery<ZeiterfassungskontoBuchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
    }
}
