/*
 * Represents a profiling entry for one Teilnahmeverlauf, based on a ProfilingVorlagen template,
 * and holds its ProfilingTnErgebnisse2 results and ProfilingTnFormulare forms. EnhancedProps
 * parses the inherited Eigenschaften string through PropertyManager into
 * ProfilingAnalysisEnhancedProperties. The result is cached until that string's hash changes, the
 * same scheme as in Produkte.
 */
using Priletra.life.data.EnhancedProperties;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingTn : EntryBase, ISupportsEnhancedProperties<ProfilingAnalysisEnhancedProperties>
    {

        /// <summary>
        /// Both lists start empty so results and forms can be attached to a new entry before it is
        /// saved.
        /// </summary>
        public ProfilingTn()
        {
            Ergebnisse = new List<ProfilingTnErgebnisse2>();
            FormulareTn = new List<ProfilingTnFormulare>();
        }

        #region Properties (ISupportsEnhancedProperties)

        [NotMapped()]
        int lastPropsStringHash = 0;
        [NotMapped()]
        ProfilingAnalysisEnhancedProperties enhPropsCache = null;

        [NotMapped()]
        public ProfilingAnalysisEnhancedProperties EnhancedProps
        {
            get
            {
                // -1 stands for a null Eigenschaften. Because the stored hash starts at 0, the
                // first read with a null string still parses.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // The hash is updated only after this call returns, so a failing parse is
                    // retried on the next read.
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingAnalysisEnhancedProperties>(this);
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public int TeilnahmeverlaufID { get; set; }

        [DataMember]
        public int ProfilvorlageID { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

        [DataMember]
        public virtual List<ProfilingTnErgebnisse2> Ergebnisse { get; set; }

        [DataMember]
        public virtual List<ProfilingTnFormulare> FormulareTn { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingVorlagen Profilvorlage { get; set; }

        #endregion
    }
}
