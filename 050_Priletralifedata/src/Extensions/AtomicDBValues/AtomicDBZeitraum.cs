/*
 * Maps a time span with a start (Von) and an end (Bis) onto two datetime columns, named by
 * appending Von and Bis to a base column name. Both travel as one 39-character string: two
 * 19-character yyyy-MM-dd HH:mm:ss timestamps joined by ';' at index 19. A missing bound is
 * written as 19 spaces. CreateAtomicValue builds the SQL that reads and writes this string, and
 * the constructor converts it to and from ZeitraumType in C#.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.data.Extensions.AtomicDBValues
{
    public class
        AtomicDBZeitraum : AtomicDBValue<string, ZeitraumType>
    {
        public static AtomicDBZeitraum CreateAtomicValue<T>(AtomicDBTable<T> Table, T UniqueValue, string ZeitraumColumnName)
        {
            // SQL SUBSTRING positions 1 and 21 are one-based and match Substring(0, 19) and
            // Substring(20, 19) in the constructor. The select converts with style 120 to produce
            // the same layout. The comparison treats a NULL column and a blank half as equal.
            return new AtomicDBZeitraum().CreateQuerys<T, AtomicDBZeitraum>(
                Table,
                UniqueValue,
                ZeitraumColumnName + "Von, " + ZeitraumColumnName + "Bis",
                (Parameter) => "CASE WHEN LTRIM(SUBSTRING(" + Parameter + ", 1, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING(" + Parameter + ", 1, 19) AS datetime USING 'de-DE') END"
                                   + ", CASE WHEN LTRIM(SUBSTRING(" + Parameter + ", 21, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING(" + Parameter + ", 21, 19) AS datetime USING 'de-DE') END",
                "CASE WHEN " + ZeitraumColumnName + "Von IS NULL THEN '                   ' ELSE convert(nvarchar, " + ZeitraumColumnName + "Von, 120) END"
                + " + ';' + CASE WHEN " + ZeitraumColumnName + "Bis IS NULL THEN '                   ' ELSE convert(nvarchar, " + ZeitraumColumnName + "Bis, 120) END",
                (Parameter) => ZeitraumColumnName + "Von = CASE WHEN LTRIM(SUBSTRING(" + Parameter + ", 1, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING(" + Parameter + ", 1, 19) AS datetime USING 'de-DE') END"
                               + ", " + ZeitraumColumnName + "Bis = CASE WHEN LTRIM(SUBSTRING(" + Parameter + ", 21, 19)) = '' THEN NULL ELSE PARSE(SUBSTRING(" + Parameter + ", 21, 19) AS datetime USING 'de-DE') END",
                (Parameter) => "(((" + ZeitraumColumnName + "Von IS NULL AND LTRIM(SUBSTRING(" + Parameter + ", 1, 19)) = '') OR (NOT " + ZeitraumColumnName + "Von IS NULL AND NOT LTRIM(SUBSTRING(" + Parameter + ", 1, 19)) = '' AND "
                           + ZeitraumColumnName + "Von = PARSE(SUBSTRING(" + Parameter + ", 1, 19) AS datetime USING 'de-DE'))) AND ((" + ZeitraumColumnName + "Bis IS NULL AND LTRIM(SUBSTRING(" + Parameter + ", 21, 19)) = '') OR (NOT " + ZeitraumColumnName + "Bis IS NULL AND NOT LTRIM(SUBSTRING("
                           + Parameter + ", 21, 19)) = '' AND " + ZeitraumColumnName + "Bis = PARSE(SUBSTRING(" + Parameter + ", 21, 19) AS datetime USING 'de-DE'))))");
        }

        /// <summary>
        /// A null string yields a span with both bounds null, and a null span is written as two
        /// blank halves. A non-null string shorter than 39 characters makes Substring throw.
        /// </summary>
        protected AtomicDBZeitraum()
            : base((string value) => new ZeitraumType(string.IsNullOrWhiteSpace(value?.Substring(0, 19)) ? ((DateTime?)null) : DateTime.Parse(value.Substring(0, 19)),
                                                   string.IsNullOrWhiteSpace(value?.Substring(20, 19)) ? ((DateTime?)null) : DateTime.Parse(value.Substring(20, 19))),
                   (value) => (value?.Von?.ToString("yyyy-MM-dd HH:mm:ss") ?? "                   ") + ";" + (value?.Bis?.ToString("yyyy-MM-dd HH:mm:ss") ?? "                   "))
        { }
    }
}
