/*
 * Exposes one settable Instance, typed only as object.
 */
namespace Priletra.life.Zeiterfassung;

public interface IObjectInstanceService
{
    object Instance { get; set; }
}
