/*
 * Time exchange wizard modes: four exports followed by four imports, numbered 0 to 7 by position.
 */
namespace Priletra.life
{
    public enum ZeitenAustauschWizardModi
    {
        ExportDATEV,
        ExportASES,
        ExportAIDA,
        ExportTimeCardEmployees,
        ImportHortimaxPplus,
        ImportSafescanSoftware,
        ImportASES,
        ImportAIDA,
    }
}
