/*
 * Represents one rating of a Kompetenzen entry attached directly to a ProfilingTn entry, with
 * optional Bewertung and Foerderbedarf text. It has the same fields as ProfilingTnErgebnisse1,
 * except that it points at ProfilingTn instead of a form.
 */
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingTnErgebnisse2 : EntryBase
    {

        public ProfilingTnErgebnisse2()
        {
        }

        #region Properties

        [DataMember]
        public string? Bewertung { get; set; }

        [DataMember]
        public string? Foerderbedarf { get; set; }

        [DataMember]
        public int KompetenzID { get; set; }

        [DataMember]
        public long ProfilingTnID { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Kompetenzen Kompetenz { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingTn ProfilingTn { get; set; }

        #endregion
    }
}
