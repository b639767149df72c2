/*
 * Represents one filled-in form of a ProfilingTn entry, created from a ProfilingVorlagenFormulare
 * template form. It holds the ProfilingTnErgebnisse1 ratings and ProfilingTnWerte values entered
 * on it. Its EnhancedProps view is parsed from the inherited Eigenschaften string into
 * ProfilingTnFormulareEnhancedProperties and cached until that string's hash changes.
 */
using Priletra.life.data.EnhancedProperties;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingTnFormulare : EntryBase, ISupportsEnhancedProperties<ProfilingTnFormulareEnhancedProperties>
    {

        /// <summary>
        /// Both child lists start empty so ratings and values can be added to a new form directly.
        /// </summary>
        public ProfilingTnFormulare()
        {
            Ergebnisse = new List<ProfilingTnErgebnisse1>();
            this.ProfilingTnWerte = new List<ProfilingTnWerte>();
        }

        #region Properties (ISupportsEnhancedProperties)

        [NotMapped()]
        int lastPropsStringHash = 0;
        [NotMapped()]
        ProfilingTnFormulareEnhancedProperties enhPropsCache = null;

        [NotMapped()]
        public ProfilingTnFormulareEnhancedProperties EnhancedProps
        {
            get
            {
                // Reparses only when the Eigenschaften hash differs from the stored one, with -1
                // for null. The initial 0 therefore forces a parse on the first read even when the
                // string is null.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // The stored hash is updated only after this parse, so an exception here
                    // leaves the cache stale and the next read tries again.
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingTnFormulareEnhancedProperties>(this);
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public int ProfilvorlageFormularID { get; set; }

        /// <summary>
        /// Nullable here, unlike Bezeichnung on ProfilingTn and on the template forms.
        /// </summary>
        [DataMember]
        public string? Bezeichnung { get; set; }

        [DataMember]
        public long ProfilTnID { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingTn ProfilTn { get; set; }

        [DataMember]
        public virtual List<ProfilingTnErgebnisse1> Ergebnisse { get; set; }

        [DataMember]
        public virtual List<ProfilingTnWerte> ProfilingTnWerte { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingVorlagenFormulare ProfilvorlageFormular { get; set; }

        #endregion
    }
}
