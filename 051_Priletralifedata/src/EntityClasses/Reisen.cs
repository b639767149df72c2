using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Raldero.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>Reisen entity class.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Reisen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        /// <summary>Initializes a new instance.</summary>
        public Reisen()
        {
            // DataContractSerializer does not run constructors, so after such deserialization
            // these lists can still be null if the data lacks them. Only objects built with new
            // start with empty lists.
            Reisende = [];
            Reiseziele = [];
        }

        /// <summary>Represents the Id property.</summary>
        [DataMember()]
        [Key()]
        public int Id { get; set; }

        /// <summary>Represents the Bezeichnung property.</summary>
        [DataMember()]
        public string Bezeichnung { get; set; }

        /// <summary>Gets or sets the Zeitraum.</summary>
        [DataMember()]
        public ZeitraumType Zeitraum { get; set; }

        /// <summary>Represents the Status property.</summary>
        [DataMember()]
        public Reisestatus Status { get; set; }

        /// <summary>Represents the Bemerkungen property.</summary>
        [DataMember()]
        public string Bemerkungen { get; set; }

        /// <summary>Gets or sets the TechDaten.</summary>
        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        /// <summary>Represents the Eigenschaften property.</summary>
        [DataMember()]
        public string Eigenschaften { get; set; }

        /// <summary>Represents the Reisende collection.</summary>
        [DataMember()]
        public virtual List<Reisende> Reisende { get; set; }

        /// <summary>Represents the Reiseziele collection.</summary>
        [DataMember()]
        public virtual List<Reiseziele> Reiseziele { get; set; }
    }

    /// <summary>Reisende entity class.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Reisende : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        /// <summary>Initializes a new instance.</summary>
        public Reisende()
        { }

        /// <summary>Gets or sets the Id.</summary>
        [DataMember()]
        [Key()]
        public int Id { get; set; }

        /// <summary>Gets or sets the ReiseId.</summary>
        [DataMember()]
        public int ReiseId { get; set; }

        /// <summary>Gets or sets the PersonID.</summary>
        [DataMember()]
        public int PersonID { get; set; }
        /// <summary>Gets or sets the Name of the Personen.</summary>
        [DataMember()]
        public string Personenname { get; set; }

        /// <summary>Gets or sets the Bemerkungen.</summary>
        [DataMember()]
        public string Bemerkungen { get; set; }

        /// <summary>Gets or sets the TechDaten.</summary>
        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        /// <summary>Represents the Eigenschaften property.</summary>
        [DataMember()]
        public string Eigenschaften { get; set; }

        /// <summary>Gets or sets the Person.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase Person { get; set; }

        /// <summary>Gets or sets the Reise.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Reisen Reise { get; set; }
    }

    /// <summary>
    /// One stop of a trip, linked to its Reisen through ReiseId and Reise.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Reiseziele : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        public Reiseziele()
        { }

        [DataMember()]
        [Key()]
        public int Id { get; set; }

        [DataMember()]
        public int ReiseId { get; set; }

        /// <summary>
        /// The Reiseziele list on Reisen keeps insertion order, so sort by this value wherever stop
        /// order matters.
        /// </summary>
        [DataMember()]
        public int Positionsnummer { get; set; }

        [DataMember()]
        public string Bezeichnung { get; set; }

        [DataMember()]
        public Fahrtkostenarten Beförderungsmittel { get; set; }

        [DataMember()]
        public BingTravelMode RouteModus { get; set; }
        [DataMember()]
        public BingRouteOptimization RouteOptimierung { get; set; }

        /// <summary>
        /// The start address is required, but the destination may be missing, so ZielAdresse can be
        /// null for a stop.
        /// </summary>
        [DataMember()]
        public int StartAdresseID { get; set; }

        [DataMember()]
        public int? ZielAdresseID { get; set; }

        /// <summary>
        /// Nullable so that an unknown distance stays apart from a distance of zero; the same holds
        /// for Zeit.
        /// </summary>
        [DataMember()]
        public decimal? Entfernung { get; set; }

        [DataMember()]
        public decimal? Zeit { get; set; }

        [DataMember()]
        public string Route { get; set; }

        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        [DataMember()]
        public string Eigenschaften { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual AdressenBase StartAdresse { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual AdressenBase ZielAdresse { get; set; }

        /// <summary>
        /// Back reference to the trip. Reisen lists its stops and each stop points back to it. This
        /// cycle serializes without endless recursion only because the contract sets IsReference =
        /// true.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Reisen Reise { get; set; }
    }
}
