/*
 * Enumerates print triggers: interactive calls, calls from program code, and document export.
 */
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Enums;

namespace Raldero.Infrastructure.Messages;

public enum PrintReasons
{
    GlobalInteractiveCall,
    GlobalInteractiveCallBackstage,
    Programmatic,
    ExportDocument
}
