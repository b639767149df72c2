/*
 * Describes a named calendar with a base color, owned by a resource and linked back to it through
 * a navigation property.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;


namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class ResourcesCalendar : CommonEntityBase
    {
        public ResourcesCalendar()
        {
        }

        [DataMember]
        [System.ComponentModel.DataAnnotations.Key]
        public string ID { get; set; }
        [DataMember]
        public string OwningResourceID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string BaseColor { get; set; }
        /// <summary>
        /// Hidden from property grids, and reference tracking on the contract lets a resource and
        /// its calendar refer to each other without duplication.
        /// </summary>
        [DataMember, Browsable(false)]
        public virtual Resources Resource { get; set; }
    }

}
