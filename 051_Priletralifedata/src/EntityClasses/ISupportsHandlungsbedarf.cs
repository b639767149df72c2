/*
 * Contract for entities that get and set a Handlungsbedarf value.
 */
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

public interface ISupportsHandlungsbedarf
{
    HandlungsbedarfType Handlungsbedarf { get; set; }
}
