/*
 * Holds the provider name, credentials and base address that Client reads to build URLs and the
 * Basic header. The constructor rejects a null provider, user name or password, and the Uri
 * constructor rejects a malformed address.
 */
using System;
using System.Security;

namespace Priletra.renvaren
{
    public class Connection
	{
		protected internal string ProviderBE = "crm-demo";
		protected internal string Username = "demo-ws";
		protected internal SecureString Password;
		protected internal Uri WebServiceAddressBE;

		public Connection(string ProviderURL, string ProviderBE, string Username, SecureString Password)
		{
			this.ProviderBE = ProviderBE ?? throw new ArgumentNullException("ProviderBE");
			this.Username = Username ?? throw new ArgumentNullException("Username");
			this.Password = Password ?? throw new ArgumentNullException("Password");
			this.WebServiceAddressBE = new Uri(ProviderURL) ?? throw new ArgumentNullException("ProviderURL");
			this.CheckVersion();
		}

		private void CheckVersion()
		{
		}
	}
}
