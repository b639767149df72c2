using System.Reflection;

namespace Priletra.life
{
    /// <summary>
    /// Eigctshaft-Objekt und seine Parameter für Berichtsparameter
    /// </summary>
    public class PropertyItem
    {
        /// <summary>
        /// Eigchaft Info
        /// </summary>
        public PropertyInfo Propinfo;
        /// <summary>
        /// Parameter
        /// </summary>
        public object[] Parameter;
    }
}
