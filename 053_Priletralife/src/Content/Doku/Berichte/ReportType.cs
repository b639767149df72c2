/*
 * Distinguishes report definitions from the template manager. Values start at 1, so 0 is not a
 * member.
 */
namespace Priletra.life.Content.Doku.Berichte;

internal enum ReportType
{
    ReportDefinition = 1,
    TemplateManager = 2,
}
