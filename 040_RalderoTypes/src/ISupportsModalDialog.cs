/*
 * Lets a modal dialog report whether it has a result and hand that result out as an object.
 */
using System;

namespace Raldero.Types
{
    public interface ISupportsModalDialog
    {
        Boolean HasReturnValue { get; }
        Object GetReturnValue();
    }
}
