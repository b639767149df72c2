/*
 * Lists seven names for the QRENT group: rental objects with their tasks, costs and blocked times,
 * plus tenants, flat-rate costs and seasons.
 */
namespace Priletra.life.data
{
    public enum QRENT
    {
        Kostenpauschalen,
        Mieter,
        Mietobjekte,
        MietobjekteAufgaben,
        MietobjekteAufwendungen,
        MietobjekteSperrzeiten,
        Saisonzeiten,
    }
}
