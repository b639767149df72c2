/*
 * Represents one rating of a Kompetenzen entry within a filled-in ProfilingTnFormulare form, with
 * optional Bewertung and Foerderbedarf text. Its fields match ProfilingTnErgebnisse2, except that
 * it hangs off a form through TnFormularID rather than off a ProfilingTn entry.
 */
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    [Serializable, DataContract(IsReference = true)]
    public class ProfilingTnErgebnisse1 : EntryBase
    {

        public ProfilingTnErgebnisse1()
        {
        }

        #region Properties

        [DataMember]
        public int KompetenzID { get; set; }

        [DataMember]
        public string? Bewertung { get; set; }

        [DataMember]
        public string? Foerderbedarf { get; set; }

        [DataMember]
        public long TnFormularID { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual Kompetenzen Kompetenz { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingTnFormulare TnFormular { get; set; }

        #endregion
    }
}
