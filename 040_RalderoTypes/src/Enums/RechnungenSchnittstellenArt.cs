/*
 * Bit flags selecting the end processing of an invoice: print, PDF, electronic formats, format
 * versions and syntaxes combine in one long value. Display2 on Keine through UBL supplies names,
 * groups and a display Order. Later members either alias earlier ones or take further single bits,
 * which needs the long base type.
 */
using System;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
	[Flags]
	public enum RechnungenSchnittstellenArt : long
	{
		/// <summary>
		/// SetNone is -1, which in two's complement has all 64 bits set, so it overlaps every flag
		/// here and HasFlag of any member on it is true.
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
		/// Any bits can be combined regardless of the descriptions' pairing notes; e.g. ZUGFeRD |
		/// V23 | CII = 4 + 128 + 512 = 644.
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
		Comfort = 2048,
		CrossIndustryInvoice2p3p = 4096,
		Demo = 8192,
		digitaleEingangsrechnung = 16384,
		EMail = 32768,
		ErpManuell = 65536,
		Export_XRechnung = 131072,
		ExportENet = 262144,
		Extended = 524288,
		FormatCii = CII,
		FormatUblV21 = UBL,
		/// <summary>
		/// Ohne aliases Druck at 1 and OhnePDF is Druck | Pdf = 3, so ToString may show either
		/// alias name for the same value.
		/// </summary>
		Ohne = Druck,
		OhnePDF = Druck | Pdf,
		Online = 16777216,
		PDF = Pdf,
		PDFDokument = Pdf,
		PDFErstelltImGUI = 134217728,
		PEPPOL = 268435456,
		PeppolBIS3p0 = 536870912,
		Rg_None = 1073741824,
		/// <summary>
		/// Rg_Nr is 2147483648, beyond the int range, so values from here on rely on the long base
		/// type.
		/// </summary>
		Rg_Nr = 2147483648,
		Rg_Pdf = 4294967296,
		Rg_Ubl = 8589934592,
		Rg_Unsupported = 17179869184,
		Rg_Xrechnung = 34359738368,
		Rg_XrechnungUnset = 68719476736,
		Rg_XRechnungV1 = 137438953472,
		Rg_XRechnungV2 = 274877906944,
		Rg_XRechnungV3 = 549755813888,
		Rg_Zugferd = 1099511627776,
		Rg_ZugferdUnset = 2199023255552,
		Rg_ZugpferdV1 = 4398046511104,
		Rg_ZugpferdV2 = 8796093022208,
		Rg_ZugpferdV3 = 17592186044416,
		Version1_0 = 35184372088832,
		Version1_2 = 70368744177664,
		Version2_2 = 140737488355328,
		Version2_3 = 281474976710656,
		Version3_0 = 562949953421312,
		XRechnungOffiziel = 1125899906842624,
		XRechnungV12 = V12,
		XRechnungV30 = V30,
		Zugferd = ZUGFeRD,
		ZugFeRD = ZUGFeRD,
		ZUGFERD_1 = 36028797018963968,
		ZUGFERD_2 = 72057594037927936,
		ZUGFeRD1 = 144115188075855872,
		ZUGFeRD2 = 288230376151711744,
		ZUGFeRDInternalXML = 576460752303423488,
		ZugferdV1 = V10,
		ZugferdV2 = V20,
		ZugferdV23 = V23,
		/// <summary>
		/// ZUGFeRDXLS is long.MinValue, the sign bit, so any value containing it is negative.
		/// </summary>
		ZUGFeRDXLS = long.MinValue
	}
}
