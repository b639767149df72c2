/*
 * Reads columns of a DataRow into value types and entity objects, with GetDbValue as the single
 * point where a cell becomes a typed value. The Create methods read fixed column names sharing a
 * common prefix, and CreateMarkierungen also parses a JSON array column into category links.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Data;
using System.Text.Json;

namespace Priletra.life.data.Helpers
{
    public static class DataTableHelper
    {


        /// <summary>
        /// A missing column makes the indexer throw ArgumentException, which is outside the try and
        /// so passes through without being wrapped or logged.
        /// </summary>
        public static T GetDbValue<T>(DataRow dataRow, string sqlFieldName)
        {
            var val = dataRow[sqlFieldName];
            try
            {
                if (!DBNull.Value.Equals(val))
                {
                    // This is an unboxing cast, not a conversion: a boxed int read as int? works,
                    // but a boxed long read as int throws.
                    return ((T)val);
                }
            }
            catch (InvalidCastException e)
            {

                // Rethrows with a German message naming the source and target types, keeping the
                // original as inner exception.
                throw new InvalidCastException($"Die Umwandlung von {val?.GetType()} in {typeof(T)} ist fehlgeschlagen", e);
            }
            catch (Exception e)
            {

                // Other failures are logged and rethrown with their stack trace intact.
                Console.WriteLine(e);
                throw;
            }

            // DBNull gives null for nullable and reference types but 0 or false for plain value
            // types, so a null TechDatenGeloescht reads as false.
            return default(T);
        }

        public static HandlungsbedarfType CreateHandlungsbedarf(DataRow row)
        {
            return new HandlungsbedarfType
            {

                Datum = GetDbValue<DateTime?>(row, "HandlungsbedarfDatum"),
                Status = GetDbValue<int?>(row, "HandlungsbedarfStatus"),
                ZustaendigkeitArt = GetDbValue<int?>(row, "HandlungsbedarfZustaendigkeitArt"),
                ZustaendigkeitUser = GetDbValue<int?>(row, "HandlungsbedarfZustaendigkeitUser"),
                Bezeichnung = GetDbValue<string>(row, "HandlungsbedarfBezeichnung")
            };
        }

        public static EntryBaseCategoryLinks[] CreateMarkierungen(DataRow row)
        {

            string? json = GetDbValue<string?>(row, "MarkierungenJson");
            // Leading whitespace before the bracket also counts as not an array and yields an
            // empty result.
            if (string.IsNullOrEmpty(json) || !json.StartsWith("["))
                return Array.Empty<EntryBaseCategoryLinks>();

            using var doc = JsonDocument.Parse(json);
            // ToArray must run before the using disposes the document, since the lazy Select would
            // otherwise read released elements; an element missing any of the five properties
            // throws KeyNotFoundException.
            return doc.RootElement.EnumerateArray()
                .Select(x => new EntryBaseCategoryLinks
                {

                    ID = x.GetProperty("LinkId").GetInt64(),

                    CategoryID = x.GetProperty("CategoryId").GetInt32(),
                    Category = new EntryCategories
                    {
                        ID = x.GetProperty("CategoryId").GetInt32(),
                        Bezeichnung = x.GetProperty("Bezeichnung").GetString(),
                        Farbe = x.GetProperty("Farbe").GetString(),
                        Beschreibung = x.GetProperty("Beschreibung").GetString(),

                    }
                }).ToArray();
        }
        /// <summary>
        /// A null TechDatenErstelltDatum becomes DateTime.MinValue rather than null, because that
        /// field is read as a non-nullable DateTime.
        /// </summary>
        public static TechDatenType CreateTechDaten(DataRow row)
        {
            return new TechDatenType
            {
                ErstelltDatum = GetDbValue<DateTime>(row, "TechDatenErstelltDatum"),
                ErstelltUser = GetDbValue<string>(row, "TechDatenErstelltUser"),
                GeaendertDatum = GetDbValue<DateTime?>(row, "TechDatenGeaendertDatum"),
                GeaendertUser = GetDbValue<string>(row, "TechDatenGeaendertUser"),
                Geloescht = GetDbValue<bool>(row, "TechDatenGeloescht"),
                GeloeschtDatum = GetDbValue<DateTime?>(row, "TechDatenGeloeschtDatum"),
                GeloeschtUser = GetDbValue<string>(row, "TechDatenGeloeschtUser"),
                V5ID = GetDbValue<int?>(row, "TechDatenV5ID"),
                V5DbName = GetDbValue<string>(row, "TechDatenV5DbName"),
                Archiviert = GetDbValue<bool>(row, "TechDatenArchiviert"),
                ArchiviertDatum = GetDbValue<DateTime?>(row, "TechDatenArchiviertDatum"),
                ArchiviertUser = GetDbValue<string>(row, "TechDatenArchiviertUser"),
            };

        }

    }
}
