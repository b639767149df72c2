namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Entities that always belong to one tenant (Mandant).
/// </summary>
public interface ISupportClientReference
{
    int MandantID { get; set; }
}
