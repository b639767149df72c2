/*
 * Wraps a state code for XML and resolves it to a display name through a shared static lookup
 * table.
 */
namespace Raldero.bamf.inge.Data {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public partial class Staat {

        private string codeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        /// <summary>
        /// Read-only, so XmlSerializer skips it. For example, "005" parses to 5 and returns
        /// States[5] if that key exists; null, non-numeric or unknown codes return code itself.
        /// </summary>
        public string Name {
            get {
                if (int.TryParse(code, out int codeNumber) && States.ContainsKey(codeNumber)) {
                    return States[codeNumber];
                }
                return code;
            }
        }

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// Shared by all instances and empty at start, so Name returns the raw code until entries
        /// are added.
        /// </summary>
        public static Dictionary<int, string> States = new Dictionary<int, string>();
    }
}
