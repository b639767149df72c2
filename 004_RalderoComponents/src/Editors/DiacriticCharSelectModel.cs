/*
 * Builds a picker list of accented, combined and special characters for whatever base character
 * the caller types. A static table pairs each ready-made Unicode string with the keyboard
 * characters that should offer it. The table is built once, the first time an instance is
 * constructed, and the emoticon block is appended at its end. Setting Character filters that table
 * by the first character of the new value, chooses a grid width of 7 or 8 from the size of the
 * result, and raises change notifications for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Infrastructure;

using Raldero.Components.UI;

namespace Raldero.Components.Editors {
	/// <summary>
	///   Provides the logic for Item character pickup behavior.
	/// </summary>
	public class DiacriticCharSelectModel : ViewModelBase {
		/// <summary>
		/// Reports false to ViewModelBase for every instance of this model. What the base class
		/// does with that flag is decided there, not here.
		/// </summary>
		protected override bool ChangeTrackingEnabled { get { return false; } }

		/// <summary>
		/// Starting grid width before Character is ever set. The Character setter later writes its
		/// own widths of 7 or 8 directly and does not read this constant.
		/// </summary>
		public const Int32 DefaultItemsPerRow = 7;

		/// <summary>
		/// Holds the current column count for the picker grid; the Character setter is the only
		/// code in this class that changes it.
		/// </summary>
		private Int32 _ItemsPerRow = DefaultItemsPerRow;
		/// <summary>
		/// Each assignment raises a change for "ItemsPerRow", even when the new value equals the
		/// old one, because the setter does not compare values.
		/// </summary>
		public Int32 ItemsPerRow {
			get { return _ItemsPerRow; }
			set { _ItemsPerRow = value; Changed("ItemsPerRow"); }
		}

		/// <summary>
		/// Stays null until Character is assigned for the first time. The field initializer for
		/// _Char does not run the Character setter, so a freshly constructed model exposes a null
		/// list, not an empty one.
		/// </summary>
		private IEnumerable<String> _CharTableList = null;
		/// <summary>
		/// Read-only to callers and rebuilt only inside the Character setter. After any assignment
		/// it holds an array of strings in the same order as UnicodeKeyMappingTable.
		/// </summary>
		public IEnumerable<String> CharTableList { get { return _CharTableList; } }

		/// <summary>
		/// Shared by all instances and filled lazily by InitUnicodeKeyMappingTable. In each pair
		/// the Key is the Unicode string shown to the user, and the Value is the set of typed
		/// characters that should list it. This is the reverse of the usual lookup-key-first
		/// layout, so code reading it must test Value and return Key.
		/// </summary>
		public static KeyValuePair<String, Char[]>[] UnicodeKeyMappingTable;

		/// <summary>
		/// Single-trigger form: wraps the one character in a one-element array and delegates to the
		/// Char[] overload, so 'A' becomes new[] { 'A' }.
		/// </summary>
		private static KeyValuePair<String, Char[]> GetKeyMapping(Char Key, params Int32[] CodePoints) {
			return GetKeyMapping(new Char[] { Key }, CodePoints);
		}
		/// <summary>
		/// Multi-trigger form: every character of Keys becomes its own trigger. "AE", for example,
		/// lists the result under both 'A' and 'E'. A null Keys throws NullReferenceException at
		/// ToCharArray.
		/// </summary>
		private static KeyValuePair<String, Char[]> GetKeyMapping(String Keys, params Int32[] CodePoints) {
			return GetKeyMapping(Keys.ToCharArray(), CodePoints);
		}
		/// <summary>
		/// Builds one table entry by turning each code point into text and joining the pieces in
		/// argument order. For example ('C', CAPTIAL_LETTER_C, COMBINING_BREVE) yields a two-char
		/// string made of 0x0043 followed by 0x0306, keyed under 'C'.
		/// </summary>
		private static KeyValuePair<String, Char[]> GetKeyMapping(Char[] Keys, params Int32[] CodePoints) {
			// Char.ConvertFromUtf32 returns one UTF-16 char for values up to 0xFFFF and a
			// surrogate pair above that. It throws ArgumentOutOfRangeException for surrogate
			// values or values past 0x10FFFF, so every number in the table must be a valid scalar
			// value.
			IEnumerable<String> UnicodeStrings = (from c in CodePoints select Char.ConvertFromUtf32(c));
			// Concatenating in argument order matters: combining marks must follow the base letter
			// they apply to. A sequence such as base, COMBINING_DOUBLE_MACRON_BELOW, then another
			// letter therefore produces three code points in exactly that order.
			String UnicodeString = String.Join(String.Empty, UnicodeStrings);
			// The joined text becomes the Key and the trigger array the Value, the layout that the
			// Character setter's Where/Select relies on.
			return new KeyValuePair<string, Char[]>(UnicodeString, Keys);
		}

		/// <summary>
		/// Named code points used to build the multi-code-point entries. The 0x03xx values are
		/// combining marks that attach to the preceding base character when the strings are joined.
		/// The letter and precomposed-letter values serve as the base characters.
		/// </summary>
		private const Int32 COMBINING_N = 0,
			COMBINING_GRAVE_ACCENT = 0x0300, // Combining Grave Accent = 768
			COMBINING_ACUTE_ACCENT = 0x0301, // Combining Acute Accent = 769
			COMBINING_CIRCUMFLEX_ACCENT = 0x0302, // Combining Circumflex Accent = 770
			COMBINING_MACRON = 0x0304, // Combining Macron = 772
			COMBINING_BREVE = 0x0306, // Combining Breve = 774
			COMBINING_DOT_ABOVE = 0x0307, // Combining Dot Above = 775
			COMBINING_DIAERESIS = 0x0308, // Combining Diaeresis = 776
			COMBINING_DOUBLE_ACUTE_ACCENT = 0x030B, // Combining Double Acute Accent = 779
			COMBINING_CARON = 0x030C, // Combining Caron = 780
			COMBINING_CANDRABINDU = 0x0310, // Combining Candrabindu = 784
			COMBINING_COMMA_ABOVE_RIGHT = 0x0315, // Combining Comma Above Right = 789
			COMBINING_HORN = 0x031B, // Combining Horn = 795
			COMBINING_DOT_BELOW = 0x0323, // Combining Dot Below = 803
			COMBINING_RING_BELOW = 0x0325, // Combining Ring Below = 805
			COMBINING_COMMA_BELOW = 0x0326, // Combining Comma Below = 806
			COMBINING_CEDILLA = 0x0327, // Combining Cedilla = 807
			COMBINING_OGONEK = 0x0328, // Combining Ogonek = 808
			COMBINING_MACRON_BELOW = 0x0331, // Combining Macron Below = 817
			COMBINING_DOUBLE_MACRON_BELOW = 0x035F, // Combining Double Macron Below = 863
			COMBINING_VERTICAL_LINE_ABOVE = 0x030D, // Combining Vertical Line Above = 781 
			SMALL_LETTER_E_WITH_MACRON = 0x0113, // Small Letter E with Macron = 275
			SMALL_LETTER_E_WITH_MACRON_AND_ACUTE = 0x1E17, // Small Letter E with Macron and Acute = 7703 
			SMALL_LETTER_O_WITH_MACRON = 0x014D, // Small Letter O with Macron = 333
			CAPTIAL_LETTER_A = 0x0041, // Latin Capital Letter A = 65
			CAPTIAL_LETTER_B = 0x0042, // Latin Capital Letter B = 66
			CAPTIAL_LETTER_C = 0x0043, // Latin Capital Letter C = 67
			CAPTIAL_LETTER_D = 0x0044, // Latin Capital Letter D = 68
			CAPTIAL_LETTER_E = 0x0045, // Latin Capital Letter E = 69
			CAPTIAL_LETTER_F = 0x0046, // Latin Capital Letter F = 70
			CAPTIAL_LETTER_G = 0x0047, // Latin Capital Letter G = 71
			CAPTIAL_LETTER_H = 0x0048, // Latin Capital Letter H = 72
			CAPTIAL_LETTER_I = 0x0049, // Latin Capital Letter I = 73
			CAPTIAL_LETTER_J = 0x004A, // Latin Capital Letter J = 74
			CAPTIAL_LETTER_K = 0x004B, // Latin Capital Letter K = 75
			CAPTIAL_LETTER_L = 0x004C, // Latin Capital Letter L = 76
			CAPTIAL_LETTER_M = 0x004D, // Latin Capital Letter M = 77
			CAPTIAL_LETTER_N = 0x004E, // Latin Capital Letter N = 78
			CAPTIAL_LETTER_O = 0x004F, // Latin Capital Letter O = 79
			CAPTIAL_LETTER_P = 0x0050, // Latin Capital Letter P = 80
			CAPTIAL_LETTER_Q = 0x0051, // Latin Capital Letter Q = 81
			CAPTIAL_LETTER_R = 0x0052, // Latin Capital Letter R = 82
			CAPTIAL_LETTER_S = 0x0053, // Latin Capital Letter S = 83
			CAPTIAL_LETTER_T = 0x0054, // Latin Capital Letter T = 84
			CAPTIAL_LETTER_U = 0x0055, // Latin Capital Letter U = 85
			CAPTIAL_LETTER_V = 0x0056, // Latin Capital Letter V = 86
			CAPTIAL_LETTER_W = 0x0057, // Latin Capital Letter W = 87
			CAPTIAL_LETTER_X = 0x0058, // Latin Capital Letter X = 88
			CAPTIAL_LETTER_Y = 0x0059, // Latin Capital Letter Y = 89
			CAPTIAL_LETTER_Z = 0x005A, // Latin Capital Letter Z = 90
			SMALL_LETTER_A = 0x0061, // Latin Small Letter A = 97
			SMALL_LETTER_B = 0x0062, // Latin Small Letter B = 98
			SMALL_LETTER_C = 0x0063, // Latin Small Letter C = 99
			SMALL_LETTER_D = 0x0064, // Latin Small Letter D = 100
			SMALL_LETTER_E = 0x0065, // Latin Small Letter E = 101
			SMALL_LETTER_F = 0x0066, // Latin Small Letter F = 102
			SMALL_LETTER_G = 0x0067, // Latin Small Letter G = 103
			SMALL_LETTER_H = 0x0068, // Latin Small Letter H = 104
			SMALL_LETTER_I = 0x0069, // Latin Small Letter I = 105
			SMALL_LETTER_J = 0x006A, // Latin Small Letter J = 106
			SMALL_LETTER_K = 0x006B, // Latin Small Letter K = 107
			SMALL_LETTER_L = 0x006C, // Latin Small Letter L = 108
			SMALL_LETTER_M = 0x006D, // Latin Small Letter M = 109
			SMALL_LETTER_N = 0x006E, // Latin Small Letter N = 110
			SMALL_LETTER_O = 0x006F, // Latin Small Letter O = 111
			SMALL_LETTER_P = 0x0070, // Latin Small Letter P = 112
			SMALL_LETTER_Q = 0x0071, // Latin Small Letter Q = 113
			SMALL_LETTER_R = 0x0072, // Latin Small Letter R = 114
			SMALL_LETTER_S = 0x0073, // Latin Small Letter S = 115
			SMALL_LETTER_T = 0x0074, // Latin Small Letter T = 116
			SMALL_LETTER_U = 0x0075, // Latin Small Letter U = 117
			SMALL_LETTER_V = 0x0076, // Latin Small Letter V = 118
			SMALL_LETTER_W = 0x0077, // Latin Small Letter W = 119
			SMALL_LETTER_X = 0x0078, // Latin Small Letter X = 120
			SMALL_LETTER_Y = 0x0079, // Latin Small Letter Y = 121
			SMALL_LETTER_Z = 0x007A; // Latin Small Letter Z = 122

		/// <summary>
		/// Runs from every constructor call but only populates the table the first time, so all
		/// instances share one array. The order of entries here becomes the display order in the
		/// picker. Capital letters come first, then small letters, then the "Others" group, and
		/// finally the block from GetEmoticons.
		/// </summary>
		private static void InitUnicodeKeyMappingTable() {
			#region KeyMapping
			// Guard that makes repeated construction cheap: once the static array exists it is
			// never rebuilt or extended by this method.
			if (UnicodeKeyMappingTable != null)
				return;

			// The literal array is combined with the emoticon entries by Concat and then
			// materialized with ToArray, so the stored table is a fixed array. Its order is the
			// literal entries followed by the generated ones. Triggers are case-sensitive chars,
			// which is why capital and small sections list separate entries. The same trigger may
			// appear in many entries, and multi-character trigger strings make one entry reachable
			// from several keys.
			UnicodeKeyMappingTable = (new KeyValuePair<String, Char[]>[]{
				//--------------------- Capital letters -------------------
				// A
				GetKeyMapping('A', CAPTIAL_LETTER_A, COMBINING_DOUBLE_ACUTE_ACCENT),
				GetKeyMapping('A', 192),
				GetKeyMapping('A', 193),
				GetKeyMapping('A', 194),
				GetKeyMapping('A', 195),
				GetKeyMapping('A', 196),
				GetKeyMapping('A', 197),
				GetKeyMapping('A', 256),
				GetKeyMapping('A', 258),
				GetKeyMapping('A', 260),
				GetKeyMapping('A', 461),
				GetKeyMapping('A', 478),
				GetKeyMapping('A', 506),
				GetKeyMapping('A', 7840),
				GetKeyMapping('A', 7840, COMBINING_DIAERESIS),
				GetKeyMapping('A', 7842),
				GetKeyMapping('A', 7844),
				GetKeyMapping('A', 7846),
				GetKeyMapping('A', 7848),
				GetKeyMapping('A', 7850),
				GetKeyMapping('A', 7852),
				GetKeyMapping('A', 7854),
				GetKeyMapping('A', 7856),
				GetKeyMapping('A', 7858),
				GetKeyMapping('A', 7860),
				GetKeyMapping('A', 7862),
				GetKeyMapping("AE", 198),
				GetKeyMapping("AE", 482),
				GetKeyMapping("AE", 508),
				// B
				GetKeyMapping('B', 7682),
				GetKeyMapping('B', 7686),
				GetKeyMapping("Bb", 222),
				// C
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_MACRON),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_BREVE),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_DIAERESIS),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_COMMA_ABOVE_RIGHT),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_DOT_BELOW),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_COMMA_BELOW),
				GetKeyMapping('C', CAPTIAL_LETTER_C, COMBINING_OGONEK, COMBINING_BREVE),
				GetKeyMapping('C', 199),
				GetKeyMapping('C', 199, COMBINING_BREVE),
				GetKeyMapping('C', 262),
				GetKeyMapping('C', 264),
				GetKeyMapping('C', 266),
				GetKeyMapping('C', 268),
				GetKeyMapping('C', 268, COMBINING_COMMA_ABOVE_RIGHT),
				GetKeyMapping('C', 268, COMBINING_DOT_BELOW),
				GetKeyMapping('C', 391),
				
				// D
				GetKeyMapping('D', CAPTIAL_LETTER_D, COMBINING_CIRCUMFLEX_ACCENT),
				GetKeyMapping('D', 270),
				GetKeyMapping('D', 272),
				GetKeyMapping('D', 7690),
				GetKeyMapping('D', 7692),
				GetKeyMapping('D', 7694),
				GetKeyMapping('D', 7696),
				GetKeyMapping("DEO", 208),
				// E
				GetKeyMapping('E', 200),
				GetKeyMapping('E', 201),
				GetKeyMapping('E', 202),
				GetKeyMapping('E', 203),
				GetKeyMapping('E', 274),
				GetKeyMapping('E', 276),
				GetKeyMapping('E', 278),
				GetKeyMapping('E', 280),
				GetKeyMapping('E', 282),
				GetKeyMapping('E', 552),
				GetKeyMapping('E', 7708),
				GetKeyMapping('E', 7864),
				GetKeyMapping('E', 7866),
				GetKeyMapping('E', 7868),
				GetKeyMapping('E', 7870),
				GetKeyMapping('E', 7872),
				GetKeyMapping('E', 7874),
				GetKeyMapping('E', 7876),
				GetKeyMapping('E', 7878),
				GetKeyMapping("Ee3", 439),
				GetKeyMapping("Ee3", 494),
				// F
				GetKeyMapping('F', CAPTIAL_LETTER_F, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('F', CAPTIAL_LETTER_F, COMBINING_MACRON),
				GetKeyMapping('F', 7710),
				// G
				GetKeyMapping('G', CAPTIAL_LETTER_G, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('G', 284),
				GetKeyMapping('G', 286),
				GetKeyMapping('G', 288),
				GetKeyMapping('G', 290),
				GetKeyMapping('G', 484),
				GetKeyMapping('G', 486),
				GetKeyMapping('G', 500),
				GetKeyMapping('G', 7712),
				// H
				GetKeyMapping('H', CAPTIAL_LETTER_H, COMBINING_MACRON),
				GetKeyMapping('H', CAPTIAL_LETTER_H, COMBINING_COMMA_BELOW),
				GetKeyMapping('H', CAPTIAL_LETTER_H, COMBINING_MACRON_BELOW),
				GetKeyMapping('H', 292),
				GetKeyMapping("HT", 294),
				GetKeyMapping('H', 542),
				GetKeyMapping('H', 7714),
				GetKeyMapping('H', 7716),
				GetKeyMapping('H', 7718),
				GetKeyMapping('H', 7720),
				GetKeyMapping('H', 7722),
				// I
				GetKeyMapping('I', 204),
				GetKeyMapping('I', 205),
				GetKeyMapping('I', 206),
				GetKeyMapping('I', 207),
				GetKeyMapping('I', 296),
				GetKeyMapping('I', 298),
				GetKeyMapping('I', 298, COMBINING_ACUTE_ACCENT),
				GetKeyMapping('I', 300),
				GetKeyMapping('I', 302),
				GetKeyMapping('I', 304),
				GetKeyMapping("It", 407),
				GetKeyMapping("I", 463),
				GetKeyMapping("I", 7880),
				GetKeyMapping("I", 7882),
				GetKeyMapping("IJU", 306),
				// J
				GetKeyMapping('J', CAPTIAL_LETTER_J, COMBINING_ACUTE_ACCENT),
				GetKeyMapping('J', CAPTIAL_LETTER_J, COMBINING_CARON),
				GetKeyMapping('J', 308),
				// K
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_CIRCUMFLEX_ACCENT),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_MACRON),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_DOT_ABOVE),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_COMMA_ABOVE_RIGHT),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_HORN),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_COMMA_BELOW),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_DOUBLE_MACRON_BELOW, CAPTIAL_LETTER_H),
				GetKeyMapping('K', CAPTIAL_LETTER_K, COMBINING_DOUBLE_MACRON_BELOW, SMALL_LETTER_H),
				GetKeyMapping('K', 310),
				GetKeyMapping('K', 488),
				GetKeyMapping('K', 7728),
				GetKeyMapping('K', 7730),
				GetKeyMapping('K', 7730, COMBINING_MACRON),
				GetKeyMapping('K', 7732),
				// L
				GetKeyMapping('L', CAPTIAL_LETTER_L, COMBINING_CIRCUMFLEX_ACCENT),
				GetKeyMapping('L', CAPTIAL_LETTER_L, COMBINING_RING_BELOW),
				GetKeyMapping('L', CAPTIAL_LETTER_L, COMBINING_RING_BELOW, COMBINING_MACRON),
				GetKeyMapping('L', CAPTIAL_LETTER_L, COMBINING_COMMA_BELOW),
				GetKeyMapping('L', 313),
				GetKeyMapping('L', 315),
				GetKeyMapping('L', 317),
				GetKeyMapping('L', 319),
				GetKeyMapping('L', 321),
				GetKeyMapping('L', 7734),
				GetKeyMapping('L', 7738),
				// M
				GetKeyMapping('M', CAPTIAL_LETTER_M, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('M', CAPTIAL_LETTER_M, COMBINING_CIRCUMFLEX_ACCENT),
				GetKeyMapping('M', CAPTIAL_LETTER_M, COMBINING_BREVE),
				GetKeyMapping('M', CAPTIAL_LETTER_M, COMBINING_CANDRABINDU),
				GetKeyMapping('M', 7744),
				GetKeyMapping('M', 7746),
				// N
				GetKeyMapping('N', CAPTIAL_LETTER_N, COMBINING_CIRCUMFLEX_ACCENT),
				GetKeyMapping('N', CAPTIAL_LETTER_N, COMBINING_MACRON),
				GetKeyMapping('N', CAPTIAL_LETTER_N, COMBINING_BREVE),
				GetKeyMapping('N', CAPTIAL_LETTER_N, COMBINING_COMMA_BELOW),
				GetKeyMapping('N', 209),
				GetKeyMapping('N', 323),
				GetKeyMapping('N', 325),
				GetKeyMapping('N', 327),
				GetKeyMapping('N', 504),
				GetKeyMapping('N', 7748),
				GetKeyMapping('N', 7750),
				GetKeyMapping('N', 7752),
				GetKeyMapping("NJ", 330),
				// O
				GetKeyMapping('O', 210),
				GetKeyMapping('O', 211),
				GetKeyMapping('O', 212),
				GetKeyMapping('O', 213),
				GetKeyMapping('O', 214),
				GetKeyMapping('O', 216),
				GetKeyMapping('O', 332),
				GetKeyMapping('O', 334),
				GetKeyMapping('O', 336),
				GetKeyMapping('O', 416),
				GetKeyMapping('O', 465),
				GetKeyMapping("OQ", 490),
				GetKeyMapping("OQ", 492),
				GetKeyMapping('O', 510),
				GetKeyMapping('O', 554),
				GetKeyMapping('O', 556),
				GetKeyMapping('O', 558),
				GetKeyMapping('O', 560),
				GetKeyMapping('O', 7762),
				GetKeyMapping('O', 7884),
				GetKeyMapping('O', 7884, COMBINING_DIAERESIS),
				GetKeyMapping('O', 7886),
				GetKeyMapping('O', 7888),
				GetKeyMapping('O', 7890),
				GetKeyMapping('O', 7892),
				GetKeyMapping('O', 7894),
				GetKeyMapping('O', 7896),
				GetKeyMapping('O', 7898),
				GetKeyMapping('O', 7900),
				GetKeyMapping('O', 7902),
				GetKeyMapping('O', 7904),
				GetKeyMapping('O', 7906),
				GetKeyMapping("OE", 338),
				// P
				GetKeyMapping('P', CAPTIAL_LETTER_P, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('P', CAPTIAL_LETTER_P, COMBINING_MACRON),
				GetKeyMapping('P', CAPTIAL_LETTER_P, COMBINING_COMMA_ABOVE_RIGHT),
				GetKeyMapping('P', CAPTIAL_LETTER_P, COMBINING_DOT_BELOW),
				GetKeyMapping('P', 7764),
				GetKeyMapping('P', 7766),
				// R
				GetKeyMapping('R', CAPTIAL_LETTER_R, COMBINING_BREVE),
				GetKeyMapping('R', CAPTIAL_LETTER_R, COMBINING_RING_BELOW),
				GetKeyMapping('R', CAPTIAL_LETTER_R, COMBINING_RING_BELOW, COMBINING_MACRON),
				GetKeyMapping('R', 340),
				GetKeyMapping('R', 342),
				GetKeyMapping('R', 344),
				GetKeyMapping('R', 530),
				GetKeyMapping('R', 7768),
				GetKeyMapping('R', 7770),
				GetKeyMapping('R', 7774),
				// S
				GetKeyMapping('S', CAPTIAL_LETTER_S, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('S', CAPTIAL_LETTER_S, COMBINING_MACRON),
				GetKeyMapping('S', CAPTIAL_LETTER_S, COMBINING_HORN, COMBINING_MACRON),
				GetKeyMapping('S', CAPTIAL_LETTER_S, COMBINING_MACRON_BELOW),
				GetKeyMapping('S', 346),
				GetKeyMapping('S', 348),
				GetKeyMapping('S', 350),
				GetKeyMapping('S', 352),
				GetKeyMapping('S', 536),
				GetKeyMapping('S', 7776),
				GetKeyMapping('S', 7778),
				GetKeyMapping('S', 7778, COMBINING_MACRON),
				GetKeyMapping("Ss", 7838),
				// T
				GetKeyMapping('T', CAPTIAL_LETTER_T, COMBINING_GRAVE_ACCENT),
				GetKeyMapping('T', CAPTIAL_LETTER_T, COMBINING_MACRON),
				GetKeyMapping('T', CAPTIAL_LETTER_T, COMBINING_DIAERESIS),
				GetKeyMapping('T', CAPTIAL_LETTER_T, COMBINING_COMMA_ABOVE_RIGHT),
				GetKeyMapping('T', CAPTIAL_LETTER_T, COMBINING_HORN),
				GetKeyMapping('T', 354),
				GetKeyMapping('T', 356),
				GetKeyMapping("TF", 358),
				GetKeyMapping('T', 538),
				GetKeyMapping('T', 7786),
				GetKeyMapping('T', 7788),
				GetKeyMapping('T', 7788, COMBINING_MACRON),
				GetKeyMapping('T', 7790),
				// U
			GetKeyMapping('U', CAPTIAL_LETTER_U, COMBINING_DOT_ABOVE),
			GetKeyMapping('U', 217),
			GetKeyMapping('U', 218),
			GetKeyMapping('U', 219),
			GetKeyMapping('U', 219, COMBINING_MACRON),
			GetKeyMapping('U', 220),
			GetKeyMapping('U', 360),
			GetKeyMapping('U', 362),
			GetKeyMapping('U', 364),
			GetKeyMapping('U', 366),
			GetKeyMapping('U', 368),
			GetKeyMapping('U', 370),
			GetKeyMapping('U', 431),
			GetKeyMapping('U', 467),
			GetKeyMapping('U', 469),
			GetKeyMapping('U', 471),
			GetKeyMapping('U', 473),
			GetKeyMapping('U', 475),
			GetKeyMapping('U', 7908),
			GetKeyMapping('U', 7908, COMBINING_MACRON),
			GetKeyMapping('U', 7908, COMBINING_DIAERESIS),
			GetKeyMapping('U', 7910),
			GetKeyMapping('U', 7912),
			GetKeyMapping('U', 7914),
			GetKeyMapping('U', 7916),
			GetKeyMapping('U', 7918),
			GetKeyMapping('U', 7920),
		// W
			GetKeyMapping('W', 372),
			GetKeyMapping('W', 7808),
			GetKeyMapping('W', 7810),
			GetKeyMapping('W', 7812),
			GetKeyMapping('W', 7814),
		// X
			GetKeyMapping('X', 7820),
		// Y
			GetKeyMapping('Y', 221),
			GetKeyMapping('Y', 374),
			GetKeyMapping('Y', 376),
			GetKeyMapping('Y', 562),
			GetKeyMapping('Y', 7822),
			GetKeyMapping('Y', 7922),
			GetKeyMapping('Y', 7924),
			GetKeyMapping('Y', 7926),
			GetKeyMapping('Y', 7928),
		// Z
			GetKeyMapping('Z', CAPTIAL_LETTER_Z, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('Z', CAPTIAL_LETTER_Z, COMBINING_MACRON),
			GetKeyMapping('Z', CAPTIAL_LETTER_Z, COMBINING_BREVE),
			GetKeyMapping('Z', CAPTIAL_LETTER_Z, COMBINING_DIAERESIS),
			GetKeyMapping('Z', CAPTIAL_LETTER_Z, COMBINING_CEDILLA),
			GetKeyMapping('Z', 377),
			GetKeyMapping('Z', 379),
			GetKeyMapping('Z', 381),
			GetKeyMapping('Z', 381, COMBINING_COMMA_BELOW),
			GetKeyMapping('Z', 381, COMBINING_CEDILLA),
			GetKeyMapping('Z', 7824),
			GetKeyMapping('Z', 7826),
			GetKeyMapping('Z', 7828),
			//---------------------- Small Letters ------------------
			// A
			GetKeyMapping('a', SMALL_LETTER_A, COMBINING_DOUBLE_ACUTE_ACCENT),
			GetKeyMapping('a', 224),
			GetKeyMapping('a', 225),
			GetKeyMapping('a', 226),
			GetKeyMapping('a', 227),
			GetKeyMapping('a', 228),
			GetKeyMapping('a', 229),
			GetKeyMapping('a', 257),
			GetKeyMapping('a', 259),
			GetKeyMapping('a', 261),
			GetKeyMapping('a', 462),
			GetKeyMapping('a', 479),
			GetKeyMapping('a', 507),
			GetKeyMapping('a', 551),
			GetKeyMapping('a', 7841),
			GetKeyMapping('a', 7841, COMBINING_DIAERESIS),
			GetKeyMapping('a', 7843),
			GetKeyMapping('a', 7845),
			GetKeyMapping('a', 7847),
			GetKeyMapping('a', 7849),
			GetKeyMapping('a', 7851),
			GetKeyMapping('a', 7853),
			GetKeyMapping('a', 7855),
			GetKeyMapping('a', 7857),
			GetKeyMapping('a', 7859),
			GetKeyMapping('a', 7861),
			GetKeyMapping('a', 7863),
			GetKeyMapping("ae", 399),
			GetKeyMapping("ae", 601),
			GetKeyMapping("ae", 230),
			GetKeyMapping("ae", 483),
			GetKeyMapping("ae", 509),
			// B
			GetKeyMapping('b', 7683),
			GetKeyMapping('b', 7687),
			GetKeyMapping('b', 254),
			// C
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_MACRON),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_BREVE),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_DIAERESIS),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_COMMA_ABOVE_RIGHT),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_DOT_BELOW),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_COMMA_BELOW),
			GetKeyMapping('c', SMALL_LETTER_C, COMBINING_OGONEK, COMBINING_BREVE),
			GetKeyMapping('c', 231),
			GetKeyMapping('c', 231, COMBINING_BREVE),
			GetKeyMapping('c', 263),
			GetKeyMapping('c', 265),
			GetKeyMapping('c', 267),
			GetKeyMapping('c', 269),
			GetKeyMapping('c', 269, COMBINING_COMMA_ABOVE_RIGHT),
			GetKeyMapping('c', 269, COMBINING_DOT_BELOW),
			GetKeyMapping('c', 392),
			// D
			GetKeyMapping('d', SMALL_LETTER_D, COMBINING_CIRCUMFLEX_ACCENT),
			GetKeyMapping('d', 271),
			GetKeyMapping('d', 273),
			GetKeyMapping('d', 7691),
			GetKeyMapping('d', 7693),
			GetKeyMapping('d', 7695),
			GetKeyMapping('d', 7697),
			// E
			GetKeyMapping('e', SMALL_LETTER_E_WITH_MACRON_AND_ACUTE), 
			GetKeyMapping('e', SMALL_LETTER_E_WITH_MACRON, COMBINING_VERTICAL_LINE_ABOVE), 
			GetKeyMapping('e', 232),
			GetKeyMapping('e', 233),
			GetKeyMapping('e', 234),
			GetKeyMapping('e', 235),
			GetKeyMapping('e', SMALL_LETTER_E_WITH_MACRON),
			GetKeyMapping('e', 277),
			GetKeyMapping('e', 279),
			GetKeyMapping('e', 281),
			GetKeyMapping('e', 283),
			GetKeyMapping('e', 553),
			GetKeyMapping('e', 7709),
			GetKeyMapping('e', 7865),
			GetKeyMapping('e', 7867),
			GetKeyMapping('e', 7869),
			GetKeyMapping('e', 7871),
			GetKeyMapping('e', 7873),
			GetKeyMapping('e', 7875),
			GetKeyMapping('e', 7877),
			GetKeyMapping('e', 7879),
			GetKeyMapping("Ee3", 495),
			GetKeyMapping("Ee3", 658),
			// F
			GetKeyMapping('f', SMALL_LETTER_F, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('f', SMALL_LETTER_F, COMBINING_MACRON),
			GetKeyMapping('f', 402),
			GetKeyMapping('f', 7711),
			// G
			GetKeyMapping('g', SMALL_LETTER_G, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('g', 285),
			GetKeyMapping('g', 287),
			GetKeyMapping('g', 289),
			GetKeyMapping('g', 291),
			GetKeyMapping('g', 485),
			GetKeyMapping('g', 487),
			GetKeyMapping('g', 501),
			GetKeyMapping('g', 7713),
			// H
			GetKeyMapping('h', SMALL_LETTER_H, COMBINING_MACRON),
			GetKeyMapping('h', SMALL_LETTER_H, COMBINING_COMMA_BELOW),
			GetKeyMapping('h', 293),
			GetKeyMapping('h', 295),
			GetKeyMapping('h', 543),
			GetKeyMapping('h', 7715),
			GetKeyMapping('h', 7717),
			GetKeyMapping('h', 7719),
			GetKeyMapping('h', 7721),
			GetKeyMapping('h', 7723),
			GetKeyMapping('h', 7830),
			// I
			GetKeyMapping('i', 236),
			GetKeyMapping('i', 237),
			GetKeyMapping('i', 238),
			GetKeyMapping('i', 239),
			GetKeyMapping('i', 297),
			GetKeyMapping('i', 299),
			GetKeyMapping('i', 299, COMBINING_ACUTE_ACCENT),
			GetKeyMapping('i', 301),
			GetKeyMapping('i', 303),
			GetKeyMapping('i', 305),
			GetKeyMapping('i', 464),
			GetKeyMapping('i', 616),
			GetKeyMapping('i', 7727),
			GetKeyMapping('i', 7881),
			GetKeyMapping('i', 7883),
			GetKeyMapping("ij", 307),
			// J
			GetKeyMapping('j', SMALL_LETTER_J, COMBINING_ACUTE_ACCENT),
			GetKeyMapping('j', 309),
			GetKeyMapping('j', 496),
			// K
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_CIRCUMFLEX_ACCENT),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_MACRON),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_DOT_ABOVE),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_COMMA_ABOVE_RIGHT),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_HORN),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_COMMA_BELOW),
			GetKeyMapping('k', SMALL_LETTER_K, COMBINING_DOUBLE_MACRON_BELOW, SMALL_LETTER_H),
			GetKeyMapping('k', 311),
			GetKeyMapping('k', 489),
			GetKeyMapping('k', 7729),
			GetKeyMapping('k', 7731),
			GetKeyMapping('k', 7731, COMBINING_MACRON),
			GetKeyMapping('k', 7733),
			GetKeyMapping('k', 312),
			// L
			GetKeyMapping('l', SMALL_LETTER_L, COMBINING_CIRCUMFLEX_ACCENT),
			GetKeyMapping('l', SMALL_LETTER_L, COMBINING_RING_BELOW),
			GetKeyMapping('l', SMALL_LETTER_L, COMBINING_RING_BELOW, COMBINING_MACRON),
			GetKeyMapping('l', SMALL_LETTER_L, COMBINING_COMMA_BELOW),
			GetKeyMapping('l', 314),
			GetKeyMapping('l', 316),
			GetKeyMapping('l', 318),
			GetKeyMapping('l', 320),
			GetKeyMapping('l', 322),
			GetKeyMapping('l', 7735),
			GetKeyMapping('l', 7739),
			// M
			GetKeyMapping('m', SMALL_LETTER_M, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('m', SMALL_LETTER_M, COMBINING_CIRCUMFLEX_ACCENT),
			GetKeyMapping('m', SMALL_LETTER_M, COMBINING_BREVE),
			GetKeyMapping('m', SMALL_LETTER_M, COMBINING_CANDRABINDU),
			GetKeyMapping('m', 7745),
			GetKeyMapping('m', 7747),
			// N
			GetKeyMapping('n', SMALL_LETTER_N, COMBINING_CIRCUMFLEX_ACCENT),
			GetKeyMapping('n', SMALL_LETTER_N, COMBINING_MACRON),
			GetKeyMapping('n', SMALL_LETTER_N, COMBINING_BREVE),
			GetKeyMapping('n', SMALL_LETTER_N, COMBINING_COMMA_BELOW),
			GetKeyMapping('n', 241),
			GetKeyMapping('n', 324),
			GetKeyMapping('n', 326),
			GetKeyMapping('n', 328),
			GetKeyMapping('n', 329),
			GetKeyMapping('n', 505), 
			GetKeyMapping('n', 7749),
			GetKeyMapping('n', 7751),
			GetKeyMapping('n', 7753),
			GetKeyMapping("nj", 331),
			// O
			GetKeyMapping('o', SMALL_LETTER_O_WITH_MACRON, COMBINING_VERTICAL_LINE_ABOVE),
			GetKeyMapping('o', 242),
			GetKeyMapping('o', 243),
			GetKeyMapping('o', 244),
			GetKeyMapping('o', 245),
			GetKeyMapping('o', 246),
			GetKeyMapping('o', 248),
			GetKeyMapping('o', SMALL_LETTER_O_WITH_MACRON),
			GetKeyMapping('o', 335),
			GetKeyMapping('o', 337),
			GetKeyMapping('o', 466),
			GetKeyMapping("oq", 491),
			GetKeyMapping("oq", 493),
			GetKeyMapping('o', 511),
			GetKeyMapping('o', 555),
			GetKeyMapping('o', 557),
			GetKeyMapping('o', 559),
			GetKeyMapping('o', 561),
			GetKeyMapping('o', 7763),
			GetKeyMapping('o', 7885),
			GetKeyMapping('o', 7885, COMBINING_DIAERESIS),
			GetKeyMapping('o', 7887),
			GetKeyMapping('o', 7889),
			GetKeyMapping('o', 7891),
			GetKeyMapping('o', 7893),
			GetKeyMapping('o', 7895),
			GetKeyMapping('o', 7897),
			GetKeyMapping('o', 7899),
			GetKeyMapping('o', 7901),
			GetKeyMapping('o', 7903),
			GetKeyMapping('o', 7905),
			GetKeyMapping('o', 7907),
			GetKeyMapping('o', 240),
			GetKeyMapping("oe", 339),
			// P
			GetKeyMapping('p', SMALL_LETTER_P, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('p', SMALL_LETTER_P, COMBINING_MACRON),
			GetKeyMapping('p', SMALL_LETTER_P, COMBINING_COMMA_ABOVE_RIGHT),
			GetKeyMapping('p', SMALL_LETTER_P, COMBINING_DOT_BELOW),
			GetKeyMapping('p', 7765),
			GetKeyMapping('p', 7767),
			// R
			GetKeyMapping('r', SMALL_LETTER_R, COMBINING_BREVE),
			GetKeyMapping('r', SMALL_LETTER_R, COMBINING_RING_BELOW),
			GetKeyMapping('r', SMALL_LETTER_R, COMBINING_RING_BELOW, COMBINING_MACRON),
			GetKeyMapping('r', 341),
			GetKeyMapping('r', 343),
			GetKeyMapping('r', 345),
			GetKeyMapping('r', 531),
			GetKeyMapping('r', 7769),
			GetKeyMapping('r', 7771),
			GetKeyMapping('r', 7775),
			// S
			GetKeyMapping('s', SMALL_LETTER_S, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('s', SMALL_LETTER_S, COMBINING_MACRON),
			GetKeyMapping('s', SMALL_LETTER_S, COMBINING_HORN, COMBINING_MACRON),
			GetKeyMapping('s', SMALL_LETTER_S, COMBINING_MACRON_BELOW),
			GetKeyMapping('s', 347),
			GetKeyMapping('s', 349),
			GetKeyMapping('s', 351),
			GetKeyMapping('s', 353),
			GetKeyMapping('s', 537),
			GetKeyMapping('s', 7777),
			GetKeyMapping('s', 7779),
			GetKeyMapping('s', 7779, COMBINING_MACRON),
			// T
			GetKeyMapping('t', SMALL_LETTER_T, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('t', SMALL_LETTER_T, COMBINING_MACRON),
			GetKeyMapping('t', SMALL_LETTER_T, COMBINING_COMMA_ABOVE_RIGHT),
			GetKeyMapping('t', SMALL_LETTER_T, COMBINING_HORN),
			GetKeyMapping('t', 355),
			GetKeyMapping('t', 357),
			GetKeyMapping('t', 359),
			GetKeyMapping('t', 539),
			GetKeyMapping('t', 7787),
			GetKeyMapping('t', 7789),
			GetKeyMapping('t', 7789, COMBINING_MACRON),
			GetKeyMapping('t', 7791),
			GetKeyMapping('t', 7831),
			// U
			GetKeyMapping('u', SMALL_LETTER_U, COMBINING_DOT_ABOVE),
			GetKeyMapping('u', 249),
			GetKeyMapping('u', 250),
			GetKeyMapping('u', 251),
			GetKeyMapping('u', 251, COMBINING_MACRON),
			GetKeyMapping('u', 252),
			GetKeyMapping('u', 361),
			GetKeyMapping('u', 363),
			GetKeyMapping('u', 365),
			GetKeyMapping('u', 367),
			GetKeyMapping('u', 369),
			GetKeyMapping('u', 371),
			GetKeyMapping('u', 432),
			GetKeyMapping('u', 468),
			GetKeyMapping('u', 470),
			GetKeyMapping('u', 472),
			GetKeyMapping('u', 474),
			GetKeyMapping('u', 476),
			GetKeyMapping('u', 7909),
			GetKeyMapping('u', 7909, COMBINING_MACRON),
			GetKeyMapping('u', 7909, COMBINING_DIAERESIS),
			GetKeyMapping('u', 7911),
			GetKeyMapping('u', 7913),
			GetKeyMapping('u', 7915),
			GetKeyMapping('u', 7917),
			GetKeyMapping('u', 7919),
			GetKeyMapping('u', 7921),
			// W
			GetKeyMapping('w', 373),
			GetKeyMapping('w', 7809),
			GetKeyMapping('w', 7811),
			GetKeyMapping('w', 7813),
			GetKeyMapping('w', 7815),
			// X
			GetKeyMapping('x', 7821),
			// Y
			GetKeyMapping('y', 253),
			GetKeyMapping('y', 255),
			GetKeyMapping('y', 255, COMBINING_ACUTE_ACCENT),
			GetKeyMapping('y', 375),
			GetKeyMapping('y', 563),
			GetKeyMapping('y', 7823),
			GetKeyMapping('y', 7923),
			GetKeyMapping('y', 7925),
			GetKeyMapping('y', 7927),
			GetKeyMapping('y', 7929),
			// Z
			GetKeyMapping('z', SMALL_LETTER_Z, COMBINING_GRAVE_ACCENT),
			GetKeyMapping('z', SMALL_LETTER_Z, COMBINING_MACRON),
			GetKeyMapping('z', SMALL_LETTER_Z, COMBINING_BREVE),
			GetKeyMapping('z', SMALL_LETTER_Z, COMBINING_DIAERESIS),
			GetKeyMapping('z', SMALL_LETTER_Z, COMBINING_CEDILLA),
			GetKeyMapping('z', 378),
			GetKeyMapping('z', 380),
			GetKeyMapping('z', 382),
			GetKeyMapping('z', 382, COMBINING_COMMA_BELOW),
			GetKeyMapping('z', 382, COMBINING_CEDILLA),
			GetKeyMapping('z', 7825),
			GetKeyMapping('z', 7827),
			GetKeyMapping('z', 7829),
			//------------------ Others ---------------
			GetKeyMapping("14", 188),
			GetKeyMapping("12", 189),
			GetKeyMapping("34", 190),
			GetKeyMapping("1", 185),
			GetKeyMapping("2q", 178),
			GetKeyMapping("3q", 179),
			GetKeyMapping("4", 8308),
			GetKeyMapping("5", 8309),
			GetKeyMapping("6", 8310),
			GetKeyMapping("7", 8311),
			GetKeyMapping("8", 8312),
			GetKeyMapping("9", 8313),
			GetKeyMapping("n", 8319),
			GetKeyMapping("0", 8320),
			GetKeyMapping("1", 8321),
			GetKeyMapping("2", 8322),
			GetKeyMapping("3", 8323),
			GetKeyMapping("4", 8324),
			GetKeyMapping("5", 8325),
			GetKeyMapping("6", 8326),
			GetKeyMapping("7", 8327),
			GetKeyMapping("8", 8328),
			GetKeyMapping("9", 8329),
			GetKeyMapping("Ee", 8364),
			GetKeyMapping("Cc", 162),
			GetKeyMapping("TM", 8482),
			GetKeyMapping("8IU", 8734),
			GetKeyMapping("5P%", 8240),
			GetKeyMapping("DdtT", 8224),
			GetKeyMapping("DdtT", 8225),
			GetKeyMapping("p", 182),
			GetKeyMapping("upm", 181),
			GetKeyMapping("R", 174),
			GetKeyMapping("Cc", 169),
			GetKeyMapping("I1!", 161),
			GetKeyMapping("I", 124),
			GetKeyMapping("s", 738),
			GetKeyMapping("r", 691),
			GetKeyMapping("h", 688),
			GetKeyMapping("d", 7496),
			GetKeyMapping("t", 7511)
			}).Concat(GetEmoticons('.')).ToArray();
		}
		/// <summary>
		/// Generates entries for two contiguous code-point ranges, all keyed under the single
		/// KeyChar. The initializer passes '.', so typing '.' lists every generated entry. All
		/// generated code points lie above 0xFFFF, so each Key string is a surrogate pair of two
		/// UTF-16 chars.
		/// </summary>
		private static IEnumerable<KeyValuePair<String, Char[]>> GetEmoticons(Char KeyChar) {
			// First range starts here. With the length below it covers 0x1F600 through 0x1F64F
			// inclusive.
			Int32 SequenceStart = 0x1F600;
			// Enumerable.Range takes a count, not an end value: 80 values starting at 0x1F600 end
			// at 0x1F600 + 79 = 0x1F64F.
			Int32 SequenceLength = 80;
			// Collected into a list so the result is materialized once, before the Concat in the
			// initializer consumes it.
			var KeyValuePairList = new List<KeyValuePair<string, char[]>>();
			// Adds one entry per code point in ascending order, which is the order the picker will
			// show them.
			foreach (var i in Enumerable.Range(SequenceStart, SequenceLength)) {
				// Goes through the Char overload, so each entry's trigger array holds only
				// KeyChar.
				KeyValuePairList.Add(GetKeyMapping(KeyChar, i));
			}
			// Second range reuses the same locals. It covers 0x1F446 through 0x1F44F, which is 10
			// values.
			SequenceStart = 0x1F446;
			// Ten values starting at 0x1F446 end at 0x1F446 + 9 = 0x1F44F. Together with the first
			// range this gives 90 entries keyed under KeyChar.
			SequenceLength = 10;
			// Appended after the first range, so these entries appear after all 80 of the earlier
			// ones.
			foreach (var i in Enumerable.Range(SequenceStart, SequenceLength)) {
				// Same single-trigger mapping as the first loop.
				KeyValuePairList.Add(GetKeyMapping(KeyChar, i));
			}
			// Returned as a List typed as IEnumerable. The caller's Concat reads it lazily, but
			// the list already holds all 90 entries.
			return KeyValuePairList;
		}
		#endregion

		/// <summary>
		/// Assigning this drives the whole picker. The new value is stored first, a change is
		/// raised, and then the filtered list and grid width are recomputed. Only the first
		/// character of the value is used for matching, so "Ab" filters exactly like "A".
		/// </summary>
		public String Character {
			// Returns the raw stored string, including any characters after the first that were
			// ignored during filtering.
			get { return _Char; }
			// The order of notifications matters for bound views. "Character" fires before
			// _CharTableList is rebuilt, so a listener reacting to it still sees the previous
			// list. "ItemsPerRow" fires next from that property's setter, and "CharTableList"
			// fires last, once list and width agree.
			set {
				// Stored before the null and empty checks, so a null assignment is kept and later
				// returned by the getter.
				_Char = value;
				// Raised while CharTableList still holds the previous result, because the table is
				// filtered only after this call.
				Changed("Character"); // THis will update Character | Item UI
				// Null or empty input clears the list instead of filtering. Otherwise the table is
				// scanned in order, and every entry whose trigger array contains the first
				// character contributes its display string. Matching is an exact char comparison,
				// so 'e' does not match entries keyed only by 'E'. For example, 'E' also picks up
				// the "AE", "DEO", "OE" and "Ee3" entries because each of those trigger strings
				// includes 'E'. The width is then chosen to avoid a short last row. Any count
				// divisible by 7 uses 7 columns, including an empty list where 0 % 7 is 0.
				// Otherwise a count divisible by 8 uses 8, as with 16.
				if (Character is null || Character.Count() < 1)
					_CharTableList = Array.Empty<String>(); // Empty array will make for an empty presentation in UI
				else
					_CharTableList = UnicodeKeyMappingTable
						.Where(x => x.Value.Contains(Character.First()))
						.Select(x => x.Key).ToArray();
				
				// Check for width of 7 grid
				if (_CharTableList.Count() % 7 == 0)
					ItemsPerRow = 7;
				else if (_CharTableList.Count() % 8 == 0)
					ItemsPerRow = 8;
				else {
					// Fallback when neither width divides evenly. It compares the leftover of a
					// 7-wide grid with the row count rounded to the nearest whole number, using
					// Convert.ToInt32 on a double, which rounds to nearest and sends halves to
					// even. With 90 entries, as for '.', 90 % 7 = 6 and 90 / 7.0 = 12.86 rounds to
					// 13; since 6 < 13, eight columns are used. With 20 entries, 20 % 7 = 6 and 20
					// / 7.0 = 2.86 rounds to 3; since 6 is not less than 3, seven columns are
					// kept. Any count from 1 to 6 also stays at 7, because the rounded row count
					// is at most 1.
					if (_CharTableList.Count() % 7 < Convert.ToInt32(_CharTableList.Count() / 7.0))
						ItemsPerRow = 8;
					else
						ItemsPerRow = 7;
				}
				// Raised only after both the list and ItemsPerRow are final, so a view refreshing
				// on this event lays out the new items with the matching width.
				Changed("CharTableList");
			}
		}

		/// <summary>
		/// Backing store for Character. Its initial empty string is not passed through the setter,
		/// which is why CharTableList starts out null.
		/// </summary>
		private String _Char = "";

		/// <summary>
		/// Every construction calls the static initializer, so the table is guaranteed to exist
		/// before any Character assignment filters it.
		/// </summary>
		public DiacriticCharSelectModel() {
			// Returns at once after the first instance has built the table, so later constructions
			// share the existing array.
			InitUnicodeKeyMappingTable();
		}
	}
}
