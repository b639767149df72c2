/*
 * Serializable date range whose Start and End are each nullable, so either bound may be absent.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.ValueTypeClasses;

[DataContract(IsReference = true)]
[Serializable]
public class DateTimeRangeType : CommonValueTypeBase
{
    [DataMember]
    public DateTime? End { get; set; }

    [DataMember]
    public DateTime? Start { get; set; }
}
