/*
 * Plain data holders for attendance: AwData carries presence and plan keys, minute counts and
 * remark texts for one entry, and AwDay tags a date with a primary and a secondary ID.
 */
using System;

namespace Priletra.life.Aw
{
    public class AwData
    {
        public data.EntityClasses.Anwesenheitsschluessel AWKey;
        public data.EntityClasses.Anwesenheitsschluessel AWKey2;
        public data.EntityClasses.Anwesenheitsschluessel PLKey;
        public data.EntityClasses.Anwesenheitsschluessel PLKey2;
        public int? AwMinuten;
        public int? FzMinuten;
        public int? PlanAwMinuten;
        public string Bemerkungen;
        public string Anhörung;
    }

    public class AwDay
    {
        public DateTime Day;
        public int? PrimärID;
        public int? SekundärID;

        /// <summary>
        /// Example: Primär 3 with Sekundär 3 gives true and Sekundär 4 gives false. A missing
        /// primary ID with a set secondary ID gives false.
        /// </summary>
        public bool FullDay => !SekundärID.HasValue || (PrimärID.HasValue && SekundärID.Value == PrimärID.Value);
    }
}
