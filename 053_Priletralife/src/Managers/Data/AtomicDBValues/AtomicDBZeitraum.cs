/*
 * Converts a period with an optional start and end between a 39-character string and a
 * ZeitraumType, and builds the SQL fragments that store it in the columns <name>Von and <name>Bis.
 * The string holds the start as yyyy-MM-dd HH:mm:ss, a semicolon, then the end, with 19 spaces for
 * a missing side.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Data.AtomicDBValues
{
    public class AtomicDBZeitraum : AtomicDBValue<string, ZeitraumType>
    {
        public static AtomicDBZeitraum CreateAtomicValue<T>(AtomicDBTable<T> Table, T UniqueValue, string ZeitraumColumnName)
        {
            // The SQL reads characters 1–19 and 21–39 (1-based) and maps blank parts to NULL.
            // Style 120 writes the same layout back, and the comparison treats a NULL column and a
            // blank part as equal.
            return new AtomicDBZeitraum().CreateQuerys<T, AtomicDBZeitraum>(Table, UniqueValue, $"{ZeitraumColumnName}Von, {ZeitraumColumnName}Bis",
            Parameter => $"CASE WHEN LTRIM(SUBSTRING({Parameter}, 1, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING({Parameter}, 1, 19) AS datetime USING 'de-DE') END, CASE WHEN LTRIM(SUBSTRING({Parameter}, 21, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING({Parameter}, 21, 19) AS datetime USING 'de-DE') END",
            $"CASE WHEN {ZeitraumColumnName}Von IS NULL THEN '                   ' ELSE convert(nvarchar, {ZeitraumColumnName}Von, 120) END + ';' + CASE WHEN {ZeitraumColumnName}Bis IS NULL THEN '                   ' ELSE convert(nvarchar, {ZeitraumColumnName}Bis, 120) END",
            Parameter => $"{ZeitraumColumnName}Von = CASE WHEN LTRIM(SUBSTRING({Parameter}, 1, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING({Parameter}, 1, 19) AS datetime USING 'de-DE') END, {ZeitraumColumnName}Bis = CASE WHEN LTRIM(SUBSTRING({Parameter}, 21, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING({Parameter}, 21, 19) AS datetime USING 'de-DE') END",
            Parameter => $"((({ZeitraumColumnName}Von IS NULL AND LTRIM(SUBSTRING({Parameter}, 1, 19)) = '') OR (NOT {ZeitraumColumnName}Von IS NULL AND NOT LTRIM(SUBSTRING({Parameter}, 1, 19)) = '' AND {ZeitraumColumnName}Von = PARSE(SUBSTRING({Parameter}, 1, 19) AS datetime USING 'de-DE'))) AND (({ZeitraumColumnName}Bis IS NULL AND LTRIM(SUBSTRING({Parameter}, 21, 19)) = '') OR (NOT {ZeitraumColumnName}Bis IS NULL AND NOT LTRIM(SUBSTRING({Parameter}, 21, 19)) = '' AND {ZeitraumColumnName}Bis = PARSE(SUBSTRING({Parameter}, 21, 19) AS datetime USING 'de-DE'))))");
        }

        /// <summary>
        /// A non-null value needs at least 39 characters or the slices throw; a null value yields
        /// both sides null.
        /// </summary>
        protected AtomicDBZeitraum() : base(
            value => new ZeitraumType(
                string.IsNullOrWhiteSpace(value?[..19]) ? null : DateTime.Parse(value![..19]),
                string.IsNullOrWhiteSpace(value?[20..39]) ? null : DateTime.Parse(value![20..39])),
            value => $"{(value?.Von != null ? value!.Von!.Value.ToString("yyyy-MM-dd HH:mm:ss") : "                   ")};{(value?.Bis != null ? value!.Bis!.Value.ToString("yyyy-MM-dd HH:mm:ss") : "                   ")}")
        {
        }
    }
}
