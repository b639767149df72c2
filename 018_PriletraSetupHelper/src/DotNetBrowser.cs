/*
 * Extracts the Chromium binaries for DotNetBrowser into the given target directory, passing engine
 * options that point there to the extractor.
 */
using DotNetBrowser.Chromium;
using DotNetBrowser.Engine;

namespace Priletra.Setup.Helper
{
	public static class DotNetBrowser
	{
		public static void Install( string TargetDir )
		{
			var _engineOptions = new EngineOptions.Builder()
			{
				ChromiumDirectory = TargetDir,
				BinariesExtractionOptions = new BinariesExtractionOptions( false ),
			}.Build();

			new ChromiumBinariesExtractor().ExtractBinariesIfNecessary( _engineOptions );
		}
	}
}
