// Stand-in for Aspose.Words.License. The licence check stays in force: this stand-in knows no valid key, so
// SetLicense refuses every licence it is given.
using System;
using System.IO;

namespace Aspose.Words
{
    public class License
    {
        public void SetLicense(Stream stream) => throw new InvalidOperationException("Aspose.Words: the licence is not valid.");

        public void SetLicense(string licenseName) => throw new InvalidOperationException("Aspose.Words: the licence is not valid.");
    }
}
