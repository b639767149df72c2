/*
 * Lists exam types as an integer-backed enum, with each member's meaning held in attributes:
 * Wiederholung flags a retake, Description gives a German label, and Display2 adds a short name,
 * full name, group and, for the Sonstige members, IsUnknown. These labels, groups and flags exist
 * only as attributes on the enum fields, so they can be read only through reflection on each
 * member's field, never from the integer value itself. Members 19 to 40 carry only the
 * Wiederholung flag.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
/// <summary>
/// Values are explicit and not in declaration order: Sonstige is 7 between the numbers, so new
/// members need an unused number rather than the next position. A member's retake counterpart is
/// always the next integer, for example 8 and 9.
/// </summary>
public enum Prüfungsarten
{
	/// <summary>
	/// No member has the value 0, so default(Prüfungsarten), as in an unset field, is 0, which
	/// matches no member and has no attributes.
	/// </summary>
	[Wiederholung(false)]
	[Description("Hauptschulabschlussprüfung")]
	[Display2(ShortName = "HSA", Name = "Hauptschulabschlussprüfung", GroupName = "Allgemeinbildende Schulen")]
	HSAPrüfung = 1,

	/// <summary>
	/// Members marked Wiederholung(true) are retakes of the member just before them.
	/// </summary>
	[Wiederholung(true)]
		[Description("Wiederholung der Hauptschulabschlussprüfung")]
		[Display2(ShortName = "Wdh. HSA", Name = "Wiederholung der Hauptschulabschlussprüfung", GroupName = "Allgemeinbildende Schulen")]
		HSAPrüfungWdh = 2,
		[Wiederholung(false)]
		[Description("Zwischenprüfung")]
		[Display2(ShortName = "ZP", Name = "Zwischenprüfung (Ausbildung)", GroupName = "Ausbildung")]
		Zwischenprüfung = 3,
		/// <summary>
		/// Listing Wiederholung and Description in one bracket pair attaches the same attributes as
		/// writing them in separate brackets.
		/// </summary>
		[Wiederholung(true),
		Description("Wiederholung der Zwischenprüfung")]
		[Display2(ShortName = "Wdh. ZP", Name = "Wiederholung der Zwischenprüfung (Ausbildung)", GroupName = "Ausbildung")]
		ZwischenprüfungWdh = 4,
		[Wiederholung(false)]
		[Description("Abschlussprüfung")]
		[Display2(ShortName = "AP", Name = "Abschlussprüfung", GroupName = "Ausbildung")]
		Abschlussprüfung = 5,
		[Wiederholung(true),
		Description("Wiederholung der Abschlussprüfung")]
		[Display2(ShortName = "Wdh. AP", Name = "Wiederholung der Abschlussprüfung", GroupName = "Ausbildung")]
		AbschlussprüfungWdh = 6,
		/// <summary>
		/// Value 8 skips 7, which belongs to Sonstige declared further down, so each value is set
		/// by its number, not by its position here.
		/// </summary>
		[Wiederholung(false)]
		[Description("Gestreckte Abschlussprüfung Teil 1")]
		[Display2(ShortName = "AP Teil 1", Name = "Gestreckte Abschlussprüfung Teil 1", GroupName = "Ausbildung")]
		AbschlussTeil1 = 8,
		[Wiederholung(true)]
		[Description("Wiederholung der Abschlussprüfung Teil 1")]
		[Display2(ShortName = "Wdh. AP Teil 1", Name = "Wiederholung der Abschlussprüfung Teil 1", GroupName = "Ausbildung")]
		AbschlussTeil1Wdh = 9,
		[Wiederholung(false)]
		[Display2(ShortName = "AP Teil 2", Name = "Gestreckte Abschlussprüfung Teil 2", GroupName = "Ausbildung")]
		[Description("Gestreckte Abschlussprüfung Teil 2")]
		AbschlussTeil2 = 10,
		[Wiederholung(true)]
		[Description("Wiederholung der Abschlussprüfung Teil 2")]
		[Display2(ShortName = "Wdh. AP Teil 2", Name = "Wiederholung der Abschlussprüfung Teil 2", GroupName = "Ausbildung")]
		AbschlussTeil2Wdh = 11,
		/// <summary>
		/// Probezeit has no Wiederholung attribute, unlike the other Ausbildung members, so code
		/// reading that attribute must handle its absence.
		/// </summary>
		[Description("Probezeit (Ausbildung)")]
		[Display2(ShortName = "Probe", Name = "Probezeit", GroupName = "Ausbildung")]
		Probezeit = 12,
		[Wiederholung(false)]
		[Description("Gesellenprüfung")]
		[Display2(ShortName = "GP", Name = "Gesellenprüfung", GroupName = "Ausbildung")]
		Gesellenprüfung = 13,
		[Wiederholung(true), Description("Wiederholung der Gesellenprüfung")]
		[Display2(ShortName = "Wdh. GP", Name = "Wiederholung der Gesellenprüfung", GroupName = "Ausbildung")]
		GesellenprüfungWdh = 14,

		/// <summary>
		/// All three Sonstige members share the short name "Sonstige" and set IsUnknown, so the
		/// short name alone cannot tell them apart.
		/// </summary>
		[Description("Sonstige Prüfung")]
		[Display2(ShortName = "Sonstige", Name = "Sonstige Prüfung", GroupName = "Andere Prüfungsarten", IsUnknown = true)]
		Sonstige = 7,
		/// <summary>
		/// Schriftlich and Mündlich take 15 and 16, the numbers after GesellenprüfungWdh, while
		/// plain Sonstige keeps 7. The three are told apart by value, Description or Name.
		/// </summary>
		[Description("Sonstige Prüfung - schriftlich")]
		[Display2(ShortName = "Sonstige", Name = "Sonstige Prüfung - schriftlich", GroupName = "Andere Prüfungsarten", IsUnknown = true)]
		SonstigeSchriftlich = 15,
		[Description("Sonstige Prüfung - mündlich")]
		[Display2(ShortName = "Sonstige", Name = "Sonstige Prüfung - mündlich", GroupName = "Andere Prüfungsarten", IsUnknown = true)]
		SonstigeMündlich = 16,
		/// <summary>
		/// The escaped quotes put literal quotation marks into both the Description and the Name
		/// text.
		/// </summary>
		[Description("Sprachtest \"Deutschtest für Zuwanderer\" (DTZ)")]
		[Display2(ShortName = "DTZ", Name = "Sprachtest \"Deutschtest für Zuwanderer\" (DTZ)", GroupName = "Integrationskurse")]
		IntkDTZ = 17,
		[Description("Test \"Leben in Deutschland\" (LiD)")]
		[Display2(ShortName = "LiD", Name = "Test \"Leben in Deutschland\" (LiD)", GroupName = "Integrationskurse")]
		IntkLiD = 18,
	/// <summary>
	/// From here on members carry only Wiederholung, with no Description or Display2, so a label,
	/// short name or group lookup on them finds no attribute.
	/// </summary>
	[Wiederholung(true)] AbschlussprüfungIIIWDH = 19,
	[Wiederholung(true)] AbschlussprüfungIIWDH = 20,
	/// <summary>
	/// Nachholung members are marked Wiederholung(true), so any check of that flag counts them as
	/// retakes.
	/// </summary>
	[Wiederholung(true)] AbschlussprüfungNachholung = 21,
	/// <summary>
	/// DTZ (22) and LiD (28) are separate values from IntkDTZ (17) and IntkLiD (18), and nothing in
	/// the enum links them beyond their names.
	/// </summary>
	[Wiederholung(false)] DTZ = 22,
	[Wiederholung(false)] GPTeil1 = 23,
	[Wiederholung(false)] GPTeil2 = 24,
	[Wiederholung(false)] Hauptschulabschluss = 25,
	[Wiederholung(false)] HauptschulabschlussNoten = 26,
	[Wiederholung(true)] HauptschulabschlussWDH = 27,
	[Wiederholung(false)] LiD = 28,
	[Wiederholung(false)] mSP = 29,
	/// <summary>
	/// Other (30) is a different value from Sonstige (7) and has no Display2, so it carries no
	/// IsUnknown flag.
	/// </summary>
	[Wiederholung(false)] Other = 30,
	[Wiederholung(false)] SP = 31,
	[Wiederholung(false)] sSP = 32,
	[Wiederholung(false)] TELC_Deutsch = 33,
	[Wiederholung(false)] ZP1 = 34,
	[Wiederholung(true)] ZP1Nachholung = 35,
	[Wiederholung(false)] ZP2 = 36,
	[Wiederholung(true)] ZP2Nachholung = 37,
	[Wiederholung(true)] ZwischenprüfungEbeneIIWDH = 38,
	[Wiederholung(true)] ZwischenprüfungIIIWDH = 39,
	/// <summary>
	/// Values 1 to 40 are all taken, so a new member needs 41 or higher, and 0 stays free.
	/// </summary>
	[Wiederholung(true)] ZwischenprüfungNachholung = 40
	}
