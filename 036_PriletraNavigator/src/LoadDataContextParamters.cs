/*
 * Pairs a context id with an optional argument; the one-argument constructor leaves the argument
 * null.
 */
namespace Priletra.Navigator
{
    public class LoadDataContextParamters(string ContextId, object Argument)
    {
        public LoadDataContextParamters(string ContextId) : this(ContextId, null)
        {
        }

        public string ContextId { get; set; } = ContextId;

        public object Argument { get; set; } = Argument;
    }
}
