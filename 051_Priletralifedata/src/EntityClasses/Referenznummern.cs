using System;
using Raldero.Enums;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>Referenznummern entity class.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Referenznummern : CommonEntityBase, ISupportTechDaten, IImportable
    {
        /// <summary>Initializes a new instance.</summary>
        public Referenznummern()
        { }

        /// <summary>Gets the name of the import.</summary>
        [NotMapped()]
        public string ImportName => "Referenznummern";

        /// <summary>Gets the category of the import.</summary>
        [NotMapped()]
        public string ImportCategory => "Allgemein";

        /// <summary>Represents the ID property.</summary>
        [DataMember()]
        [Key()]
        public long ID { get; set; }

        /// <summary>Represents the ArtID property.</summary>
        [DataMember()]
        public int ArtID { get; set; }

        /// <summary>Represents the Wert property.</summary>
        [DataMember()]
        public string Wert { get; set; }

        /// <summary>Represents the Bemerkungen property.</summary>
        [DataMember()]
        public string Bemerkungen { get; set; }

        /// <summary>Gets or sets the TechDaten.</summary>
        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        /// <summary>Represents the PersonID property.</summary>
        [DataMember()]
        public int? PersonID { get; set; }

        /// <summary>Represents the FirmaID property.</summary>
        [DataMember()]
        public int? FirmaID { get; set; }

        /// <summary>Represents the AuftragID property.</summary>
        [DataMember()]
        public int? AuftragID { get; set; }

        /// <summary>Represents the AngebotID property.</summary>
        [DataMember()]
        public int? AngebotID { get; set; }

        /// <summary>Represents the AusschreibungID property.</summary>
        [DataMember()]
        public int? AusschreibungID { get; set; }

        /// <summary>Represents the LehrplanID property.</summary>
        [DataMember()]
        public int? LehrplanID { get; set; }

        /// <summary>Represents the AdresseID property.</summary>
        [DataMember()]
        public int? AdresseID { get; set; }

        /// <summary>Gets or sets the RechnungID.</summary>
        [DataMember()]
        public int? RechnungID { get; set; }

        /// <summary>Gets or sets the AkquiseID.</summary>
        [DataMember()]
        public int? AkquiseID { get; set; }

        /// <summary>Represents the Adresse navigation property.</summary>
        [Browsable(false)]
        [DataMember()]
        public virtual AdressenBase Adresse { get; set; }

        /// <summary>Represents the Akquise navigation property.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Akquise Akquise { get; set; }

        /// <summary>Represents the Angebot navigation property.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Angebote Angebot { get; set; }

        /// <summary>
        /// Order this number belongs to, matching AuftragID. Every link key here is nullable, so
        /// one number may be tied to any mix of person, company, offer, order, invoice or
        /// curriculum, or to none; nothing in this class requires one to be set.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Auftraege Auftrag { get; set; }

        /// <summary>Represents the Ausschreibung navigation property.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Ausschreibungen Ausschreibung { get; set; }

        /// <summary>Represents the Firma navigation property.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual FirmenBase Firma { get; set; }

        /// <summary>Gets or sets the Person.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual PersonenBase Person { get; set; }

        /// <summary>Represents the Art navigation property.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Referenznummerarten Art { get; set; }

        /// <summary>Gets or sets the Rechnung.</summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Rechnungen Rechnung { get; set; }

        /// <summary>
        /// Curriculum matching LehrplanID. Browsable(false) hides it from property grids, but it is
        /// still a DataMember. Because the contract uses IsReference, an object reached through
        /// several of these links is written once and referenced after that. The key ID is a long,
        /// while all linked IDs here are int.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public virtual Lehrpläne Lehrplan { get; set; }
    }
}
