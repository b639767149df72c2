/*
 * Lets a tool hold a settable NameType.NameFormat for formatting names.
 */
namespace Priletra.life.Configurator.Tools;

public interface IToolSupportsNameFormatting
{
    data.ValueTypeClasses.NameType.NameFormat NameFormat { get; set; }
}
