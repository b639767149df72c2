/*
 * Data-contract entity for one entry of a Countries object's CountryStates list. It holds the
 * parent's ID in CountryId, name strings, a Sign and a hidden virtual back-reference to the
 * parent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class CountryStates : CommonEntityBase
{
    public CountryStates()
    {
    }

    [DataMember]
    public int CountryId { get; set; }
    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public string Name { get; set; }
    [DataMember]
    public string Nameen { get; set; }
    [DataMember]
    public string Sign { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Countries Countries { get; set; }
}
