/*
 * Lists seventeen names for the QAC group: assessment centers with their tasks, task catalogs,
 * materials, observation dimensions, assessments and operationalizations.
 */
namespace Priletra.life.data
{
    /// <summary>
    /// Every member except the last, Assessmentcenter, carries an Ac prefix.
    /// </summary>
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
        Assessmentcenter,
    }
}
