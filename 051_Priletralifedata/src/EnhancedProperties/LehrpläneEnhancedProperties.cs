/*
 * Holds IsTemplate with an optional TemplateId Guid, plus both an Auftragstyp value and an
 * AuftragstypId.
 */
using System;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class LehrpläneEnhancedProperties : EnhancedPropertiesBase
{
    public bool IsTemplate { get; set; }
    public Guid? TemplateId { get; set; }
    public Auftragstyp Auftragstyp { get; set; }
    public int AuftragstypId { get; set; }
}
