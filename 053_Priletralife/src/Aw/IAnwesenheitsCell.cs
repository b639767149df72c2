/*
 * Describes one day cell of an attendance grid. It holds attended, missing and planned minutes,
 * remarks and up to two planning and two attendance keys. Datum and OffDay are read-only; every
 * other member can be set.
 */
namespace Priletra.life.Aw;

public interface IAnwesenheitsCell
{
    public bool OffDay { get; }
    public DateTime Datum { get; }
    public int AwMinuten { get; set; }
    public int FehlMinuten { get; set; }
    public int PlanAwMinuten { get; set; }
    public string Bemerkungen { get; set; }
    public string Anhörung { get; set; }
    public data.EntityClasses.Anwesenheitsschluessel? Planungsschluessel { get; set; }
    public data.EntityClasses.Anwesenheitsschluessel? Planungsschluessel2 { get; set; }
    public data.EntityClasses.Anwesenheitsschluessel? Anwesenheitsschluessel { get; set; }
    public data.EntityClasses.Anwesenheitsschluessel? Anwesenheitsschluessel2 { get; set; }
}
