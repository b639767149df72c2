using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Entities that carry the audit stamps (created/changed user and date, deleted and archived
/// flags) in the TechDaten complex property. QlDataContext.UpdateTechDaten fills them on save.
/// </summary>
public interface ISupportTechDaten
{
    TechDatenType TechDaten { get; set; }
}
