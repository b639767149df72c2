/*
 * Holds one flat query row for a participant profile analysis and derives three unmapped views
 * from it. Handlungsbedarf and TechDaten copy groups of flat columns into new value objects on
 * every read. Markierungen parses the MarkierungenJson column with System.Text.Json on every read
 * and turns each array element into a category link with its nested category. Repeated reads
 * therefore parse the text again and return new arrays.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.data.StoredProcedureClasses
{
    public class ProfilingTnAnalysis
    {
        /// <summary>
        /// Nullable, so a row without a completion value keeps null rather than 0.
        /// </summary>
        public double? ErledigungProzent { get; set; }
        public string Name { get; set; }
        public Raldero.Types.Enums.Sichtbarkeit? Sichtbarkeit { get; set; }
        public string Eigenschaften { get; set; }
        public int? FormsCount { get; set; }
        /// <summary>
        /// Held as separate columns next to Eigenschaften and Bezeichnung; none of these strings is
        /// parsed here.
        /// </summary>
        public string ProfileTemplateEigenschaften { get; set; }
        public string ProfileTemplateBezeichnung { get; set; }
        public string Bezeichnung { get; set; }
        public int ProfileTemplateId { get; set; }
        public int TnId { get; set; }
        public long TnProfileId { get; set; }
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

        /// <summary>
        /// Copies the five Handlungsbedarf columns into a new HandlungsbedarfType without their
        /// prefix, so HandlungsbedarfDatum goes to Datum.
        /// </summary>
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

        public string MarkierungenJson { get; set; }
        [NotMapped]
        public EntryBaseCategoryLinks[] Markierungen
        {
            get
            {
                return CreateMarkierungen();
            }
        }

        private EntryBaseCategoryLinks[] CreateMarkierungen()
        {
            // Null, empty, or any text whose first character is not an opening bracket yields an
            // empty array without a parse attempt. This includes text with leading whitespace and
            // a JSON object.
            if (string.IsNullOrEmpty(MarkierungenJson) || !MarkierungenJson.StartsWith("["))
            {
                return Array.Empty<EntryBaseCategoryLinks>();
            }

            // Malformed JSON that passes the bracket check makes Parse throw a JsonException out
            // of the property getter.
            JsonDocument doc = JsonDocument.Parse(MarkierungenJson);

            // Each array element must be an object with LinkId, CategoryId, Bezeichnung, Farbe and
            // Beschreibung, or GetProperty throws. CategoryId is read twice, once for the link and
            // once for the nested category. For example,
            // [{"LinkId":7,"CategoryId":3,"Bezeichnung":"A","Farbe":"B","Beschreibung":null}]
            // gives one link with ID 7 and CategoryID 3. Its category has ID 3, Bezeichnung A,
            // Farbe B and a null Beschreibung.
            return doc.RootElement
                .EnumerateArray()
                .Select(x =>
                new EntryBaseCategoryLinks()
                {
                    ID = x.GetProperty("LinkId").GetInt64(),
                    CategoryID = x.GetProperty("CategoryId").GetInt32(),
                    Category = new EntryCategories()
                    {
                        ID = x.GetProperty("CategoryId").GetInt32(),
                        Bezeichnung = x.GetProperty("Bezeichnung").GetString(),
                        Farbe = x.GetProperty("Farbe").GetString(),
                        Beschreibung = x.GetProperty("Beschreibung").GetString(),
                    }
                })
                .ToArray();
        }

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
        /// Copies the twelve TechDaten columns one to one into a new TechDatenType.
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
