/*
 * Dialog contract supplying a result object, a flag and a callback action.
 */
using System;

namespace Raldero.Infrastructure.Interfaces;

public interface ISupportDialogResult
{
    bool ReturnDialogResult { get; set; }
    Action ReturnDialogResultAction { get; set; }
    object GetDialogResult();
}
