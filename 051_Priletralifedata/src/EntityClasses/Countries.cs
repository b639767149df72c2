/*
 * Data-contract entity for a country with code strings, name strings, two flags and a list of
 * CountryStates. Each CountryStates object points back to it through CountryId and its Countries
 * reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class Countries : CommonEntityBase
{
    /// <summary>
    /// The states list starts empty for new objects, while a deserialized object takes its list
    /// from the stream instead.
    /// </summary>
    public Countries()
    {
        CountryStates = new List<CountryStates>();
    }

    [DataMember]
    public string Code2 { get; set; }
    [DataMember]
    public string Code3 { get; set; }
    [DataMember]
    public bool HasState { get; set; }
    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public bool IsRegisterAllowed { get; set; }
    [DataMember]
    public string Name { get; set; }
    [DataMember]
    public string Nameen { get; set; }
    [DataMember]
    public string NameState { get; set; }
    [DataMember]
    public string NameStateen { get; set; }
    [DataMember]
    public string ShortName { get; set; }
    [DataMember]
    public string ShortNameen { get; set; }
    [DataMember]
    public virtual List<CountryStates> CountryStates { get; set; }
}
