/*
 * Represents a query that addresses exactly one SchuldatenBeruflich and offers navigation to its
 * Schuldaten, Institut and Schulabschluss. Because it derives from
 * DataServiceQuerySingle<SchuldatenBeruflich> and not from SchuldatenBaseSingle, it declares the
 * inherited navigations Institut and Schulabschluss again. Each getter checks composability, then
 * lazily builds and caches a child single query.
 */
namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Client-Seinte Typisierung der Single OData-Resource für SchuldatenBeruflich
    /// </summary>
    public class SchuldatenBeruflichSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenBeruflich>
    {
        /// <summary>
        /// Cached Schuldaten child query; it stays null until the Schuldaten getter runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchuldatenSingle _Schuldaten;
        /// <summary>
        /// Kept separately from any SchuldatenBaseSingle cache, because the two classes share no
        /// base below DataServiceQuerySingle.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Institut;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchulabschluesseSingle _Schulabschluss;

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBeruflichSingle-Objekt.
        /// </summary>
        public SchuldatenBeruflichSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            :
                base(context, path)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBeruflichSingle-Objekt.
        /// </summary>
        public SchuldatenBeruflichSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            :
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SchuldatenBeruflichSingle-Objekt.
        /// </summary>
        public SchuldatenBeruflichSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<SchuldatenBeruflich> query)
            :
                base(query)
        {
        }

        /// <summary>
        /// Navigation to the required Schuldaten entity, as a query that can be composed or
        /// executed further.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchuldatenSingle Schuldaten
        {
            get
            {
                // Throws NotSupportedException when this query cannot be extended, for example
                // after a non-composable function.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schuldaten == null))
                {
                    // Path example: with a query path such as SchuldatenBeruflich(7), GetPath
                    // yields that path followed by the segment "Schuldaten".
                    this._Schuldaten = new SchuldatenSingle(this.Context, this.GetPath("Schuldaten"));
                }
                return this._Schuldaten;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Institut
        {
            get
            {
                // This is the same check and caching pattern as in SchuldatenBaseSingle, repeated
                // here because the inheritance chains differ.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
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
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schulabschluss == null))
                {
                    // The first access creates the child query and stores it; every later access
                    // returns the stored object.
                    this._Schulabschluss = new SchulabschluesseSingle(this.Context, this.GetPath("Schulabschluss"));
                }
                return this._Schulabschluss;
            }
        }
    }
}
