/*
 * Attribute that tags members with a KursnetKurstypen value plus the Display2Attribute texts. Each
 * constructor calls a shorter one and then sets one more base property. So Kurstyp is set first,
 * and Name, Description, ShortName, GroupName or Order follow along the chain.
 */
using System;
using Raldero.Enums;
using Raldero.Types.Attributes;

namespace Priletra.openQcat.Enumerations {
    /// <summary>
    /// AllowMultiple lets one member carry several of these attributes, for instance one per course
    /// type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class KurstypGroupAttribute: Display2Attribute {
        public KurstypGroupAttribute() {
        }

        public KurstypGroupAttribute(KursnetKurstypen Kurstyp): this() {
            this.Kurstyp = Kurstyp;
        }
        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name): this(Kurstyp) {
            base.Name = Name;
        }
        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name, int Order): this(Kurstyp, Name) {
            base.Order = Order;
        }

        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name, string Description): this(Kurstyp, Name) {
            base.Description = Description;
        }
        /// <summary>
        /// This overload goes through the Name-and-Description overload, so ShortName is the last
        /// value set.
        /// </summary>
        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name, string ShortName, string Description): this(Kurstyp, Name, Description) {
            base.ShortName = ShortName;
        }
        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name, string ShortName, string Description, string GroupName): this(Kurstyp, Name, ShortName, Description) {
            base.GroupName = GroupName;
        }
        public KurstypGroupAttribute(KursnetKurstypen Kurstyp, string Name, string ShortName, string Description, int Order): this(Kurstyp, Name, ShortName, Description) {
            base.Order = Order;
        }

        public KursnetKurstypen Kurstyp { get; set; }
    }
}
