/*
 * Represents a query that addresses exactly one SendeaufträgePositionen and offers navigation to
 * its parent send job. It follows the pattern of the other single queries: constructors pass
 * through, and the getter checks composability before lazily building a cached child query.
 */
namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Client-Seinte Typisierung der Single OData-Resource für SendeauftragePositionen
    /// </summary>
    public class SendeaufträgePositionenSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<SendeaufträgePositionen>
    {
        /// <summary>
        /// Cached parent query; it is created on the first access to Sendeauftrag.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SendeaufträgeSingle _Sendeauftrag;

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgePositionenSingle-Objekt.
        /// </summary>
        public SendeaufträgePositionenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            :
                base(context, path)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgePositionenSingle-Objekt.
        /// </summary>
        public SendeaufträgePositionenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            :
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Instanziieren Sie ein neues SendeaufträgePositionenSingle-Objekt.
        /// </summary>
        public SendeaufträgePositionenSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<SendeaufträgePositionen> query)
            :
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SendeaufträgeSingle Sendeauftrag
        {
            get
            {
                // Non-composable queries cannot take a further path segment, so the getter throws
                // NotSupportedException.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Sendeauftrag == null))
                {
                    // Builds a SendeaufträgeSingle for this query's path extended by
                    // "Sendeauftrag". Through its Positionen, that query can lead back to the
                    // collection containing this position.
                    this._Sendeauftrag = new SendeaufträgeSingle(this.Context, this.GetPath("Sendeauftrag"));
                }
                return this._Sendeauftrag;
            }
        }
    }
}
