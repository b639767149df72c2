/*
 * Holds one flat row of a query result and regroups its columns into value objects on demand.
 * Result columns whose names carry a dot prefix are bound through Column attributes, and the rest
 * by matching property names. The NotMapped properties BezugName, TnZeitraum, Handlungsbedarf and
 * TechDaten each call a private builder that copies the flat properties into a newly created
 * object. Nothing is cached, so changes made to a returned object never flow back into the row.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.StoredProcedureClasses
{
    public class HandlungsbedarfModel
    {
        public long ID { get; set; }
        public long? ParentId1 { get; set; }
        public long? ParentId2 { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }

        public Raldero.Types.Enums.HandlungsbedarfArten ArtEnum { get; set; }

        /// <summary>
        /// The Column name binds the result column Tn.Anrede, which cannot be a property name
        /// because of the dot; the other Tn and Auftrag properties follow the same pattern.
        /// </summary>
        [Column("Tn.Anrede")]
        public string TnAnrede { get; set; }

        [Column("Tn.Titel")]
        public string TnTitel { get; set; }

        [Column("Tn.Nachname")]
        public string TnNachname { get; set; }

        [Column("Tn.Vorname")]
        public string TnVorname { get; set; }

        /// <summary>
        /// Excluded from mapping because it has no column of its own; each read builds a new
        /// NameType from the four Tn name columns.
        /// </summary>
        [NotMapped]
        public NameType BezugName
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
        /// Both ends of the period are nullable, so an open start or end stays null in the
        /// ZeitraumType built by TnZeitraum.
        /// </summary>
        [Column("Tn.ZeitraumVon")]
        public DateTime? TnZeitraumVon { get; set; }

        [Column("Tn.ZeitraumBis")]
        public DateTime? TnZeitraumBis { get; set; }

        [NotMapped]
        public ZeitraumType TnZeitraum
        {
            get { return CreateZeitraumType(); }
        }

        private ZeitraumType CreateZeitraumType()
        {
            return new ZeitraumType()
            {
                Von = this.TnZeitraumVon,
                Bis = this.TnZeitraumBis
            };
        }

        [Column("Auftrag.ID")]
        public int? AuftragId { get; set; }

        [Column("Auftrag.Name")]
        public string Auftrag { get; set; }

        /// <summary>
        /// These five columns have no attribute and are bound by their own names;
        /// CreateHandlungsbedarf drops the Handlungsbedarf prefix when copying them, so
        /// HandlungsbedarfStatus goes to Status.
        /// </summary>
        public DateTime? HandlungsbedarfDatum { get; set; }
        public int? HandlungsbedarfStatus { get; set; }
        public int? HandlungsbedarfZustaendigkeitArt { get; set; }
        public int? HandlungsbedarfZustaendigkeitUser { get; set; }
        public string HandlungsbedarfBezeichnung { get; set; }

        [NotMapped]
        public HandlungsbedarfType Handlungsbedarf
        {
            get { return CreateHandlungsbedarf(); }
        }

        private HandlungsbedarfType CreateHandlungsbedarf()
        {
            return new HandlungsbedarfType()
            {
                Datum = HandlungsbedarfDatum,
                Status = HandlungsbedarfStatus,
                ZustaendigkeitArt = HandlungsbedarfZustaendigkeitArt,
                ZustaendigkeitUser = HandlungsbedarfZustaendigkeitUser,
                Bezeichnung = HandlungsbedarfBezeichnung
            };
        }

        /// <summary>
        /// ErstelltDatum, Geloescht and Archiviert are not nullable, unlike the other dates, so
        /// these three always carry a value in the built TechDatenType.
        /// </summary>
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
        /// Copies all twelve TechDaten columns one to one into a new TechDatenType on every call,
        /// dropping the TechDaten prefix.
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

        #region Mapping für alle Markierungsarten

        /// <summary>
        /// Two nullable integer columns bound by their own names and not folded into any of the
        /// value objects above.
        /// </summary>
        public int? EnumOrID { get; set; }
        public int? Status { get; set; }

        #endregion
    }
}
