/*
 * Holds one flat query row for a profiling template, with counts, a label, an id and technical
 * metadata. No property carries a Column attribute, so each is bound to a result column of the
 * same name. Only TechDaten is excluded from mapping, and each read of it builds a new
 * TechDatenType from the twelve TechDaten columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.Http.Headers;
using System.Text.Json;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.StoredProcedureClasses
{
    public class ProfilingTemplate
    {
        /// <summary>
        /// Kept as the raw string from the result; this class does not parse it.
        /// </summary>
        public string Eigenschaften { get; set; }
        public int? MandantID { get; set; }
        /// <summary>
        /// Aufrunden and the three counts are non-nullable, unlike MandantID, so they cannot
        /// express a missing value.
        /// </summary>
        public bool Aufrunden { get; set; }
        public int IndicatorCount { get; set; }
        public int CompetencyCount { get; set; }
        public int FormCount { get; set; }
        public string Bezeichnung { get; set; }
        public int TemplateId { get; set; }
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
        /// Each call returns a fresh object, so changes made to it do not reach the flat TechDaten
        /// properties.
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
