using System;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
	/// <summary>
	/// A flags value: one output kind can be combined with one version and one format, for example
	/// ZUGFeRD | V23 | CII = 4 + 128 + 512 = 644.
	/// </summary>
	[Flags]
	public enum RechnungenSchnittstellenArt
	{
		/// <summary>
		/// -1 has every bit set, so it matches every flag under HasFlag or a bitwise AND; it has no
		/// Display2, unlike the other members.
		/// </summary>
		SetNone = -1,
		[Display2(ShortName = "--", Name = "keine", Description = "Es wird keine Endverarbeitung durchgeführt.", Order = 1)]
		Keine = 0,
		[Display2(ShortName = "DR", GroupName = "Klassische Rechnung", Name = "Druck", Description = "Die Rechnung wird gedruckt.", Order = 2)]
		Druck = 1,
		[Display2(ShortName = "PDF", GroupName = "Klassische Rechnung", Name = "PDF-Dokument", Description = "Es wird ein PDF-Dokument generiert.", Order = 3)]
		Pdf = 2,
		[Display2(ShortName = "ZF", GroupName = "Elektronische Rechnung", Name = "ZUGFeRD", Description = "Es wird eine elektronische Rechnung im ZUGFeRD-Format generiert. Diese wird i.d.R. Unternehmen und Privatpersonen zur Verfügung gestellt.", Order = 4)]
		ZUGFeRD = 4,
		[Display2(ShortName = "XR", GroupName = "Elektronische Rechnung", Name = "XRechnung", Description = "Es wird eine elektronische Rechnung im XRechnung-Format generiert. Diese wird i.d.R. Behörden oder öffentlichen Körperschaften zur Verfügung gestellt.", Order = 5)]
		XRechnung = 8,
		/// <summary>
		/// The Descriptions say which versions belong to ZUGFeRD and which to XRechnung; the enum
		/// itself enforces none of this.
		/// </summary>
		[Display2(ShortName = "V10", GroupName = "Versionen", Name = "Version 1.0", Description = "optional, nur wenn ZUGFeRD ausgewählt ist, veraltetes Format", Order = 10)]
		V10 = 16,
		[Display2(ShortName = "V12", GroupName = "Versionen", Name = "Version 1.2", Description = "optional, nur wenn XRechnung ausgewählt ist. (Standard für XRechnung)", Order = 11)]
		V12 = 32,
		[Display2(ShortName = "V20", GroupName = "Versionen", Name = "Version 2.0", Description = "optional, nur wenn ZUGFeRD ausgewählt ist, veraltetes Format", Order = 12)]
		V20 = 64,
		[Display2(ShortName = "V23", GroupName = "Versionen", Name = "Version 2.3", Description = "optional, nur wenn ZUGFeRD ausgewählt ist. (Standard für ZUGFeRD)", Order = 13)]
		V23 = 128,
		[Display2(ShortName = "V30", GroupName = "Versionen", Name = "Version 3.0", Description = "optional, nur wenn XRechnung ausgewählt ist.", Order = 14)]
		V30 = 256,
		[Display2(ShortName = "CII", GroupName = "Formate", Name = "CII", Description = "optional, Format: Cross Industrie Invoice (Standard)", Order = 100)]
		CII = 512,
		[Display2(ShortName = "UBL", GroupName = "Formate", Name = "UBL", Description = "optional, Format: Universal Business Language", Order = 101)]
		UBL = 1024,
	}
}
