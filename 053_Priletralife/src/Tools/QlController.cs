/*
 * Holds global switches as static settable properties with no default other than false, plus the
 * current Mandant ID, which is null when MainModule.ActMandant is null.
 */
namespace Priletra.life.Tools
{
	public static class QlUserMandantController
	{
		public static bool UsesMandant { get; set; }
		public static int? CurrentMandantId => MainModule.ActMandant?.ID;
	}

	public static class QlCertController
	{
		public static bool UseCertCreate { get; set; }
	}

	public static class QlConnectController
	{
		public static bool AllowConnect { get; set; }
	}

	public static class QlControlController
	{
		public static bool NumberRegistered { get; set; }
	}

	public static class QlNPControlController
	{
		public static bool CheckIfNumberRegistered { get; set; }
	}
}
