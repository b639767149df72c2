/*
 * Wraps a single CustomPageModel in its CustomPage property.
 */
using Priletra.life.Configurator;

namespace Priletra.life.Content.Library.Vorlagenverwaltung;

public class CustomPageExportModel
{
    public CustomPageModel CustomPage { get; set; }
}
