/*
 * A second provider that only reports its name and version and offers no session operations.
 */
using System;

namespace Raldero.RemoteSupport.Providers
{
    public class PcVisitClient : IRemoteSupportProvider
    {
        public string ProviderName => "pcvisit";

        public Version Version => new Version("15.0");
    }
}
