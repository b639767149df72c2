/*
 * Turns a filter-field row of an Auftrag into an attribute display value, keeping the field ID as
 * AttributeId, the entry text as Value, plus the Auftrag ID.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Attributes;

namespace Priletra.life
{
    public class ProjectAttributeValue : AttributeDisplayValueBase
    {
        public ProjectAttributeValue(FilterfelderAufträge data)
        {
            AttributeId = data.FilterfeldID;
            Value = data.Eintrag;
            AuftragId = data.AuftragID;
        }

        public int AuftragId
        {
            get;
            set;
        }
    }
}
