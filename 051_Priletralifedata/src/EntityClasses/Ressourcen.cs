/*
 * Defines a persisted, data-contract-serializable resource record with optional debtor, creditor,
 * product and parent ids, their navigation properties and child collections, and offers it for
 * import under a fixed name and category. The Eigenschaften string backs EnhancedProps, which
 * lazily gets a ResourceEnhancedProperties object from PropertyManager and caches it. The cache is
 * keyed by the string's hash code, so a read after the string changes yields a rebuilt object
 * without any explicit invalidation. Both cache fields are marked NotMapped and carry no
 * DataMember, so the data contract leaves them out.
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
    /// <summary>Ressourcen entity class.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Ressourcen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ResourceEnhancedProperties>, IImportable
    {
        /// <summary>Represents the lastPropsStringHash field.</summary>
        [NotMapped]
        private int lastPropsStringHash;
        /// <summary>Represents the enhPropsCache field.</summary>
        [NotMapped]
        private ResourceEnhancedProperties enhPropsCache;


        /// <summary>Initializes a new instance.</summary>
        public Ressourcen()
        {
            // Starts all three child collections empty so a freshly created resource can receive
            // entries without null checks.
            FilterfelderEinträge = [];
            Verfügbarkeiten = [];
            Zuweisung = [];
        }

        /// <summary>Gets the name of the import.</summary>
        [NotMapped()]
        public string ImportName => "Ressourcen";

        /// <summary>Gets the category of the import.</summary>
        [NotMapped()]
        public string ImportCategory => "Organisation";

        /// <summary>
        /// Read-only view computed from Eigenschaften; assigning Eigenschaften is the way to change
        /// what it returns.
        /// </summary>
        [NotMapped]
        public ResourceEnhancedProperties EnhancedProps
        {
            get
            {
                // Compares the stored hash with the current string's hash, using -1 for a null
                // string, and rebuilds only on a mismatch; two reads with no change in between
                // reuse the same object.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // Builds the object before the hash is stored, so if this call throws, the old
                    // key stays and the next read tries again.
                    enhPropsCache = PropertyManager.GetEnhancedProperties<ResourceEnhancedProperties>(this);
                    // Records the key the cache now matches; for example, with Eigenschaften null
                    // the stored key becomes -1 and later reads skip rebuilding until a string is
                    // assigned.
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }

                // Returns the shared cached instance, so callers that keep it see a stale object
                // once Eigenschaften changes.
                return enhPropsCache;
            }
        }

        [DataMember()]
        public string Eigenschaften { get; set; }

        [DataMember()]
        [Key()]
        public int ID { get; set; }

        [DataMember()]
        public int RessourcenartID { get; set; }

        [DataMember()]
        public int? ElternRessourceID { get; set; }

        [DataMember()]
        public string Bezeichnung { get; set; }

        [DataMember()]
        public string Kürzel { get; set; }

        [DataMember()]
        public string BeschreibungKurz { get; set; }

        [DataMember()]
        public string BeschreibungLang { get; set; }

        [DataMember()]
        public int VerfügbarkeitsmodusStandard { get; set; }

        [DataMember()]
        public int AnzahlStandard { get; set; }

        [DataMember()]
        public int? KreditorFirmaID { get; set; }

        [DataMember()]
        public int? KreditorPersonID { get; set; }

        [DataMember()]
        public int? DebitorFirmaID { get; set; }

        [DataMember()]
        public int? DebitorPersonID { get; set; }

        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        [DataMember()]
        public int? DebitorAnsprechpartnerID { get; set; }

        [DataMember()]
        public int? KreditorAnsprechpartnerID { get; set; }

        [DataMember()]
        public int? ProduktId { get; set; }

        [DataMember()]
        public virtual List<FilterfelderRessourcenEinträge> FilterfelderEinträge { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual FirmenBase DebitorFirma { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual FirmenBase KreditorFirma { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase DebitorAnsprechpartner { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase DebitorPerson { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase KreditorAnsprechpartner { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase KreditorPerson { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual Produkte Produkt { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual Ressourcenarten Ressourcenart { get; set; }

        [DataMember()]
        public virtual List<RessourcenVerfügbarkeiten> Verfügbarkeiten { get; set; }

        [DataMember()]
        public virtual List<RessourcenZuweisung> Zuweisung { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual Mietobjekte Mietobjekt { get; set; }
    }
}
