/*
 * Holds one flat query row for a marking and exposes two grouped views of it. The Tn name columns
 * and the Auftrag columns are bound through Column attributes. TnName and TechDaten are not mapped
 * and rebuild a NameType or TechDatenType from the flat properties on every read, so edits to the
 * returned objects do not change the row.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.StoredProcedureClasses
{
    public class Markierung
    {
        public long Id { get; set; }
        public Raldero.Types.Enums.HandlungsbedarfArten ArtEnum { get; set; }

        public string Bezeichnung { get; set; }
        public string Eintrag { get; set; }
        public DateTime? ZeitraumVon { get; set; }
        public DateTime? ZeitraumBis { get; set; }
        /// <summary>
        /// Both enum values are nullable, so a row without a check type or check status keeps null
        /// here.
        /// </summary>
        public Raldero.Types.Enums.Prüfungsarten? Pruefungsart { get; set; }
        public Raldero.Types.Enums.Prüfungsstatus? PruefungsStatus { get; set; }

        /// <summary>
        /// The property name differs from the column: the result column Tn.Id fills PersonId.
        /// Unlike in HandlungsbedarfModel, the Auftrag ID below is non-nullable as well.
        /// </summary>
        [Column("Tn.Id")]
        public int PersonId { get; set; }

        [Column("Tn.Anrede")]
        public string TnAnrede { get; set; }

        [Column("Tn.Titel")]
        public string TnTitel { get; set; }

        [Column("Tn.Nachname")]
        public string TnNachname { get; set; }

        [Column("Tn.Vorname")]
        public string TnVorname { get; set; }

        [NotMapped]
        public NameType TnName
        {
            get { return CreateNameType(); }
        }

        private NameType CreateNameType()
        {
            return new NameType()
            {
                Anrede = this.TnAnrede,
                Titel = this.TnTitel,
                Nachname = this.TnNachname,
                Vorname = this.TnVorname
            };
        }

        /// <summary>
        /// Another renamed binding: the column VerlaufId fills TnvId.
        /// </summary>
        [Column("VerlaufId")]
        public int TnvId { get; set; }

        [Column("Auftrag.ID")]
        public int AuftragId { get; set; }

        [Column("Auftrag.Name")]
        public string AuftragName { get; set; }

        /// <summary>
        /// These three are bound by their own names; Eigenschaften is kept as a raw string and is
        /// not parsed here.
        /// </summary>
        public int CategoryId { get; set; }
        public long CategoryLinkId { get; set; }
        public string Eigenschaften { get; set; }

        public DateTime TechDatenErstelltDatum { get; set; }
        public string TechDatenErstelltUser { get; set; }
        public DateTime? TechDatenGeaendertDatum { get; set; }
        public string TechDatenGeaendertUser { get; set; }
        public bool TechDatenGeloescht { get; set; }
        public DateTime? TechDatenGeloeschtDatum { get; set; }
        public string TechDatenGeloeschtUser { get; set; }
        public int? TechDatenV5ID { get; set; }
        public string TechDatenV5DbName { get; set; }
        public bool TechDatenArchiviert { get; set; }
        public DateTime? TechDatenArchiviertDatum { get; set; }
        public string TechDatenArchiviertUser { get; set; }
        [NotMapped]
        public TechDatenType TechDaten
        {
            get { return CreateTechDaten(); }
        }

        /// <summary>
        /// Copies the twelve TechDaten columns into a new TechDatenType, field for field, without
        /// the TechDaten prefix.
        /// </summary>
        private TechDatenType CreateTechDaten()
        {
            return new TechDatenType()
            {
                ErstelltDatum = this.TechDatenErstelltDatum,
                ErstelltUser = this.TechDatenErstelltUser,
                GeaendertDatum = this.TechDatenGeaendertDatum,
                GeaendertUser = this.TechDatenGeaendertUser,
                Geloescht = this.TechDatenGeloescht,
                GeloeschtDatum = this.TechDatenGeloeschtDatum,
                GeloeschtUser = this.TechDatenGeloeschtUser,
                V5ID = this.TechDatenV5ID,
                V5DbName = this.TechDatenV5DbName,
                Archiviert = this.TechDatenArchiviert,
                ArchiviertDatum = this.TechDatenArchiviertDatum,
                ArchiviertUser = this.TechDatenArchiviertUser
            };
        }
    }
}
