using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{

    /// <summary>
    /// Value recorded for one indicator on one participant form.
    /// </summary>
    [Serializable, DataContract(IsReference = true)]
    public class ProfilingTnWerte : EntryBase
    {

        public ProfilingTnWerte()
        {
        }

        #region Properties

        [DataMember]
        public int IndikatorID { get; set; }

        [DataMember]
        public string? Bemerkungen { get; set; }

        [DataMember]
        public long TnFormularID { get; set; }

        /// <summary>
        /// Nullable, so a value row can exist with no points assigned. Punkte is null in that case.
        /// </summary>
        [DataMember]
        public int? PunkteID { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingTnFormulare TnFormular { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingVorlagenIndikatoren Indikator { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)] // This marks the PropertyGrid to hide the property
        public virtual ProfilingVorlagenPunkte? Punkte { get; set; }

        #endregion
    }
}
