/*
 * Represents the assignment of a quantity of a resource to a source identified by QuelleID and
 * QuelleArt. Each assignment has planned and actual time spans, status fields, recurrence info and
 * a label. Its Eigenschaften string holds enhanced properties, which EnhancedProps parses through
 * PropertyManager and caches until the string changes, using two unmapped private fields as the
 * cache state. The entity is importable under a fixed name and category.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;


namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class RessourcenZuweisung : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<RessourcenZuweisungEnhancedProperties>, ISupportsEnhancedProperties, IImportable
    {
        /// <summary>
        /// Hash of Eigenschaften at the last parse, with -1 standing for null; starting at 0 means
        /// the first read normally triggers a parse.
        /// </summary>
        [NotMapped]
        private int lastPropsStringHash = 0;
        [NotMapped]
        private RessourcenZuweisungEnhancedProperties enhPropsCache;

        public RessourcenZuweisung()
        {
        }

        [NotMapped]
        public string ImportName => "Ressourcen (Zuweisungen)";
        [NotMapped]
        public string ImportCategory => "Organisation";

        /// <summary>
        /// Enhanced properties
        /// </summary>
        [NotMapped]
        public RessourcenZuweisungEnhancedProperties EnhancedProps
        {
            get
            {
                // The current hash, or -1 for null, is compared with the stored one. Replacing
                // Eigenschaften with different text makes the next read parse again, while
                // repeated reads of unchanged text reuse the cached object.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    enhPropsCache = PropertyManager.GetEnhancedProperties<RessourcenZuweisungEnhancedProperties>(this);
                    // Recorded only after the parse, so if GetEnhancedProperties throws, the old
                    // hash stays and the next read tries again.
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
        [DataMember]
        public int QuelleID { get; set; }
        [DataMember]
        public int QuelleArt { get; set; }
        /// <summary>
        /// A double here, whereas the availability count is an int?.
        /// </summary>
        [DataMember]
        public double Anzahl { get; set; }
        [DataMember]
        public int? RessourceID { get; set; }
        [DataMember]
        public ZeitraumType ZeitraumGeplant { get; set; }
        [DataMember]
        public ZeitraumType ZeitraumReal { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Bemerkungen { get; set; }
        [DataMember]
        public TechDatenType TechDaten { get; set; }
        [DataMember]
        public DateTime StatusZeit { get; set; }
        [DataMember]
        public int StatusState { get; set; }
        [DataMember]
        public int ServerStatus { get; set; }
        [DataMember]
        public DateTime? ServerStatusZeit { get; set; }
        [DataMember]
        public string ServerHinweis { get; set; }
        [DataMember]
        public string WiederholungsInfo { get; set; }
        [DataMember]
        public string Bezeichnung { get; set; }
        [DataMember, Browsable(false)]
        public virtual Ressourcen Ressource { get; set; }
    }

}
