/*
 * Flat data-contract lookup entity with only scalar members: string fields, an int key Id and a
 * nullable LfdNr. It has no navigation properties or collections, so its constructor has nothing
 * to set.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class Bankleitzahlen : CommonEntityBase
{
    public Bankleitzahlen()
    {
    }

    [DataMember]
    public string Bezeichnung { get; set; }
    [DataMember]
    public string Bic { get; set; }
    [DataMember]
    public string Blz { get; set; }
    [DataMember]
    public string Btxbezeichnung { get; set; }
    /// <summary>
    /// Spelled Id here, unlike the ID used by the other entities, so code that finds keys by name
    /// must match this casing.
    /// </summary>
    [DataMember, Key]
    public int Id { get; set; }
    [DataMember]
    public string Kurzbezeichnung { get; set; }
    [DataMember]
    public int? LfdNr { get; set; }
    [DataMember]
    public string Ort { get; set; }
    [DataMember]
    public string Plz { get; set; }
    [DataMember]
    public string Pruefziffer { get; set; }
}
