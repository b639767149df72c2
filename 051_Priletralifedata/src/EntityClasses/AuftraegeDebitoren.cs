/*
 * Links an order to a debtor: each row joins one Auftraege (AuftragID and Auftrag) with one
 * Kontakte (DebitorID and Debitor), optionally a contact person, and flags whether it is the
 * primary debtor. It also holds lists of acquisition entries, participation histories and cost
 * rows attached to this debtor link. For import code it names itself as the debtor part of the
 * project import.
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
    public class AuftraegeDebitoren : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public AuftraegeDebitoren()
        {
            // All three lists start empty so code can add to them without null checks.
            Akquiseliste = new List<Akquise>();
            Teilnahmeverlauf = new List<Teilnahmeverlauf>();
            AufträgeLeistungen = new List<AufträgeKosten>();
        }

        #region IImportable
        [NotMapped]
        public string ImportName => "Projekte (Debitoren)";
        [NotMapped]
        public string ImportCategory => "Organisation";
        #endregion IImportable

        #region Felder ===========================================
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID { get; set; }

        [DataMember]
        public int AuftragID { get; set; }

        /// <summary>
        /// Marks the primary debtor; nothing in this class limits an order to one row set to true.
        /// </summary>
        [DataMember]
        public bool IstPrimaer { get; set; }

        [DataMember]
        public int DebitorID { get; set; }

        /// <summary>
        /// Nullable, so a debtor link may have no contact person, while DebitorID is always set.
        /// </summary>
        [DataMember]
        public int? DebitorAnsprechpartnerID { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================
        [DataMember]
        public TechDatenType TechDaten { get; set; }

        [DataMember]
        public virtual List<Akquise> Akquiseliste { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Kontakte? Debitor { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual KontakteAnsprechpartner? DebitorAnsprechpartner { get; set; }

        [DataMember]
        public virtual List<Teilnahmeverlauf> Teilnahmeverlauf { get; set; }
        #endregion Nav ============================================

        /// <summary>
        /// Typed AufträgeKosten, the same element type as Auftraege.Kosten.
        /// </summary>
        [DataMember]
        public virtual List<AufträgeKosten> AufträgeLeistungen { get; set; }
    }
}
