/*
 * Defines a resource type that may reference a Mandanten row and a product, may name a parent type
 * through ElternRessourcenartId, and holds lists of filter fields and resources. Enhanced
 * properties stored in Eigenschaften are parsed through PropertyManager and cached by string hash,
 * the same way as for resource assignments. The constructor creates empty lists, so a new instance
 * can be filled straight away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Ressourcenarten : CommonEntityBase, 
        ISupportTechDaten, 
        ISupportsEnhancedProperties<ResourceTypeEnhancedProperties>, 
        ISupportsEnhancedProperties, 
        ISupportOptionalClientReference, 
        ISupportClientReference<int?>
    {
        [NotMapped]
        private int lastPropsStringHash = 0;
        [NotMapped]
        private ResourceTypeEnhancedProperties enhPropsCache;

        /// <summary>
        /// Both collections start empty rather than null, so callers can add items without a null
        /// check.
        /// </summary>
        public Ressourcenarten()
        {
            Filterfelder = new List<FilterfelderRessourcenarten>();
            Ressourcen = new List<Ressourcen>();
        }

        /// <summary>
        /// Enhanced properties
        /// </summary>
        [NotMapped]
        public ResourceTypeEnhancedProperties EnhancedProps
        {
            get
            {
                // Parses again only when the hash of Eigenschaften (or -1 for null) differs from
                // the last one; lastPropsStringHash starting at 0 makes the first read parse in
                // the usual case.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ResourceTypeEnhancedProperties>(this);
                    lastPropsStringHash = (Eigenschaften?.GetHashCode() ?? -1);
                }
                return enhPropsCache;
            }
        }

        [DataMember]
        public string Eigenschaften { get; set; }
        [DataMember]
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Nullable, which matches the int? in ISupportClientReference&lt;int?&gt;, so a type need
        /// not belong to any Mandanten row.
        /// </summary>
        [DataMember]
        public int? MandantID { get; set; }
        [DataMember]
        public int? InternEnumID { get; set; }
        [DataMember]
        public string Bezeichnung { get; set; }
        [DataMember]
        public string Beschreibung { get; set; }
        [DataMember]
        public TechDatenType TechDaten { get; set; }
        [DataMember]
        public int? ElternRessourcenartId { get; set; }
        [DataMember]
        public int? ProduktId { get; set; }
        [DataMember]
        public virtual List<FilterfelderRessourcenarten> Filterfelder { get; set; }
        [DataMember, Browsable(false)]
        public virtual Mandanten Mandant { get; set; }
        [DataMember, Browsable(false)]
        public virtual Produkte Produkt { get; set; }
        [DataMember]
        public virtual List<Ressourcen> Ressourcen { get; set; }
    }

}
