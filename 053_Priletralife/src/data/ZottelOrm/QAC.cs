/*
 * Names seventeen entries valued 0 to 16 in declaration order; all but the last begin with Ac, and
 * Assessmentcenter closes the list as 16.
 */
namespace Priletra.life.data.ZottelOrm;

public enum QAC
{
    AcAufgaben,
    AcAufgabenGruppen,
    AcAufgabenkatalog,
    AcAufgabenkatalogMaterial,
    AcAufgabenMaterial,
    AcAufgabenTeilnahme,
    AcBeobachtungsdefinitionenAssessmentcenter,
    AcBeobachtungsdimensionen,
    AcEinschätzungen,
    AcEinschätzungenErgebnisse,
    AcEinschätzungstypen,
    AcOperationalisierungen,
    AcOperationalisierungenAufgabenkatalog,
    AcOperationalisierungenAufgabenkatalogSichtbarkeit,
    AcOperationalisierungenWerte,
    AcZieldefinitionskatalog,
    Assessmentcenter
}
