namespace Raldero.Types.Enums;

/// <summary>
/// Direction of a competence group (Kompetenzgruppe.KompetenzRichtung, stored as a number): what
/// a participant can do or what he wants to do.
/// </summary>
public enum KompetenzRichtung
{
    Konnte,
    Wollte
}
