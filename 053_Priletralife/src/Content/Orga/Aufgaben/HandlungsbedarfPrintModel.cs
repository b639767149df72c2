/*
 * Builds a flat print record from a CustomHandlungsbedarfViewModel. The constructor calls
 * ReadValues, which copies each value once, so later reassignments on the entry do not reach this
 * record. The Herkunft enum value also supplies a short name, a display name and a description,
 * read from its Display2Attribute through EnumHelper.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Orga.Aufgaben
{
    public class HandlungsbedarfPrintModel
    {
        public HandlungsbedarfPrintModel(CustomHandlungsbedarfViewModel Entry)
        {
            ReadValues(Entry);
        }

        public long ID { get; set; }
        public HandlungsbedarfArten Herkunft { get; set; }
        public string HerkunftShortName { get; set; }
        public string HerkunftDisplayText { get; set; }
        public string HerkunftDescription { get; set; }
        public NameType BezugName { get; set; }
        public string BezugNameDisplayText { get; set; }
        public string ZuständigkeitDisplayText { get; set; }
        public ZeitraumType TnZeitraum { get; set; }
        public string Bezeichnung { get; set; }
        public string Eintrag { get; set; }
        public string ZusatzEintrag { get; set; }
        public int? AuftragId { get; set; }
        public string Auftrag { get; set; }
        public HandlungsbedarfType Handlungsbedarf { get; set; }

        private void ReadValues(CustomHandlungsbedarfViewModel Entry)
        {
            ID = Entry.ID;
            Herkunft = Entry.Herkunft;
            // A single attribute lookup feeds three properties: ShortName, Name and Description.
            var shortname_attr = EnumHelper.GetAttribute<Display2Attribute>(Entry.Herkunft);
            HerkunftShortName = shortname_attr.ShortName;
            HerkunftDisplayText = shortname_attr.Name;
            HerkunftDescription = shortname_attr.Description;
            // Both the raw BezugName and the entry's display text for it are kept, so the print
            // layout can use either.
            BezugName = Entry.BezugName;
            BezugNameDisplayText = Entry.BezugNameDisplay;
            TnZeitraum = Entry.TnZeitraum;
            ZuständigkeitDisplayText = Entry.ZuständigkeitDisplayText;
            Bezeichnung = Entry.Bezeichnung;
            Eintrag = Entry.Eintrag;
            ZusatzEintrag = Entry.ZusatzEintrag;
            AuftragId = Entry.AuftragId;
            Auftrag = Entry.Auftrag;
            Handlungsbedarf = Entry.Handlungsbedarf;
        }
    }
}
