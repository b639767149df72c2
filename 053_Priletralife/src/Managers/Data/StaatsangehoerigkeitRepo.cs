using System.Text;
using System.Text.Json;

namespace Priletra.Ql.XRepo;

/// <summary>
/// The DESTATIS code list of citizenships as the XRepository exports it in JSON: "spalten" names
/// the columns (spaltennameTechnisch, spaltennameLang), "daten" holds one array of values a row.
/// A column is matched to a row property by its name without spaces, signs and umlauts.
/// </summary>
public class StaatsangehörigkeitRepo
{
    public class Zeile
    {
        public string DeStatisSchluesselStaatsangehoerigkeit { get; set; }
        public string Suchbegriff { get; set; }
        public string StaatsnameKurz { get; set; }
        public string StaatsnameVoll { get; set; }
        public string Staatsangehoerigkeit { get; set; }
        public string ISO2 { get; set; }
        public string ISO3 { get; set; }
    }

    public Zeile[] Daten { get; private set; } = [];

    public static StaatsangehörigkeitRepo ImportJson(string Json)
    {
        using var doc = JsonDocument.Parse(Json);
        var root = doc.RootElement;
        var properties = typeof(Zeile).GetProperties().ToDictionary(p => Key(p.Name));
        // The property of each column, null for a column the rows do not hold.
        var columns = root.GetProperty("spalten").EnumerateArray()
            .Select(s => new[] { "spaltennameTechnisch", "spaltennameLang" }
                .Select(n => s.TryGetProperty(n, out var v) && v.ValueKind == JsonValueKind.String ? properties.GetValueOrDefault(Key(v.GetString())) : null)
                .FirstOrDefault(p => p != null))
            .ToArray();

        var rows = new List<Zeile>();
        foreach (var daten in root.GetProperty("daten").EnumerateArray())
        {
            var row = new Zeile();
            int i = 0;
            foreach (var value in daten.EnumerateArray())
            {
                if (i < columns.Length && columns[i] != null)
                    columns[i].SetValue(row, value.ValueKind == JsonValueKind.Null ? null : value.ToString());
                i++;
            }
            rows.Add(row);
        }
        return new StaatsangehörigkeitRepo { Daten = rows.ToArray() };
    }

    private static string Key(string Name)
    {
        var key = new StringBuilder();
        foreach (char c in Name.ToLowerInvariant())
        {
            if (c == 'ä') key.Append("ae");
            else if (c == 'ö') key.Append("oe");
            else if (c == 'ü') key.Append("ue");
            else if (c == 'ß') key.Append("ss");
            else if (char.IsLetterOrDigit(c)) key.Append(c);
        }
        return key.ToString();
    }
}
