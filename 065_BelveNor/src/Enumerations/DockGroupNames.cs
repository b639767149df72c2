/*
 * Names the shell's docking areas, and each Description gives a German label. Values 0–3 are
 * hidden side groups, 4–9 are pinned side groups, 10–12 are the central areas and 13 is the
 * document area.
 */
using System.ComponentModel;

namespace BelveNor.Enumerations;

public enum DockGroupNames
{
	[Description("Die Hidden Panels auf der linken Seite der Shell")]
	LeftSideGroupHidden = 0,

	[Description("Der Hidden Panels auf der rechten Seite der Shell")]
	RightSideGroupHidden = 1,

	[Description("Der Hidden Panels auf der oberen Seite der Shell")]
	TopSideGroupHidden = 2,

	[Description("Die Hidden Panels auf der unteren Seite der Shell")]
	BottomSideGroupHidden = 3,

	[Description("Die Pinned Panels auf der linken Seite der Shell")]
	LeftSideGroupDocked = 4,

	[Description("Die Pinned Panels auf der linken oberen Seite der Shell")]
	LeftTopSideGroupDocked = 5,

	[Description("Die Pinned Panels auf der linken unteren Seite der Shell")]
	LeftBottomSideGroupDocked = 6,

	[Description("Der Pinned Panels auf der rechten Seite der Shell")]
	RightSideGroupDocked = 7,

	[Description("Der Pinned Panels auf der rechten oberen Seite der Shell")]
	RightTopSideGroupDocked = 8,

	[Description("Der Pinned Panels auf der rechten unteren Seite der Shell")]
	RightBottomSideGroupDocked = 9,

	[Description("Der obere Bereich in der Mitte der Shell")]
	TopCenterGroup = 10,

	[Description("Der untere Bereich in der Mitte der Shell")]
	BottomCenterGroup = 11,

	[Description("Der Bereich in der Mitte der Shell")]
	CenterGroup = 12,

	[Description("Der Dokumentbereich in der Mitte der Shell")]
	PageTabGroup = 13,

	/// <summary>
	/// Alias with the same value, 13, as PageTabGroup, so converting 13 to a name may return
	/// either.
	/// </summary>
	[Description("Der Dokumentbereich in der Mitte der Shell")]
	DocumentGroup = PageTabGroup,
}
