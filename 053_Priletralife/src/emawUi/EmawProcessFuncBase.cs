/*
 * Common abstract base of the function nodes; it adds nothing to EmawProcess.
 */
namespace Priletra.life.emawUi
{
    public abstract class EmawProcessFuncBase : EmawProcess
    {
        protected EmawProcessFuncBase() : base() { }
    }
}
