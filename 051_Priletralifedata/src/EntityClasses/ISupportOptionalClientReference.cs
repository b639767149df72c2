namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Entities whose tenant (Mandant) is optional: a null MandantID marks a record shared by all
/// tenants.
/// </summary>
public interface ISupportOptionalClientReference
{
    int? MandantID { get; set; }
}
