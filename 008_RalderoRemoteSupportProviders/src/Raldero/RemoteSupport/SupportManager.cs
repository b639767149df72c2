/*
 * Provider builds a new client instance on every read, so callers never share one.
 */
namespace Raldero.RemoteSupport
{
	public class SupportManager
	{
		public IRemoteSupportProvider Provider => new Providers.FastViewerClient();
    }
}
