/*
 * Common contract for remote-support providers, limited to a display name and a version.
 */
using System;

namespace Raldero.RemoteSupport
{
	public interface IRemoteSupportProvider
	{
		public string ProviderName { get; }
		public Version Version { get; }
	}
}
