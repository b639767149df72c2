/*
 * Exposes an editable Ablaufplan record to views. Besides its fields, it offers a read-only
 * Zeitraum text alongside ZeitraumWert and ZeitraumEinheit. It can restore original values, return
 * the original Lehrpläne entity and save changes through a Task<bool>.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Ablaufpläne;

public interface IAblaufplanViewModel
{
    int Id { get; set; }
    int? MandantId { get; set; }
    string Bezeichnung { get; set; }
    string Lernziel { get; set; }
    string? Kategorie { get; set; }
    double? ZeitraumWert { get; set; }
    ZeitraumEinheiten2? ZeitraumEinheit { get; set; }
    string? Zeitraum { get; }
    string? Notes { get; set; }
    LehrpläneEnhancedProperties? Properties { get; set; }
    TechDatenType? TechDaten { get; set; }
    void RestoreOriginalValues();
    Lehrpläne GetOriginalItem();
    System.Threading.Tasks.Task<bool> UpdateItemAsync();
}
