/*
 * Represents a query that addresses exactly one SchuldatenBase on the service, so callers can walk
 * from it to related single entities without loading the record first. The constructors only pass
 * context, path or an existing query on to DataServiceQuerySingle. Each navigation getter builds a
 * child query below this query's path on first access and caches it.
 */
namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Client-Seinte Typisierung der Single OData-Resource für SchuldatenBase
    /// </summary>
    public class SchuldatenBaseSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenBase>
    {
        /// <summary>
        /// Cached child query for the Institut navigation; it is created on first access to
        /// Institut and reused afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Institut;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchulabschluesseSingle _Schulabschluss;

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBaseSingle-Objekt.
        /// </summary>
        public SchuldatenBaseSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            :
                base(context, path)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBaseSingle-Objekt.
        /// </summary>
        public SchuldatenBaseSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            :
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBaseSingle-Objekt.
        /// </summary>
        public SchuldatenBaseSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenBase> query)
            :
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Institut
        {
            get
            {
                // A query that ends in a non-composable function cannot have further segments
                // appended, so navigation fails with NotSupportedException before any path is
                // built.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Lazy creation: the first access builds a KontakteSingle whose path is this
                // query's path extended by "Institut". Later accesses return the same instance and
                // share its state.
                if ((this._Institut == null))
                {
                    this._Institut = new KontakteSingle(this.Context, this.GetPath("Institut"));
                }
                return this._Institut;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchulabschluesseSingle Schulabschluss
        {
            get
            {
                // Same guard as for Institut; it throws on every access while IsComposable is
                // false, even if a child query was cached earlier.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schulabschluss == null))
                {
                    // Extends this query's path with the segment "Schulabschluss" and shares this
                    // query's context.
                    this._Schulabschluss = new SchulabschluesseSingle(this.Context, this.GetPath("Schulabschluss"));
                }
                return this._Schulabschluss;
            }
        }
    }
}
