using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Priletra.DATEV;

/// <summary>
/// One exchange file: its header and its records. Load reads and Save writes the DATEV format
/// (EXTF/DTVF, .csv) or the HS format (.df2). Both are ANSI text lines of fields separated by ';',
/// text in quotes: line 1 the header, line 2 the column captions (the DisplayName labels of the
/// record class), then one line per record. An HS file has "HS" in its first header field and
/// starts every record with its HsModus letter.
/// </summary>
public class Schnittstelle
{
    private const string HsKennzeichen = "HS";
    private const string Unbekannt = "Importformat noch nicht implementiert.";
    private const string Zeitstempel = "yyyyMMddHHmmssfff";
    private const string Tag = "yyyyMMdd";

    // Amounts are written with a decimal comma and no grouping, e.g. 1234,5.
    private static readonly NumberFormatInfo Zahlen = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };

    static Schnittstelle()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    private static Encoding Zeichensatz => Encoding.GetEncoding(1252);

    private readonly string Benutzer;

    /// <summary>
    /// The user is written as "Exportiert von" and, after Load, as "Importiert von"; the acronym is
    /// the Diktatkürzel of a new export.
    /// </summary>
    public Schnittstelle(string Benutzer, string Kürzel)
    {
        this.Benutzer = Benutzer;
        Header = new SchnittstellenHeader { ExportiertVon = Benutzer, Diktatkürzel = Kürzel };
    }

    public SchnittstellenHeader Header { get; private set; }

    public List<SchnittstellenDaten> Daten { get; } = new List<SchnittstellenDaten>();

    /// <summary>
    /// Reads header and records. A provider other than DATEV or HS, a file that is not of that
    /// provider, or a Datenkategorie without a record class throws NotImplementedException.
    /// </summary>
    public void Load(Stream S, Provider Provider)
    {
        bool Hs = IsHs(Provider);
        using var Reader = new StreamReader(S, Zeichensatz, true, 4096, leaveOpen: true);
        var Kopf = Felder(Reader.ReadLine() ?? string.Empty);
        string F(int i) => i < Kopf.Count ? Kopf[i] : string.Empty;

        if (Hs ? F(0) != HsKennzeichen : !Enum.GetNames<FormatKennzeichen>().Contains(F(0)))
            throw new NotImplementedException(Unbekannt);
        var Kategorie = (Datenkategorien)(Zahl(F(2)) ?? 0);
        var Satzart = Satztyp(Kategorie);

        // Field 5 (Formatversion) follows from the Datenkategorie; fields 23, 25, 26, 29 and 30
        // are reserved.
        Header = new SchnittstellenHeader
        {
            FormatKZ = Hs ? FormatKennzeichen.EXTF : Enum.Parse<FormatKennzeichen>(F(0)),
            Version = Zahl(F(1)) ?? 0,
            Datenkategorie = Kategorie,
            Formatname = (Formatnamen?)EnumToEnumDescriptionConverter.Instance.ConvertBack(F(3), typeof(Formatnamen), typeof(Formatnamen), CultureInfo.InvariantCulture) ?? Formatnamen.None,
            Erzeugt = Datum(F(5), Zeitstempel) ?? default,
            Importiert = DateTime.Now,
            Herkunft = Text(F(7)),
            ExportiertVon = Text(F(8)),
            ImportiertVon = Benutzer,
            Berater = Zahl(F(10)) ?? 0,
            Mandant = Zahl(F(11)) ?? 0,
            WjBeginn = Datum(F(12), Tag),
            Sachkontennummernlänge = Zahl(F(13)) ?? 0,
            DatumVon = Datum(F(14), Tag),
            DatumBis = Datum(F(15), Tag),
            Bezeichnung = Text(F(16)),
            Diktatkürzel = Text(F(17)),
            Buchungstyp = (Buchungstypen?)Zahl(F(18)),
            Rechnungslegungstyp = (Rechnungslegungstypen?)Zahl(F(19)),
            Festschreibung = (FestschreibungTyp?)Zahl(F(20)),
            WKZ = Text(F(21)),
            Derivatskennzeichen = Text(F(23)),
            SKR = Text(F(26)),
            BranchenLösungsId = Zahl(F(27)),
            Anwendungsinformation = Text(F(30))
        };

        // Columns are found by caption, so unknown columns (and the HS Modus) are skipped.
        var Spalten = SpaltenVon(Satzart).ToDictionary(y => y.Name);
        var Zuordnung = Felder(Reader.ReadLine() ?? string.Empty).Select(y => Spalten.GetValueOrDefault(y)).ToArray();
        string? Zeile;
        while ((Zeile = Reader.ReadLine()) != null)
        {
            if (Zeile.Length == 0) continue;
            var Werte = Felder(Zeile);
            var Satz = (SchnittstellenDaten)Activator.CreateInstance(Satzart)!;
            for (int i = 0; i < Werte.Count && i < Zuordnung.Length; i++)
                if (Zuordnung[i] != null && Werte[i].Length > 0)
                    Zuordnung[i]!.Setzen(Satz, Wert(Werte[i], Zuordnung[i]!));
            Daten.Add(Satz);
        }
    }

    /// <summary>
    /// Writes header and records in the layout Load reads. HS records are written as NeuAnlegen.
    /// </summary>
    public void Save(Stream S, Provider Provider)
    {
        bool Hs = IsHs(Provider);
        var Spalten = SpaltenVon(Satztyp(Header.Datenkategorie));
        using var Writer = new StreamWriter(S, Zeichensatz, 4096, leaveOpen: true) { NewLine = "\r\n" };
        var H = Header;
        Writer.WriteLine(string.Join(";",
            Q(Hs ? HsKennzeichen : H.FormatKZ.ToString()), H.Version, (int)H.Datenkategorie,
            Q((string?)EnumToEnumDescriptionConverter.Instance.Convert(H.Formatname, typeof(string), typeof(Formatnamen), CultureInfo.InvariantCulture)),
            H.Formatversion, H.Erzeugt.ToString(Zeitstempel, CultureInfo.InvariantCulture),
            H.Importiert?.ToString(Zeitstempel, CultureInfo.InvariantCulture), Q(H.Herkunft), Q(H.ExportiertVon), Q(H.ImportiertVon),
            H.Berater, H.Mandant, H.WjBeginn?.ToString(Tag, CultureInfo.InvariantCulture), H.Sachkontennummernlänge,
            H.DatumVon?.ToString(Tag, CultureInfo.InvariantCulture), H.DatumBis?.ToString(Tag, CultureInfo.InvariantCulture),
            Q(H.Bezeichnung), Q(H.Diktatkürzel), (int?)H.Buchungstyp, (int?)H.Rechnungslegungstyp, (int?)H.Festschreibung,
            Q(H.WKZ), Q(H.Reserviert23), Q(H.Derivatskennzeichen), Q(H.Reserviert25), Q(H.Reserviert26), Q(H.SKR),
            H.BranchenLösungsId, Q(H.Reserviert29), Q(H.Reserviert30), Q(H.Anwendungsinformation)));
        Writer.WriteLine((Hs ? "Modus;" : string.Empty) + string.Join(";", Spalten.Select(y => y.Name)));
        foreach (var Satz in Daten)
            Writer.WriteLine((Hs ? ((char)HsModus.NeuAnlegen) + ";" : string.Empty) + string.Join(";", Spalten.Select(y => Feld(y.Lesen(Satz), y))));
    }

    private static bool IsHs(Provider Provider) => Provider switch
    {
        Provider.DATEV => false,
        Provider.HS => true,
        _ => throw new NotImplementedException("Provider is not implemented.")
    };

    private static Type Satztyp(Datenkategorien Kategorie) => Kategorie switch
    {
        Datenkategorien.Buchungsstapel => typeof(SchnittstellenBuchungsdaten),
        Datenkategorien.DebitorenKreditoren => typeof(SchnittstellenDebitorenKreditoren),
        Datenkategorien.Sachkontenbeschriftungen => typeof(SchnittstellenKontenbeschriftungen),
        _ => throw new NotImplementedException(Unbekannt)
    };

    /// <summary>
    /// One column: a labelled property of the record, or one property of one list slot (e.g.
    /// "Beleginfo - Art 1"). A list gets as many slots as a new record gives it capacity.
    /// </summary>
    private sealed class Spalte(string Name, PropertyInfo Eigenschaft, PropertyInfo? Element = null, int Nummer = 0)
    {
        public string Name { get; } = Name;
        public PropertyInfo Feld => Element ?? Eigenschaft;

        public object? Lesen(SchnittstellenDaten Satz)
        {
            var W = Eigenschaft.GetValue(Satz);
            if (Element == null) return W;
            var Liste = (IList?)W;
            return Liste != null && Nummer < Liste.Count ? Element.GetValue(Liste[Nummer]) : null;
        }

        public void Setzen(SchnittstellenDaten Satz, object? W)
        {
            if (Element == null) { Eigenschaft.SetValue(Satz, W); return; }
            var Liste = (IList)Eigenschaft.GetValue(Satz)!;
            while (Liste.Count <= Nummer) Liste.Add(Activator.CreateInstance(Element.DeclaringType!));
            Element.SetValue(Liste[Nummer], W);
        }
    }

    // The columns stand in the order their properties are declared, except these, which the EXTF
    // layout places right after the named property.
    private static readonly Dictionary<string, string> Plätze = new()
    {
        [nameof(SchnittstellenBuchungsdaten.Beleginfo)] = nameof(SchnittstellenBuchungsdaten.Beleglink),
        [nameof(SchnittstellenBuchungsdaten.Zusatzinfo)] = nameof(SchnittstellenBuchungsdaten.Bu49Funktionsergänzung),
        [nameof(SchnittstellenBuchungsdaten.Festschreibung)] = nameof(SchnittstellenBuchungsdaten.KennzeichenSoBilBuchung),
        [nameof(SchnittstellenDebitorenKreditoren.Bankkonten)] = nameof(SchnittstellenDebitorenKreditoren.BemerkungSonstige),
    };

    private static List<Spalte> SpaltenVon(Type Satzart)
    {
        var Muster = Activator.CreateInstance(Satzart);
        var Spalten = new List<Spalte>();
        var Eigenschaften = Satzart.GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(y => y.MetadataToken).ToList();
        foreach (var P in Eigenschaften.Where(y => Plätze.ContainsKey(y.Name)).ToList())
        {
            Eigenschaften.Remove(P);
            Eigenschaften.Insert(Eigenschaften.FindIndex(y => y.Name == Plätze[P.Name]) + 1, P);
        }
        foreach (var P in Eigenschaften)
        {
            var Name = P.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName;
            if (Name == null) continue;
            if (P.PropertyType.IsGenericType && typeof(IList).IsAssignableFrom(P.PropertyType))
            {
                var Plätze = (int)P.PropertyType.GetProperty("Capacity")!.GetValue(P.GetValue(Muster))!;
                var Elemente = P.PropertyType.GetGenericArguments()[0].GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(y => y.CanWrite).OrderBy(y => y.MetadataToken).ToArray();
                for (int i = 0; i < Plätze; i++)
                    foreach (var E in Elemente)
                        Spalten.Add(new Spalte($"{Name} - {E.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? E.Name} {i + 1}", P, E, i));
            }
            else
                Spalten.Add(new Spalte(Name, P));
        }
        return Spalten;
    }

    /// <summary>
    /// Text in quotes, yes/no as 1/0, the Soll/Haben mark as "S"/"H", other enums as their number, amounts with a decimal comma, dates
    /// as TTMMJJJJ except the Belegdatum, which is TTMM (its year comes from the header).
    /// </summary>
    private static string Feld(object? W, Spalte Spalte) => W switch
    {
        null => string.Empty,
        string T => Q(T),
        bool B => B ? "1" : "0",
        SollHaben SH => Q(SH == SollHaben.H ? "H" : "S"),
        Enum => System.Convert.ToInt32(W).ToString(CultureInfo.InvariantCulture),
        DateTime D => D.ToString(Spalte.Feld.Name == nameof(SchnittstellenBuchungsdaten.Belegdatum) ? "ddMM" : "ddMMyyyy", CultureInfo.InvariantCulture),
        IFormattable F => F.ToString(null, Zahlen),
        _ => Q(W.ToString())
    };

    private object Wert(string T, Spalte Spalte)
    {
        var Typ = Nullable.GetUnderlyingType(Spalte.Feld.PropertyType) ?? Spalte.Feld.PropertyType;
        if (Typ == typeof(string)) return T;
        if (Typ == typeof(bool)) return T == "1";
        if (Typ.IsEnum) return Enum.Parse(Typ, T);
        if (Typ == typeof(DateTime))
        {
            if (T.Length != 4) return DateTime.ParseExact(T, "ddMMyyyy", CultureInfo.InvariantCulture);
            // A batch that runs into the next year has its early months in that year.
            var Datum = DateTime.ParseExact(T + (Header.DatumVon ?? Header.WjBeginn ?? DateTime.Today).Year, "ddMMyyyy", CultureInfo.InvariantCulture);
            return Datum < Header.DatumVon ? Datum.AddYears(1) : Datum;
        }
        return System.Convert.ChangeType(T, Typ, Zahlen);
    }

    private static string Q(string? T) => T == null ? string.Empty : "\"" + T.Replace("\"", "\"\"") + "\"";

    private static string? Text(string T) => T.Length == 0 ? null : T;

    private static int? Zahl(string T) => T.Length == 0 ? null : int.Parse(T, CultureInfo.InvariantCulture);

    private static DateTime? Datum(string T, string Format) => T.Length == 0 ? null : DateTime.ParseExact(T, Format, CultureInfo.InvariantCulture);

    /// <summary>
    /// Splits a line at the semicolons outside quotes; "" inside quotes is one quote.
    /// </summary>
    private static List<string> Felder(string Zeile)
    {
        var Ergebnis = new List<string>();
        var Feld = new StringBuilder();
        bool InText = false;
        for (int i = 0; i < Zeile.Length; i++)
        {
            char c = Zeile[i];
            if (c == '"')
            {
                if (InText && i + 1 < Zeile.Length && Zeile[i + 1] == '"') { Feld.Append('"'); i++; }
                else InText = !InText;
            }
            else if (c == ';' && !InText) { Ergebnis.Add(Feld.ToString()); Feld.Clear(); }
            else Feld.Append(c);
        }
        Ergebnis.Add(Feld.ToString());
        return Ergebnis;
    }
}
