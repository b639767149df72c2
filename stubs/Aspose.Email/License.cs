// Stand-in for Aspose.Email.License. The licence check stays in force: this stand-in knows no valid key, so
// SetLicense refuses every licence it is given.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream) => throw new InvalidOperationException("Aspose.Email: the licence is not valid.");

        public void SetLicense(string licenseName) => throw new InvalidOperationException("Aspose.Email: the licence is not valid.");
    }
}
