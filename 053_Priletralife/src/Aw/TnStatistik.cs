/*
 * Holds figures as doubles for three scopes, Month, All and AllToEndMonth; the last has only day
 * fields, no hour fields.
 */
namespace Priletra.life.Aw;

public class TnStatistik
{
    public double DaysMonth { get; set; }
    public double PlanDaysMonth { get; set; }
    public double AnwesendStundenMonth { get; set; }
    public double FehlStundenMonth { get; set; }
    public double PlanStundenMonth { get; set; }
    public double DaysAll { get; set; }
    public double PlanDaysAll { get; set; }
    public double AnwesendStundenAll { get; set; }
    public double FehlStundenAll { get; set; }
    public double PlanStundenAll { get; set; }
    public double DaysAllToEndMonth { get; set; }
    public double PlanDaysAllToEndMonth { get; set; }
    /// <summary>
    /// Kuerzel and Bezeichnung have no initializer, so they are null until set.
    /// </summary>
    public string Kuerzel { get; set; }
    public string Bezeichnung { get; set; }
}
