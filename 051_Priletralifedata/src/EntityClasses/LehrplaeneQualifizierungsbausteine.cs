/*
 * Extends Lehrpläne with a Berufsbezeichnung text and supplies fixed import metadata in the
 * "Organisation" category. Both import strings are excluded from database mapping.
 */
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class LehrpläneQualifizierungsbausteine : Lehrpläne, IImportable
{
    public LehrpläneQualifizierungsbausteine()
    {
    }

    [DataMember]
    public string? Berufsbezeichnung { get; set; }

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string ImportName
        => "Ablaufpläne (Qualifizierungsbausteine";

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string? ImportCategory => "Organisation";
}
