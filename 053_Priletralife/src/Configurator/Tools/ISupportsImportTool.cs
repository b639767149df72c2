namespace Priletra.life.Configurator.Tools;

/// <summary>
/// A designer field whose value a table import can fill; the import lists these fields of a
/// custom page and writes the column into the chosen one.
/// </summary>
public interface ISupportsImportTool
{
}
