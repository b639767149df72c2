/*
 * Names seven entries valued 0 to 6 in declaration order.
 */
namespace Priletra.life.data.ZottelOrm;

public enum QRENT
{
    Kostenpauschalen,
    Mieter,
    Mietobjekte,
    MietobjekteAufgaben,
    MietobjekteAufwendungen,
    MietobjekteSperrzeiten,
    Saisonzeiten
}
