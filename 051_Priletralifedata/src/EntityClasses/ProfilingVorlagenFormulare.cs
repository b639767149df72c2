/*
 * Represents one form inside a ProfilingVorlagen template, linked by ProfilvorlageID. It holds its
 * ProfilingVorlagenFormulareIndikatoren entries and lists the ProfilingTnFormulare forms that
 * refer to it. EnhancedProps turns the Eigenschaften string into
 * ProfilingVorlagenFormulareEnhancedProperties through PropertyManager and keeps that result until
 * the string's hash changes.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingVorlagenFormulare : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProfilingVorlagenFormulareEnhancedProperties>
    {

        /// <summary>
        /// Both lists start empty so indicators and filled-in forms can be attached to a new
        /// template form without a null check.
        /// </summary>
        public ProfilingVorlagenFormulare()
        {
            FormulareTn = new List<ProfilingTnFormulare>();
            Indikatoren = new List<ProfilingVorlagenFormulareIndikatoren>();
        }

        #region Properties (ISupportsEnhancedProperties)

        [NotMapped()]
        int lastPropsStringHash = 0;
        [NotMapped()]
        ProfilingVorlagenFormulareEnhancedProperties enhPropsCache = null;

        [NotMapped()]
        public ProfilingVorlagenFormulareEnhancedProperties EnhancedProps
        {
            get
            {
                // Reparses only on a hash change. Reads with an unchanged Eigenschaften return the
                // same cached instance, and the first read always parses because 0 never equals -1
                // for a null string.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingVorlagenFormulareEnhancedProperties>(this);
                    // Set after the parse, so a failed parse does not mark the current string as
                    // already handled.
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Non-nullable, unlike MandantID on ProfilingVorlagen, so this link always carries a
        /// value.
        /// </summary>
        [DataMember]
        public int ProfilvorlageID { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        public TechDatenType? TechDaten { get; set; }

        [DataMember]
        public virtual List<ProfilingTnFormulare> FormulareTn { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingVorlagen Profilvorlage { get; set; }

        [DataMember]
        public virtual List<ProfilingVorlagenFormulareIndikatoren> Indikatoren { get; set; }

        #endregion
    }
}
