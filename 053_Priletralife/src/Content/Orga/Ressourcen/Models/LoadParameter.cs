/*
 * Bundles switches that pick which related data is loaded with resources, plus optional filters by
 * source type, timespan and project.
 */
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Orga.Ressourcen.Models;

public class LoadParameter
{
    /// <summary>
    /// Each load switch stays false until set, and ReferenceDate is taken once from the current
    /// date when the object is created.
    /// </summary>
    public bool LoadAttributes { get; set; }
    public bool LoadAvailabilities { get; set; }
    public bool LoadLinkedDisplayTexts { get; set; }

    public Raldero.Types.Enums.ResourceAssignmentSourceType[]? FilterSourceTypes { get; set; }
    public bool LoadProduct { get; set; }
    public ZeitraumType? FilterTimespan { get; set; }
    public int? FilterProjectId { get; set; }
    /// <summary>Assignments that ended before this day are left out.</summary>
    public DateTime ReferenceDate { get; set; } = DateTime.Today;
}
