/*
 * Data-contract link entity joining one Buchungslisten record to one Leistungsarten record, with
 * no ID of its own.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class BuchungslistenLeistungsarten : CommonEntityBase
{
    public BuchungslistenLeistungsarten()
    {
    }

    /// <summary>
    /// This and LeistungsartID both carry Key, so the two values together form the key and one pair
    /// identifies one row.
    /// </summary>
    [DataMember, Key]
    public int BuchungslisteID { get; set; }
    [DataMember, Key]
    public int LeistungsartID { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Buchungslisten Buchungsliste { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Leistungsarten Leistungsart { get; set; }
}
