/*
 * A numbered, named template version that is valid from an optional start to an optional end. It
 * carries a flag for second-line Doppelbetreuung. The end and the flag default to null and false
 * when the caller omits them.
 */
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class TemplateVersion
    {
        public TemplateVersion() { }

        public TemplateVersion(int version, string name, DateTime? startDateTime, DateTime? endDateTime = null, bool useSecondLineDoppelbetreuung = false) : this()
        {
            Version = version;
            Name = name;
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
            UseSecondLineDoppelbetreuung = useSecondLineDoppelbetreuung;
        }

        public int Version { get; set; }
        public string Name { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public bool UseSecondLineDoppelbetreuung { get; set; }
    }
}
