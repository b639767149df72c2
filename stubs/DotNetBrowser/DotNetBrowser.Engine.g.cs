// Stand-in for DotNetBrowser (DotNetBrowser.Engine, DotNetBrowser.Chromium), not served here: the engine options and
// the binaries extractor that 018's setup helper calls. The stand-in ships no Chromium binaries, so extracting refuses.
namespace DotNetBrowser.Engine
{
    public partial class EngineOptions
    {
        public string ChromiumDirectory { get; private set; }
        public BinariesExtractionOptions BinariesExtractionOptions { get; private set; }

        public partial class Builder
        {
            public string ChromiumDirectory { get; set; }
            public BinariesExtractionOptions BinariesExtractionOptions { get; set; }

            public EngineOptions Build() => new EngineOptions { ChromiumDirectory = ChromiumDirectory, BinariesExtractionOptions = BinariesExtractionOptions };
        }
    }

    public partial class BinariesExtractionOptions
    {
        public BinariesExtractionOptions(bool enabled) { }
    }
}

namespace DotNetBrowser.Chromium
{
    public partial class ChromiumBinariesExtractor
    {
        public void ExtractBinariesIfNecessary(DotNetBrowser.Engine.EngineOptions options)
        {
            throw new System.NotSupportedException("The DotNetBrowser stand-in ships no Chromium binaries to extract into " + options.ChromiumDirectory);
        }
    }
}
