/*
 * Declares a serializable resource record keyed by a string ID, holding a name and a list of
 * calendar entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>Resources entity class.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Resources : CommonEntityBase
    {
        /// <summary>Initializes a new instance.</summary>
        public Resources()
        {
            // Starts the calendar list empty so a new instance can take entries without a null
            // check.
            Calendar = [];
        }

        [DataMember()]
        [Key()]
        public string ID { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public virtual List<ResourcesCalendar> Calendar { get; set; }
    }
}
