/*
 * Contract with a single parameterless void method, HandlungsbedarfPopupClosed.
 */
using System.Net.Mime;
using System.Runtime.CompilerServices;

namespace Priletra.life
{
    public interface ISupportsHandlungsbedarf
    {
        void HandlungsbedarfPopupClosed();
    }
}
