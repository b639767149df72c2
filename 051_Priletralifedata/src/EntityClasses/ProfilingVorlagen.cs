/*
 * Represents a profiling template, optionally tied to a Mandanten record. Its Formulare,
 * Kompetenzen and Punkte lists define the template, and its ProfilingTn list holds the profiling
 * entries that refer to it. The Eigenschaften string is parsed via PropertyManager into
 * ProfilingVorlagenEnhancedProperties, and the result is cached until that string's hash changes.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingVorlagen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProfilingVorlagenEnhancedProperties>, ISupportOptionalClientReference
    {

        /// <summary>
        /// All four lists start empty so a new template can be assembled in memory before saving.
        /// </summary>
        public ProfilingVorlagen()
        {
            this.ProfilingTn = new List<ProfilingTn>();
            this.Formulare = new List<ProfilingVorlagenFormulare>();
            this.Kompetenzen = new List<ProfilingVorlagenKompetenzen>();
            this.Punkte = new List<ProfilingVorlagenPunkte>();
        }

        #region Properties (ISupportsEnhancedProperties)

        [NotMapped()]
        int lastPropsStringHash = 0;
        [NotMapped()]
        ProfilingVorlagenEnhancedProperties enhPropsCache = null;

        [NotMapped()]
        public ProfilingVorlagenEnhancedProperties EnhancedProps
        {
            get
            {
                // Same hash check as in the other entities: -1 marks a null Eigenschaften, and the
                // initial 0 forces a parse on the first read.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // The hash is stored after the parse, so a parse that throws leaves the old
                    // hash in place and is retried on the next read.
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingVorlagenEnhancedProperties>(this);
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw text behind EnhancedProps. Assigning a string with a different hash makes the next
        /// EnhancedProps read reparse it.
        /// </summary>
        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        [Key]
        public int ID { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        public bool Aufrunden { get; set; }

        [DataMember]
        public TechDatenType? TechDaten { get; set; }

        /// <summary>
        /// Nullable, so a template can exist without a Mandant; Mandant is the matching navigation.
        /// </summary>
        [DataMember]
        public int? MandantID { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Mandanten? Mandant { get; set; }

        [DataMember]
        public virtual List<ProfilingTn> ProfilingTn { get; set; }

        [DataMember]
        public virtual List<ProfilingVorlagenFormulare> Formulare { get; set; }

        [DataMember]
        public virtual List<ProfilingVorlagenKompetenzen> Kompetenzen { get; set; }

        [DataMember]
        public virtual List<ProfilingVorlagenPunkte> Punkte { get; set; }

        #endregion
    }
}
