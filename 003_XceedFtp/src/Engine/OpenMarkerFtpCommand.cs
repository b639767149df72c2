/*
 * Marker command that carries a unique ID; GetCopy builds a new instance from the template through
 * the base class.
 */
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class OpenMarkerFtpCommand : MarkerFtpCommand
	{
		public OpenMarkerFtpCommand(int uniqueID)
			: base(uniqueID)
		{
		}

		protected OpenMarkerFtpCommand(OpenMarkerFtpCommand template)
			: base(template)
		{
		}

		public override BaseFtpCommand GetCopy()
		{
			return new OpenMarkerFtpCommand(this);
		}
	}
}
