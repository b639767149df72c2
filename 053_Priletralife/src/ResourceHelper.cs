using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Priletra.life;

/// <summary>
/// Reads the lists the program keeps beside itself: the KURSNET certifiers stand one to a line in
/// Zertifizierer.txt as number|name 1|name 2|name 3|street|postcode|town|remarks.
/// </summary>
internal static class ResourceHelper
{
    internal static IEnumerable<string> GetZertifizierer()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "Zertifizierer.txt");
        return File.Exists(path) ? File.ReadLines(path).Where(x => !string.IsNullOrWhiteSpace(x)) : [];
    }
}
