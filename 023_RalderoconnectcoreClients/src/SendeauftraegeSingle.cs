/*
 * Represents a query that addresses exactly one Sendeaufträge, with navigation to its owning
 * Mandant and to its Positionen. Mandant yields a single-entity query, and Positionen yields a
 * collection query made by the context. Both getters check composability, then build their child
 * query once and cache it.
 */
namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Client-Seinte Typisierung der Single OData-Resource für Sendeaufträge
    /// </summary>
    public class SendeaufträgeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Sendeaufträge>
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        /// <summary>
        /// Collection query rather than a Single, because Positionen is a to-many navigation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<SendeaufträgePositionen> _Positionen;

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgeSingle-Objekt.
        /// </summary>
        public SendeaufträgeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            :
                base(context, path)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgeSingle-Objekt.
        /// </summary>
        public SendeaufträgeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            :
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgeSingle-Objekt.
        /// </summary>
        public SendeaufträgeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<Sendeaufträge> query)
            :
                base(query)
        {
        }

        /// <summary>
        /// To-one navigation that returns a MandantenSingle below this query's path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }

        /// <summary>
        /// Returned query can be filtered or enumerated; until then, no request is sent by this
        /// getter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<SendeaufträgePositionen> Positionen
        {
            get
            {
                // The check runs before the cache lookup, so a cached query is never handed out
                // while this query is not composable.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Positionen == null))
                {
                    // Context.CreateQuery builds a collection query for the path of this query
                    // extended by "Positionen", for example Sendeaufträge(3) plus that segment.
                    this._Positionen = this.Context.CreateQuery<SendeaufträgePositionen>(this.GetPath("Positionen"));
                }
                return this._Positionen;
            }
        }
    }
}
