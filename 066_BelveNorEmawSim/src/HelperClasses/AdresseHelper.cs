/*
 * Builds random German-style contact data for simulated persons: streets, house numbers, optional
 * address additions, phone and mobile numbers, cities with postal codes, and e-mail addresses. All
 * methods draw from one shared Random. GetRandomCity relies on the PLZ list being filled.
 */
using Priletra.Resources;
using System;
using System.Linq;
using System.Threading;

namespace BelveNor.EmawSim.HelperClasses;
internal static class AdresseHelper
{
	#region Fields

	private static readonly string[] StrPrefix = new[]
	{
		"Haupt", "Dorf", "Markt", "Blumen", "Rosen", "Marien", "Tulpen", "Garten", "Wiesen", "Wald", "Linden", "Birken",
		"Buchen", "Kastanien", "Ahorn", "Eichen", "Kiefern", "Erlen", "Berg", "Tal", "Ring", "Bach", "See", "Sonnen", "Mond",
		"Amsel", "Finken", "Drossel", "Lerchen", "Falken", "Bahnhofs", "Rathaus", "Schul", "Friedhof", "Brunnen", "Mühlen",
		"Schloss", "Post", "Kirch", "Beethoven", "Schiller", "Goethe", "Lessing", "Friedrich"
	};

	private static readonly string[] Providers = {
		"yahoo.con",
		"google.con",
		"gmx.ned",
		"hotmail.con",
		"t-online.dee",
		"online.con"
	};

	private static readonly string[] Zusätze =
	{
		"hinterm Haus",
		"links oben",
		"o. V. i. A.",
		"im Hinterhof",
		"Abteilung B"
	};

	private static readonly string[] StrSuffix =
	{
		"weg",
		"str.",
		"alle",
		"blvd.",
		" Platz",
		"gasse"
	};

	private static readonly string[] Separatoren =
	{
		"",
		"-",
		"/",
		" - ",
		" ",
		" / ",
		"/ "
	};

	private static readonly PLZ Postleitzahlen = new PLZ();

	private static readonly Random Rng = new Random();

	#endregion

	#region public/internal Methods

	/// <summary>
	/// Joins one prefix and one suffix with no space, so "Linden" and "weg" give "Lindenweg"; only
	/// the " Platz" suffix brings its own space.
	/// </summary>
	public static string GetRandomStreet() => StrPrefix[Rng.Next(StrPrefix.Length)] + StrSuffix[Rng.Next(StrSuffix.Length)];

	public static string GetRandomZusatz()
	{
		// Next(30) gives 0..29, so about one call in 30 returns an addition and the rest return
		// null.
		var Chance = Rng.Next(30);
		if (Chance < 1)
			return Zusätze[Rng.Next(Zusätze.Length)];
		return null;
	}

	public static string GetRandomHouseNr()
	{
		// Next(80) % 50 gives 0..49, with 0..29 twice as likely. In 2 of 10 calls Next(80) % 60 is
		// added, then 1, so numbers run 1..109. In 2 of 15 calls a letter follows; "a" is twice as
		// likely because Next(4) % 3 maps 3 to 0. Example: 73 % 50 = 23, nothing added, gives
		// "24".
		return
			$"{((Rng.Next(80) % 50) + ((Rng.Next(10) < 2) ? (Rng.Next(80) % 60) : 0) + 1)}{((Rng.Next(15) < 2) ? (("abc"[Rng.Next(4) % 3]).ToString()) : "")}";
	}

	public static string GetRandomTelNumber()
	{
		// The separator may be empty; each case appends a zero-padded three-digit draw, so 7
		// becomes "007".
		var Separator = Separatoren[Rng.Next(Separatoren.Length)];
		var Chance = Rng.Next(5);
		switch (Chance)
		{
			case 0:
				return $"030{Separator}23125{Rng.Next(1000):000}";

			case 1:
				return $"069{Separator}90009{Rng.Next(1000):000}";

			case 2:
				return $"040{Separator}66969{Rng.Next(1000):000}";

			case 3:
				return $"0221{Separator}4710{Rng.Next(1000):000}";

			case 4:
				return $"089{Separator}99998{Rng.Next(1000):000}";

			default:
				return $"+1 555-{Rng.Next(1000000):000000}";
		}
	}

	public static string GetRandomMobilNumber()
	{
		var Separator = Separatoren[Rng.Next(Separatoren.Length)];
		// Of 210 values, 0..99 give a 0176 number and 100..199 a 0171 number, each with a
		// two-digit suffix; 200..209 each pick one fixed number.
		var Chance = Rng.Next(210);
		if (Chance >= 100)
		{
			if (Chance >= 200)
			{
				switch (Chance)
				{
					case 200:
						return "0152" + Separator + "28817386";

					case 201:
						return "0152" + Separator + "8895456";

					case 202:
						return "0152" + Separator + "54599371";

					case 203:
						return "0172" + Separator + "9925904";

					case 204:
						return "0172" + Separator + "9968532";

					case 205:
						return "0172" + Separator + "9973185";

					case 206:
						return "0172" + Separator + "9973186";

					case 207:
						return "0172" + Separator + "9980752";

					case 208:
						return "0174" + Separator + "9091317";

					case 209:
						return "0174" + Separator + "9464308";

					default:
						return $"555-{Rng.Next(1000000):000000}";
				}
			}
			return $"0171{Separator}39200{Rng.Next(100):00}";
		}
		return $"0176{Separator}040690{Rng.Next(100):00}";
	}

	public static void GetRandomCity(out string Name, out string Plz)
	{
		// Blocks the calling thread in 100 ms steps until the postal code list has entries.
		while (!Postleitzahlen.Postleitzahlen.Any()) // Sollte eigetlich nicht passieren
		{
			Thread.Sleep(100);
		}
		// A random skip count below Count gives each entry an equal chance.
		var PLZ = Postleitzahlen.Postleitzahlen.Skip(Rng.Next(Postleitzahlen.Postleitzahlen.Count)).First();
		Name = PLZ.Ort;
		Plz = PLZ.PLZ;
	}

	public static string GetRandomEmail(string Vorname, string Nachname)
	{
		// With no first name, only the surname comes before the "@". Otherwise a coin flip picks
		// "vorname.nachname" or "v.nachname".
		if (string.IsNullOrWhiteSpace(Vorname))
		{
			return NameHelper.NameToLatin(Nachname).ToLower() + "@" + Providers[Rng.Next(Providers.Length)];
		}
		return Rng.Next(2) == 0
			? NameHelper.NameToLatin(Vorname).ToLower() + "." + NameHelper.NameToLatin(Nachname).ToLower() + "@" +
				Providers[Rng.Next(Providers.Length)]
			: NameHelper.NameToLatin(Vorname.Substring(0, 1)).ToLower() + "." + NameHelper.NameToLatin(Nachname).ToLower() + "@" +
				Providers[Rng.Next(Providers.Length)];
	}

	#endregion
}
