/*
 * Represents a product group that can optionally belong to a Mandanten record and an
 * AuftraegeTypen record, and whose Produkte list gathers its products. It carries a raw
 * Eigenschaften string and TechDaten, but unlike Produkte it keeps no cached EnhancedProps view.
 */
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class Produktgruppen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {

        /// <summary>
        /// The Produkte list starts empty so products can be added to a new group without a null
        /// check.
        /// </summary>
        public Produktgruppen()
        {

            this.Produkte = new List<Produkte>();
        }

        #region Properties (IImportable)

        [NotMapped()]
        public string ImportName => "Produktgruppen";

        [NotMapped()]
        public string ImportCategory => "Allgemein";


        #endregion

        #region Properties

        [DataMember]
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Both foreign keys are nullable, so a group can exist without a Mandant or an
        /// Auftragstyp.
        /// </summary>
        [DataMember]
        public int? MandantenID { get; set; }

        [DataMember]
        public int? AuftragstypID { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        public TechDatenType? TechDaten { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual AuftraegeTypen? Auftragstyp { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Mandanten? Mandant { get; set; }

        [DataMember]
        public virtual List<Produkte> Produkte { get; set; }

        #endregion
    }
}
