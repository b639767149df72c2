/*
 * Contract linking an entity to a client record by an ID.
 */
using System.ComponentModel;

namespace Priletra.life.data.EntityClasses;

public interface ISupportClientReference<T>
{
    /// <summary>
    /// ForeignKey("Mandant") ties this ID to the Mandant navigation property below.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [System.ComponentModel.DataAnnotations.Schema.ForeignKey("Mandant")]
    T? MandantID { get; set; }

    [System.Runtime.Serialization.DataMember]
    [System.ComponentModel.Browsable(false)]
    Mandanten? Mandant { get; set; }
}
