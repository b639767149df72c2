/*
 * Supplies the table descriptions whose inserts or keys go beyond the base form. Two tables use a
 * tuple of column values as the key, so their WHERE clause and insert lists name those columns. A
 * generic variant adds creation date, creation user and the deleted and archived flags to an
 * ID-keyed insert. The date and user slots receive the parameter names that AtomicDBValue passes
 * in, so those values arrive as query parameters.
 */
using System;

namespace Priletra.life.data.Extensions.AtomicDBValues
{
    public class AtomicDBTableZielvereinbarungenFoerderbedarf : AtomicDBTable<Tuple<int, int?, int, int?>>
    {
        /// <summary>
        /// HasTechdaten stays false, so saves here never touch tech columns and deletes remove the
        /// row.
        /// </summary>
        public override bool HasTechdaten { get { return false; } }

        protected override string NewEntrySelect
        {
            get
            {
                return "[ZielvereinbarungID] ," +
                            "[BasiskompetenzID], " +
                            "[Inhaltstyp], " +
                            "[AlternativeID]";
            }
        }
        /// <summary>
        /// Absent nullable items are written as the literal NULL, e.g. (7, null, 2, 4) gives "7,
        /// NULL, 2, 4"; the date and user arguments are not used.
        /// </summary>
        protected override string NewEntryValues(string DateParameter, string UserParameter, Tuple<int, int?, int, int?> UniqueValue)
        {
            return string.Format("{0}, {1}, {2}, {3}",
                                    UniqueValue.Item1,
                                    UniqueValue.Item2?.ToString() ?? "NULL",
                                    UniqueValue.Item3,
                                    UniqueValue.Item4?.ToString() ?? "NULL");
        }

        public AtomicDBTableZielvereinbarungenFoerderbedarf() : base("[ZALLELIO].[ZielvereinbarungenFoerderbedarf]", "[ID]") { }

        /// <summary>
        /// SQL never matches "= NULL", so each absent item needs IS NULL, and the four branches
        /// cover both nullable items being present or absent. (7, null, 2, 4) takes the second
        /// branch: "[ZielvereinbarungID] = 7 AND [BasiskompetenzID] IS NULL AND [Inhaltstyp] = 2
        /// AND [AlternativeID] = 4".
        /// </summary>
        protected override string WhereUnique(Tuple<int, int?, int, int?> UniqueValue)
        {
            if (!UniqueValue.Item2.HasValue)
            {
                if (!UniqueValue.Item4.HasValue)
                {
                    return string.Format("[ZielvereinbarungID] = {0} AND [BasiskompetenzID] IS NULL AND [Inhaltstyp] = {1} AND [AlternativeID] IS NULL",
                        UniqueValue.Item1, UniqueValue.Item3);
                }
                return string.Format("[ZielvereinbarungID] = {0} AND [BasiskompetenzID] IS NULL AND [Inhaltstyp] = {1} AND [AlternativeID] = {2}",
                      UniqueValue.Item1, UniqueValue.Item3, UniqueValue.Item4);
            }
            if (!UniqueValue.Item4.HasValue)
            {
                return string.Format("[ZielvereinbarungID] = {0} AND [BasiskompetenzID] = {1} AND [Inhaltstyp] = {2} AND [AlternativeID] IS NULL",
                    UniqueValue.Item1, UniqueValue.Item2, UniqueValue.Item3);
            }
            return string.Format("[ZielvereinbarungID] = {0} AND [BasiskompetenzID] = {1} AND [Inhaltstyp] = {2} AND [AlternativeID] = {3}",
                UniqueValue.Item1, UniqueValue.Item2, UniqueValue.Item3, UniqueValue.Item4);
        }
    }

    public class AtomicDBTableZielvereinbarungenInhalte : AtomicDBTable<Tuple<int, int>>
    {
        public override bool HasTechdaten { get { return true; } }

        protected override string NewEntrySelect
        {
            get
            {
                return "[ZielvereinbarungID] ," +
                            "[Art] ," +
                            "[TechDatenErstelltDatum] ," +
                            "[TechDatenErstelltUser] ," +
                            "[TechDatenGeloescht] ," +
                            "[TechDatenArchiviert]";
            }
        }
        protected override string NewEntryValues(string DateParameter, string UserParameter, Tuple<int, int> UniqueValue)
        {
            return string.Format("{0}, {1}, {2}, {3}, 0, 0",
                                    UniqueValue.Item1,
                                    UniqueValue.Item2,
                                    DateParameter,
                                    UserParameter
                                    );
        }

        public AtomicDBTableZielvereinbarungenInhalte() : base("[ZALLELIO].[ZielvereinbarungenInhalte]", "[ID]") { }

        /// <summary>
        /// Matches on the pair only, not on TechDatenGeloescht, so a soft-deleted row is still
        /// found as the existing row.
        /// </summary>
        protected override string WhereUnique(Tuple<int, int> UniqueValue)
        {
            return string.Format("[ZielvereinbarungID] = {0} AND [Art] = {1}",
                UniqueValue.Item1, UniqueValue.Item2);
        }
    }


    public class AtomicDBTableWithTechDaten<T> : AtomicDBTable<T>
    {
        public override bool HasTechdaten { get { return true; } }

        /// <summary>
        /// Column order must match NewEntryValues: ID, creation date, creation user, deleted,
        /// archived.
        /// </summary>
        protected override string NewEntrySelect
        {
            get
            {
                return IDName + " ," +
                            "[TechDatenErstelltDatum] ," +
                            "[TechDatenErstelltUser] ," +
                            "[TechDatenGeloescht] ," +
                            "[TechDatenArchiviert]";
            }
        }
        protected override string NewEntryValues(string DateParameter, string UserParameter, T IDValue)
        {
            return string.Format("{0}, {1}, {2}, 0, 0",
                                    IDValue,
                                    DateParameter,
                                    UserParameter
                                    );
        }

        public AtomicDBTableWithTechDaten(string Tablename, string IDName) : base(Tablename, IDName) { }
    }
}
