/*
 * Gives a tool a settable TnId naming the participation it works on.
 */
namespace Priletra.life.Configurator.Tools;

public interface ITeilnahmeTool
{
    int TnId { get; set; }
}
