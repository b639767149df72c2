/*
 * Data-contract entity for one child row of an Ausschreibungen object. It carries a text
 * Bezeichnung, the parent's ID in AusschreibungenID and a virtual back-reference to the parent
 * that is hidden from property grids.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class AusschreibungenVergabearten : CommonEntityBase
{
    public AusschreibungenVergabearten()
    {
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; }
    [DataMember]
    public int AusschreibungenID { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Ausschreibungen Ausschreibungen { get; set; }
}
