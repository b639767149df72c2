/*
 * Links one parent entry to one child entry, each given by an EntryType and an id. The link also
 * has an optional specific parent type, texts, a period and a TeilnahmeverlaufId. All members
 * beyond the base class are plain auto-properties.
 */
using System;
using Raldero.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.TypedViewClasses
{
    public class EntryLinkData : CommonValueTypeBase
    {
        public long Id { get; set; }
        public Raldero.Enums.EntryType ParentEntryType { get; set; }
        public Raldero.Enums.SpecificEntryType? SpecificParentEntryType { get; set; }
        public long ParentEntryId { get; set; }
        public Raldero.Enums.EntryType ChildEntryType { get; set; }
        public long ChildEntryId { get; set; }
        public string? Bezeichnung { get; set; }
        public string? Details { get; set; }
        public DateTime? Von { get; set; }
        public DateTime? Bis { get; set; }
        public int? TeilnahmeverlaufId { get; set; }
    }
}
