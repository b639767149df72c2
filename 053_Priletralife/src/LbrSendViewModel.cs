/*
 * Holds the data for one LBR submission (sender, contact person, participant, measure, period,
 * outcome and the list of individual or grouped services), raises a change notification for each
 * property the UI binds to, and turns all of it into an XML LBRFORM in SendLBR. SendLBR checks the
 * pension carrier and fills the form. It writes the participant's current activity to Berufsdaten,
 * stores the serialized XML in a document library and passes that document's ID to
 * SendLBRFormular. It then stamps every sent service and the document metadata with the resulting
 * status. Failures are returned as an LBRResponse rather than thrown, so callers read ReturnCode
 * and ErrorText instead of catching exceptions.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Raldero.Components.UI;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Extra.LbrService;
using seltania.controlsWPF;
using Priletra.life.Services.Menu.Shared;
using System.Collections.ObjectModel;
using Raldero.Types.Enums;
using NLog;
using Ql.XRepo.Extra.extra13.LBR;
using System.Linq;
using Raldero.Infrastructure.Validators;

namespace Priletra.life;

public class LbrSendViewModel : ViewModelBase
{
	/// <summary>
	/// Marks validation failures whose message is shown to the user as is; SendLBR maps it to
	/// LBRReturnCodes.KeinCode, while any other exception becomes Unbekannt with the exception
	/// attached.
	/// </summary>
	[Serializable]
	public class RV_Exception : Exception
	{
		public RV_Exception(string Message)
			: base(Message)
		{
		}
	}

	/// <summary>
	/// The numeric values do not follow schema order: each member is tied to its EWType item by
	/// IsInLbrSchemaAttribute in declaration order, so AbbruchTrägerLeistung = 45 maps to Item10
	/// even though its value lies between 40 and 50.
	/// </summary>
	public enum ErgebnisLeistung
	{
		[Display(Description = "keine Angaben")]
		[IsInLbrSchemaAttribute(EWType.Item0, "keine Angaben")]
		KeineAngabe = 0,
		[Display(Description = "Prüfung nicht bestanden")]
		[IsInLbrSchemaAttribute(EWType.Item1, "Prüfung nicht bestanden")]
		NichtBestanden = 5,
		[Display(Description = "mit Erfolg abgeschlossen (staatlich anerkannt)")]
		[IsInLbrSchemaAttribute(EWType.Item2, "mit Erfolg abgeschlossen (staatlich anerkannt)")]
		MitErfolgAnerkannt = 10,
		[Display(Description = "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
		[IsInLbrSchemaAttribute(EWType.Item3, "mit Erfolg abgeschlossen (Zeugnis der Ausbildungsstätte oder Leistung ohne Prüfung und Zeugnis)")]
		MitErfolg = 20,
		[Display(Description = "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
		[IsInLbrSchemaAttribute(EWType.Item4, "Abbruch durch den Versicherten wegen Aufnahme einer regulären Beschäftigung")]
		AbbruchTnBeschäftigung = 30,
		[Display(Description = "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item5, "Abbruch durch den Versicherten vorwiegend aus leistungsmäßigen Gründen")]
		AbbruchTnLeistung = 40,
		[Display(Description = "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item6, "Abbruch durch den Versicherten vorwiegend aus gesundheitlichen Gründen")]
		AbbruchTnGesundheit = 50,
		[Display(Description = "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item7, "Abbruch durch den Versicherten vorwiegend aus wirtschaftlichen Gründen")]
		AbbruchTnWirtschaftlich = 60,
		[Display(Description = "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item8, "Abbruch durch den Versicherten vorwiegend aus persönlichen Gründen")]
		AbbruchTnPersönlich = 70,
		[Display(Description = "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item9, "Abbruch durch den Versicherten vorwiegend aus sonstigen Gründen")]
		AbbruchTnSonstig = 90,
		[Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item10, "Abbruch durch den Versicherungsträger vorwiegend aus leistungsmäßigen Gründen")]
		AbbruchTrägerLeistung = 45,
		[Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item11, "Abbruch durch den Versicherungsträger vorwiegend aus disziplinarischen Gründen")]
		AbbruchTrägerDisziplin = 85,
		[Display(Description = "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
		[IsInLbrSchemaAttribute(EWType.Item12, "Abbruch durch den Versicherungsträger vorwiegend aus sonstigen Gründen")]
		AbbruchTrägerSonstig = 95
	}

	/// <summary>
	/// The value and the number at the start of each Display description match, and SendLBR sends
	/// the DFType item taken from IsInLbrSchemaAttribute, not the integer value.
	/// </summary>
	public enum Leistungsdurchführung
	{
		[Display(Description = "1 - internatsmäßig (stationär)")]
		[IsInLbrSchemaAttribute(DFType.Item1, "internatsmäßig (stationär)")]
		Internat = 1,
		[Display(Description = "2 - Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
		[IsInLbrSchemaAttribute(DFType.Item2, "Unterbringung am Ausbildungsort. Verpflegung in Reha-Einrichtung (stationär)")]
		AusbildungsortReha = 2,
		[Display(Description = "3 - Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
		[IsInLbrSchemaAttribute(DFType.Item3, "Unterbringung am Ausbildungsort. Selbstverpflegung - Träger (DRV) (stationär)")]
		AusbildungsortTräger = 3,
		[Display(Description = "4 - Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
		[IsInLbrSchemaAttribute(DFType.Item4, "Unterbringung am Wohnort. Verpflegung in der Reha-Einrichtung (ambulant)")]
		WohnortReha = 4,
		[Display(Description = "5 - Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
		[IsInLbrSchemaAttribute(DFType.Item5, "Unterbringung am Wohnort und Selbstverpflegung. (ambulant)")]
		WohnortTräger = 5,
		[Display(Description = "6 - Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
		[IsInLbrSchemaAttribute(DFType.Item6, "Unterbringung am Ausbildungsort. Verpflegung Selbstzahler (ambulant)")]
		AusbildungsortSelbstzahler = 6
	}

	/// <summary>
	/// Only the 16 members carrying IsInLbrSchemaAttribute can be sent; SendLBR rejects the rest
	/// with an RV_Exception (for example DRV_Nord_H = 19 has none). GroupName in Display is what
	/// IsTrägerDRVBund and IsTrägerDRVKnappschaft test.
	/// </summary>
	public enum RV_Träger
	{
		[Display(Description = "02 - DRV Nord (Mecklenburg-Vorpommern)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item02, "DRV Nord")]
		DRV_Nord_MV = 2,
		[Display(Description = "03 - DRV Mitteldeutschland (Thüringen)")]
		DRV_Mitteldeutschland_T = 3,
		[Display(Description = "04 - DRV Berlin-Brandenburg (Brandenburg)")]
		DRV_BerlinBrandenburg_Br = 4,
		[Display(Description = "08 - DRV Mitteldeutschland (Sachsen-Anhalt)")]
		DRV_Mitteldeutschland_SA = 8,
		[Display(Description = "09 - DRV Mitteldeutschland (Sachsen)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item09, "DRV Mitteldeutschland")]
		DRV_Mitteldeutschland_S = 9,
		[Display(Description = "10 - DRV Braunschweig-Hannover (Hannover)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item10, "DRV Braunschweig-Hannover")]
		DRV_Braunschweig_Hannover_H = 10,
		[Display(Description = "11 - DRV Westfalen")]
		[IsInLbrSchemaAttribute(BRNRADType.Item11, "DRV Westfalen")]
		DRV_Westfalen = 11,
		[Display(Description = "12 - DRV Hessen")]
		[IsInLbrSchemaAttribute(BRNRADType.Item12, "DRV Hessen")]
		DRV_Hessen = 12,
		[Display(Description = "13 - DRV Rheinland (Rheinprovinz)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item13, "DRV Rheinland")]
		DRV_Rheinland = 13,
		[Display(Description = "14 - DRV Bayern Süd (Oberbayern)")]
		DRV_Bayern_Süd = 14,
		[Display(Description = "15 - DRV Niederbayern-Oberpfalz")]
		[IsInLbrSchemaAttribute(BRNRADType.Item15, "DRV Bayern Süd")]
		DRV_Bayern = 15,
		[Display(Description = "16 - DRV Rheinland-Pfalz")]
		[IsInLbrSchemaAttribute(BRNRADType.Item16, "DRV Rheinland-Pfalz")]
		DRV_Rheinland_Pfalz = 16,
		[Display(Description = "17 - DRV Saarland")]
		[IsInLbrSchemaAttribute(BRNRADType.Item17, "DRV Saarland")]
		DRV_Saarland = 17,
		[Display(Description = "18 - DRV Nordbayern (Ober- und Mittelfranken)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item18, "DRV Nordbayern")]
		DRV_Nordbayern_O = 18,
		[Display(Description = "19 - DRV Nord (Hamburg)")]
		DRV_Nord_H = 19,
		[Display(Description = "20 - DRV Nordbayern (Unterfranken)")]
		DRV_Nordbayern_U = 20,
		[Display(Description = "21 - DRV Schwaben")]
		[IsInLbrSchemaAttribute(BRNRADType.Item21, "DRV Schwaben")]
		DRV_Schwaben = 21,
		[Display(Description = "23 - DRV Baden-Württemberg (Württemberg)")]
		DRV_Baden_Württemberg_W = 23,
		[Display(Description = "24 - DRV Baden-Württemberg (Baden)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item24, "DRV Baden-Württemberg")]
		DRV_Baden_Württemberg_B = 24,
		[Display(Description = "25 - DRV Berlin-Brandenburg (Berlin)")]
		[IsInLbrSchemaAttribute(BRNRADType.Item25, "DRV Berlin-Brandenburg")]
		DRV_Berlin_Brandenburg_Be = 25,
		[Display(Description = "26 - DRV Nord (Schleswig-Holstein)")]
		DRV_Nord_SH = 26,
		[Display(Description = "28 - DRV Oldenburg-Bremen")]
		[IsInLbrSchemaAttribute(BRNRADType.Item28, "DRV Oldenburg-Bremen")]
		DRV_Oldenburg_Bremen = 28,
		[Display(Description = "29 - DRV Braunschweig-Hannover (Braunschweig)")]
		DRV_Braunschweig_Hannover_B = 29,
		[Display(Description = "38 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_B = 38,
		[Display(Description = "39 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_S = 39,
		[Display(Description = "40 - Zentrale Zulagenstelle für Altersvermögen (Zulagennummer nach § 90 I 2 EStG)", GroupName = "Zentrale Zulagenstelle für Altersvermögen")]
		ZZf_Altersvermögen = 40,
		[Display(Description = "42 - DRV Bund (Mecklenburg-Vorpommern)", GroupName = "DRV Bund")]
		DRV_Bund_Mecklenburg_Vorpommern = 42,
		[Display(Description = "43 - DRV Bund (Thüringen)", GroupName = "DRV Bund")]
		DRV_Bund_Thüringen = 43,
		[Display(Description = "44 - DRV Bund (Brandenburg)", GroupName = "DRV Bund")]
		DRV_Bund_Brandenburg = 44,
		[Display(Description = "48 - DRV Bund (Sachsen-Anhalt)", GroupName = "DRV Bund")]
		DRV_Bund_Sachsen_Anhalt = 48,
		[Display(Description = "49 - DRV Bund (Sachsen)", GroupName = "DRV Bund")]
		DRV_Bund_Sachsen = 49,
		[Display(Description = "50 - DRV Bund (Hannover)", GroupName = "DRV Bund")]
		DRV_Bund_Hannover = 50,
		[Display(Description = "51 - DRV Bund (Westfalen)", GroupName = "DRV Bund")]
		DRV_Bund_Westfalen = 51,
		[Display(Description = "52 - DRV Bund (Hessen)", GroupName = "DRV Bund")]
		DRV_Bund_Hessen = 52,
		[Display(Description = "53 - DRV Bund (Rheinprovinz)", GroupName = "DRV Bund")]
		DRV_Bund_Rheinprovinz = 53,
		[Display(Description = "54 - DRV Bund (Oberbayern)", GroupName = "DRV Bund")]
		DRV_Bund_Bayern_Süd = 54,
		[Display(Description = "55 - DRV Bund (Niederbayern-Oberpfalz)", GroupName = "DRV Bund")]
		DRV_Bund_Bayern = 55,
		[Display(Description = "56 - DRV Bund (Rheinland-Pfalz)", GroupName = "DRV Bund")]
		DRV_Bund_Rheinland_Pfalz = 56,
		[Display(Description = "57 - DRV Bund (Saarland)", GroupName = "DRV Bund")]
		DRV_Bund_Saarland = 57,
		[Display(Description = "58 - DRV Bund (Ober- und Mittelfranken)", GroupName = "DRV Bund")]
		DRV_Bund_Ober_Mittelfranken = 58,
		[Display(Description = "59 - DRV Bund (Hamburg)", GroupName = "DRV Bund")]
		DRV_Bund_Hamburg = 59,
		[Display(Description = "60 - DRV Bund (Unterfranken)", GroupName = "DRV Bund")]
		DRV_Bund_Unterfranken = 60,
		[Display(Description = "61 - DRV Bund (Schwaben)", GroupName = "DRV Bund")]
		DRV_Bund_Schwaben = 61,
		[Display(Description = "63 - DRV Bund (Württemberg)", GroupName = "DRV Bund")]
		DRV_Bund_Württemberg = 63,
		[Display(Description = "64 - DRV Bund (Baden)", GroupName = "DRV Bund")]
		DRV_Bund_Baden = 64,
		[Display(Description = "65 - DRV Bund (Berlin)", GroupName = "DRV Bund")]
		DRV_Bund_Berlin = 65,
		[Display(Description = "66 - DRV Bund (Schleswig-Holstein)", GroupName = "DRV Bund")]
		DRV_Bund_Schleswig_Holstein = 66,
		[Display(Description = "68 - DRV Bund (Oldenburg-Bremen)", GroupName = "DRV Bund")]
		DRV_Bund_Oldenburg_Bremen = 68,
		[Display(Description = "69 - DRV Bund (Braunschweig)", GroupName = "DRV Bund")]
		DRV_Bund_Braunschweig = 69,
		[Display(Description = "70 - DRV Bund (nur für LBR)", GroupName = "DRV Bund")]
		[IsInLbrSchemaAttribute(BRNRADType.Item70, "DRV Bund")]
		DRV_Bund = 70,
		[Display(Description = "78 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
		DRV_Bund_Knappschaft_Bahn = 78,
		[Display(Description = "79 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
		DRV_Bund_Knappschaft_See = 79,
		[Display(Description = "80 - DRV Knappschaft-Bahn-See (Berlin, Bremen, Hamburg, Niedersachsen, Westfahlen und Schleswig-Holstein)", GroupName = "DRV Knappschaft-Bahn-See")]
		[IsInLbrSchemaAttribute(BRNRADType.Item80, "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_Nord = 80,
		[Display(Description = "81 - DRV Knappschaft-Bahn-See (Hessen und Reihnprovinz)", GroupName = "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_West = 81,
		[Display(Description = "82 - DRV Knappschaft-Bahn-See (Baden-Württemberg, Bayern, Reinland-Pfalz und Saarland)", GroupName = "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_Süd = 82,
		[Display(Description = "89 - DRV Knappschaft-Bahn-See (Brandenburg, Mecklenburg-Vorpommern, Sachsen-Anhalt, Sachsen und Thüringen)", GroupName = "DRV Knappschaft-Bahn-See")]
		DRV_Knappschaft_Bahn_See_Ost = 89
	}


	/// <summary>
	/// Parses an insurance number with optional separators between its parts: a two-digit area
	/// number (the alternatives allow exactly the RV_Träger values 02 to 89), a ddmmyy birth date
	/// whose day range depends on the month (February up to 29, April, June, September and November
	/// up to 30), the initial of the birth name, a serial number split into 00–49 and 50–99 groups,
	/// and a check digit. The pattern is unanchored, so it can match inside a longer string.
	/// </summary>
	public static Regex RVNummerRegEx = new Regex(@"(?<BRNRAD>[04][2-489]|[15][0-9]|[26][013-689]|[37][89]|40|8[0129]|70)[^0-3]*(?<Geburtsdatum>(?:(?:(?:0[1-9]|[12][0-9])02)|(?:(?:0[1-9]|[12][0-9]|30)(?:0[469]|11))|(?:(?:0[1-9]|[12][0-9]|3[01])(?:0[13578]|1[02])))[0-9]{2})[^A-z]*(?<AnfangGeburtsname>[A-z])[^0-9]*(?<Seriennummer>(?<SeriennummerMaennlich>[0-4][0-9])|(?<SeriennummerWeiblichUnbestimmt>[5-9][0-9]))[^0-9]*(?<Pruefziffer>[0-9])", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	/// <summary>
	/// Sent as the sender identifier to SendLBRFormular; an unset Institution yields an empty
	/// string rather than null.
	/// </summary>
	public string SenderID => Institution ?? "";

	private string _Institution;
	/// <summary>
	/// The setter also notifies SenderID because that property is derived from this one.
	/// </summary>
	public string Institution
	{
		get { return _Institution; }
		set
		{
			_Institution = value;
			Changed(nameof(SenderID));
			Changed(nameof(Institution));
		}
	}

	/// <summary>
	/// Each read overwrites the stored client setting with the active mandant's company name (parts
	/// joined with a space) before returning it, so a value assigned through the setter only lasts
	/// until the next read.
	/// </summary>
	public string Absender
	{
		get
		{
			App.ClientDbSettings.LBRAbsender = ((FirmenBase)MainModule.ActMandant).Firmenname.ToString(" ");
			return App.ClientDbSettings.LBRAbsender;
		}
		set
		{
			App.ClientDbSettings.LBRAbsender = value;
			Changed(nameof(Absender));
		}
	}

	/// <summary>
	/// Contact person ID, passed unchanged to SendLBRFormular along with the other contact fields
	/// that go into the form.
	/// </summary>
	private int _APID;
	public int APID
	{
		get { return _APID; }
		set
		{
			_APID = value;
			Changed();
		}
	}

	private string _APName;
	public string APName
	{
		get { return _APName; }
		set
		{
			_APName = value;
			Changed();
		}
	}

	private string _APAnrede;
	public string APAnrede
	{
		get { return _APAnrede; }
		set
		{
			_APAnrede = value;
			Changed();
		}
	}

	private string _APTelefon;
	public string APTelefon
	{
		get { return _APTelefon; }
		set
		{
			_APTelefon = value;
			Changed();
		}
	}

	private string _APFax;
	public string APFax
	{
		get { return _APFax; }
		set
		{
			_APFax = value;
			Changed();
		}
	}

	private string _APEMail;
	public string APEMail
	{
		get { return _APEMail; }
		set
		{
			_APEMail = value;
			Changed();
		}
	}

	/// <summary>
	/// Reads the member's Display GroupName by reflection and returns true for the groups "DRV
	/// Bund" and "DRV Knappschaft-Bahn-See Bund", i.e. values 42 to 70 plus 78 and 79.
	/// </summary>
	public static bool IsTrägerDRVBund(RV_Träger Träger) => new[] { "DRV Bund", "DRV Knappschaft-Bahn-See Bund" }.Contains(typeof(RV_Träger).GetField(Träger.ToString()).GetCustomAttribute<DisplayAttribute>()?.GroupName);
	/// <summary>
	/// Same lookup as IsTrägerDRVBund but for the Knappschaft groups: 38, 39, 80, 81, 82, 89 and
	/// the Bund variants 78 and 79.
	/// </summary>
	public static bool IsTrägerDRVKnappschaft(RV_Träger Träger) => new[] { "DRV Knappschaft-Bahn-See", "DRV Knappschaft-Bahn-See Bund" }.Contains(typeof(RV_Träger).GetField(Träger.ToString()).GetCustomAttribute<DisplayAttribute>()?.GroupName);

	/// <summary>
	/// Empty when no carrier is set; otherwise the Display description, for example "12 - DRV
	/// Hessen".
	/// </summary>
	public string RVTrägerBezeichnung => RVTräger == null ? "" : EnumFunctions.GetEnumDescription(RVTräger.Value, true);

	private RV_Träger? _RVTräger;
	public RV_Träger? RVTräger
	{
		get { return _RVTräger; }
		set
		{
			_RVTräger = value;
			// Caches the Bund check here, so the reflection lookup runs once per assignment
			// instead of on every IsDRVBund read; null counts as not Bund.
			_IsDRVBund = value.HasValue && IsTrägerDRVBund(value.Value);
			Changed();
			Changed(nameof(RVTrägerBezeichnung));
			Changed(nameof(IsDRVBund));
		}
	}

	private bool _IsDRVBund;
	public bool IsDRVBund => _IsDRVBund;

	private DateTime _Datum;
	public DateTime Datum
	{
		get { return _Datum; }
		set
		{
			_Datum = value;
			Changed();
		}
	}

	/// <summary>
	/// Plain field without notification; SendLBR uses it to find or create the participant's
	/// Berufsdaten row.
	/// </summary>
	public int TnID;

	private string _TnName;
	public string TnName
	{
		get { return _TnName; }
		set
		{
			_TnName = value;
			Changed();
		}
	}

	private string _TnVorname;
	public string TnVorname
	{
		get { return _TnVorname; }
		set
		{
			_TnVorname = value;
			Changed();
		}
	}

	private string _TnVersNr;
	public string TnVersNr
	{
		get { return _TnVersNr; }
		set
		{
			_TnVersNr = value;
			Changed();
		}
	}

	private TätigkeitType _Tätigkeit;
	public TätigkeitType Tätigkeit
	{
		get { return _Tätigkeit; }
		set
		{
			_Tätigkeit = value;
			Changed();
			Changed(nameof(ShowTätigkeitwarnung));
		}
	}

	/// <summary>
	/// True only when a key exists and does not end in "99"; a null key gives false, so no warning
	/// shows for an unset activity key.
	/// </summary>
	public bool ShowTätigkeitwarnung => !(Tätigkeit.Schlüssel?.EndsWith("99") ?? true);

	private string _ATAD;
	public string ATAD
	{
		get { return _ATAD; }
		set
		{
			_ATAD = value;
			Changed();
		}
	}

	private string _MSNR;
	public string MSNR
	{
		get { return _MSNR; }
		set
		{
			// Skipping equal values keeps ProcessMSNR from running again when the UI writes back
			// the value it already holds.
			if (_MSNR == value)
				return;
			_MSNR = value;
			ProcessMSNR();
			Changed();
		}
	}

	/// <summary>
	/// The backing field keeps the value that was entered before ProcessMSNR replaced it; null
	/// means the entered value was accepted.
	/// </summary>
	private string _MsnrDisplayValue;
	public string MsnrOriginalValue
	{
		get { return _MsnrDisplayValue; }
		set
		{
			_MsnrDisplayValue = value;
			Changed();
		}
	}

	/// <summary>
	/// Visible only while a replaced value is remembered and differs from the current MSNR, e.g.
	/// entered "700", now "600".
	/// </summary>
	public System.Windows.Visibility MsnrDisplayVisibility => (MsnrOriginalValue != null && MSNR != MsnrOriginalValue).ToVisibility();

	/// <summary>
	/// Accepts only integers from 600 to 690. Anything else, such as "700" or "abc", is kept in
	/// MsnrOriginalValue and MSNR falls back to "600".
	/// </summary>
	private void ProcessMSNR()
	{
		if (int.TryParse(MSNR, out var mn) && mn >= 600 && mn <= 690)
			MsnrOriginalValue = null;
		else
		{
			MsnrOriginalValue = MSNR;
			// Writes the backing field directly so the MSNR setter is not re-entered; the setter's
			// own Changed() call then reports the new value.
			_MSNR = "600";
		}

		// MsnrOriginalValue's setter does not notify the visibility, so it is raised here after
		// both values are final.
		Changed(nameof(MsnrDisplayVisibility));
	}

	private string _MSSC;
	public string MSSC
	{
		get { return _MSSC; }
		set
		{
			_MSSC = value;
			Changed();
		}
	}

	private ZeitraumType _Zeitraum;
	public ZeitraumType Zeitraum
	{
		get { return _Zeitraum; }
		set
		{
			_Zeitraum = value;
			Changed();
		}
	}

	public string DFBezeichnung => EnumFunctions.GetEnumDescription(DF, true);
	private Leistungsdurchführung _DF;
	public Leistungsdurchführung DF
	{
		get { return _DF; }
		set
		{
			_DF = value;
			Changed();
		}
	}

	public string EWBezeichnung => EnumFunctions.GetEnumDescription(EW, true);
	private ErgebnisLeistung _EW;
	public ErgebnisLeistung EW
	{
		get { return _EW; }
		set
		{
			_EW = value;
			Changed();
		}
	}

	/// <summary>
	/// Upper limit of LBR codes per form; above it, services must be sent combined and SendLBR
	/// takes at most this many groups.
	/// </summary>
	public const int DRV_MAX_EINTRÄGE = 100;

	private bool _CombineLeistungen;
	public bool CombineLeistungen
	{
		// Reports true whenever MustCombine holds, whatever was last set, so with 101 services the
		// list and the send always use the combined view.
		get { return _CombineLeistungen || MustCombine; }
		set
		{
			// Also raises LeistungenList because the bound list switches between the two
			// collections with this flag.
			_CombineLeistungen = value || MustCombine;
			Changed();
			Changed(nameof(LeistungenList));
		}
	}

	/// <summary>
	/// More than 100 individual services (101 or more) forces combining; exactly 100 does not.
	/// </summary>
	public bool MustCombine => Leistungen.Count > DRV_MAX_EINTRÄGE;

	/// <summary>
	/// Returned as a non-generic IEnumerable because it can be either collection; it follows the
	/// current CombineLeistungen value.
	/// </summary>
	public System.Collections.IEnumerable LeistungenList => CombineLeistungen ? CombinedLeistungen : Leistungen;
	public ObservableCollection<CombinedLeistungViewModel> CombinedLeistungen { get; private set; }
	public ObservableCollection<LeistungViewModel> Leistungen { get; private set; }

	public ConditionCommand DelLeistung { get; set; }
	/// <summary>
	/// Keeps the individual and combined collections consistent, whichever kind of entry the
	/// command parameter holds; other parameter types are ignored.
	/// </summary>
	private void RemoveLeistung(object param)
	{
		if (param is LeistungViewModel lv)
		{
			Leistungen.Remove(lv);
			// Only the first group containing the entry is updated; a group left empty is removed
			// so no combined code without services remains.
			var ents = CombinedLeistungen.Where(x => x.EinzelLeistungen.Contains(lv)).FirstOrDefault();
			if (ents != null)
			{
				ents.Remove(lv);
				if (!ents.EinzelLeistungen.Any())
					CombinedLeistungen.Remove(ents);
				Changed(nameof(MustCombine));
			}
		}
		else if (param is CombinedLeistungViewModel clv)
		{
			// Removing a group also removes each of its individual services from the flat list, so
			// both views show the same services afterwards.
			CombinedLeistungen.Remove(clv);
			foreach (var item in clv.EinzelLeistungen)
				Leistungen.Remove(item);
			Changed(nameof(MustCombine));
		}
	}

	/// <summary>
	/// Static and created lazily on the first send, so all instances share one library object once
	/// it exists.
	/// </summary>
	public static OnlineDokumentenBibliothek Library = null;

	/// <summary>
	/// The local variable Leistungen shadows the property; within this method this.Leistungen is
	/// the bound collection, and the local holds the services that are actually sent and later
	/// stamped with the status.
	/// </summary>
	public LBRResponse SendLBR()
	{
		global::Ql.XRepo.Extra.extra13.LBR.LBRFORM LBR = null;
		IEnumerable<LeistungViewModel> Leistungen = null;
		LBRResponse ret = null;

		try
		{

			// Both carrier checks run before anything is written, so a missing or non-LBR carrier
			// leaves the database and library untouched. The messages contain <br /> markup for
			// display.
			if (RVTräger == null)
				throw new RV_Exception($"Der Rentenversicherungsträger wurde nicht festgelegt.<br /><br />Setzen Sie die Bereichsnummer in TEILNEHMER{'\u2192'}Weitere Informationen{'\u2192'}Sozialversicherung{'\u2192'}Rentenanstalt");
			if (RVTräger.Value.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>() == null)
				throw new RV_Exception($"Der festgelegte Rentenversicherungsträger ist in der LBR-Datenübertragung nicht gültig.<br /><br />Korrigieren Sie die Bereichsnummer in TEILNEHMER{'\u2192'}Weitere Informationen{'\u2192'}Sozialversicherung{'\u2192'}Rentenanstalt");

			// TrimString is given 30 for the sender, 40 and 30 for surname and first name, 50 for
			// the contact name, 40 for phone and fax, and 320 for the e-mail. A null surname or
			// first name is sent as ".". An Anrede other than "Herr" or "Frau" is sent as an empty
			// string. A Zeitraum without Von or Bis throws here and ends up in the general catch.
			LBR = new global::Ql.XRepo.Extra.extra13.LBR.LBRFORM
			{
				Absender = Absender.TrimString(30, 0, ' '),
				Datum = Datum.Date,
				BRNRAD = RVTräger.Value.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().BRNRAD,
				Vsnr = TnVersNr,
				Name = TnName?.TrimString(40, 0, ' ') ?? ".",
				Vorname = TnVorname?.TrimString(30, 0, ' ') ?? ".",
				IknrAbsender = Institution,
				Atad = ATAD,
				Msatnr = MSNR,
				Mssc = MSSC,
				Msvn = Zeitraum.Von!.Value.ToString("dd.MM.yyyy"),
				Msbs = Zeitraum.Bis!.Value.ToString("dd.MM.yyyy"),
				Df = DF.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().DF,
				Nebf = Tätigkeit.Schlüssel,
				Ew = EW.GetEnumAttribute<IsInLbrSchemaAttributeAttribute>().EW,
				AnredeAnsprechpartner = (APAnrede != "Herr" && APAnrede != "Frau") ? "" : APAnrede,
				NameAnsprechpartner = APName.TrimString(50, 0, ' '),
				TelefonAnsprechpartner = APTelefon?.TrimString(40, 0, ' '),
				FaxAnsprechpartner = APFax?.TrimString(40, 0, ' '),
				EmailAnsprechpartner = APEMail?.TrimString(320, 0, ' ')
			};

			// When combined, only the first 100 groups are sent, each contributing its
			// FullLBRCode; otherwise every individual service contributes one code, without a
			// limit.
			LBR.LbrCodes = (CombineLeistungen ? CombinedLeistungen.Take(DRV_MAX_EINTRÄGE).Select(x => x.FullLBRCode) : this.Leistungen.Select(x => x.FullLBRCode)).ToArray();
			// Flattens the same groups taken above, so only services whose codes are in the form
			// are later stamped as sent; the array is built once so the later passes see a fixed
			// set.
			Leistungen = (CombineLeistungen ? CombinedLeistungen.Take(DRV_MAX_EINTRÄGE).SelectMany(x => x.EinzelLeistungen).ToArray() : this.Leistungen);

			// Stores the chosen activity for the participant, creating the Berufsdaten row if none
			// exists, before any document is created or the form is sent.
			using (var ctx = ConnectionManager.NewDataContext())
			{
				var th = ctx.Berufsdaten.FirstOrDefault(x => x.TeilnehmerID == TnID);
				if (th is null)
				{
					th = new Berufsdaten()
					{
						TeilnehmerID = TnID
					};
					ctx.Berufsdaten.Add(th);
				}
				th.AktTätigkeit = Tätigkeit;
				ctx.SaveData();
			}

			if (Library == null)
				Library = new InterneDokumentenBibliothek(InterneBibliotheksarten.SozialversicherungDRV);

			OnlineDirectoryEntryFile File = null;

			using (var ms = new MemoryStream())
			{
				// The explicit root name keeps the XML root element LBRFORM, and Position is reset
				// to 0 so the library reads the stream from its start.
				XmlSerializer xml = new(typeof(global::Ql.XRepo.Extra.extra13.LBR.LBRFORM), new XmlRootAttribute("LBRFORM"));
				xml.Serialize(ms, LBR);
				ms.Flush();
				ms.Position = 0;

				MainModule.TeilnehmerOperations.GetActive();
				// Builds "Name~Vorname~Auftrag~1.xml" with any "~" in the parts replaced by "-",
				// keeping "~" as the separator; the trailing 1 is later replaced by the status
				// number.
				var fn = string.Format("{0}~{1}~{2}~{3}.xml", TnName?.Replace("~", "-"), TnVorname?.Replace("~", "-"), MainModule.TeilnehmerOperations.GetActive().ActiveRegistration.Auftrag.Anzeigename.TrimString(140, 0, ' ').Replace("~", "-"), 1);

				// Reuses the document of an earlier send if any service to be sent already refers
				// to one; an ID of 0 counts as none.
				var exLBRid = Leistungen.Where(x => x.LbrÜbermittlungDocumentID != null).Select(x => x.LbrÜbermittlungDocumentID).FirstOrDefault();
				if (exLBRid != null && exLBRid != 0)
				{
					File = Library.GetFileByID(exLBRid.Value);
					if (File != null)
					{
						File.FillWithStream(ms);
						using var ctx = ConnectionManager.NewDataContext();
						// Overwrites the existing document's content and resets its metadata V5ID
						// to 1, the same placeholder used in a new file name, until the send
						// result is known.
						ctx.DokumenteMeta.Single(x => x.ID == File.LastMeta.ID).TechDaten.V5ID = 1;
						ctx.SaveData();
					}
				}

				// Also covers an ID that no longer resolves to a file, in which case a new file is
				// created at the library root.
				if (File == null)
					File = (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.CreateFile(ms, fn);
			}

			// Without a stored document ID nothing is sent, because SendLBRFormular receives that
			// ID as a string.
			if (File == null || File.ID == null)
			{
				ret = new()
				{
					ReturnCode = LBRReturnCodes.Unbekannt,
					ErrorText = $"Das XML-Dokument konnte nicht gespeichert werden."
				};
				return ret;
			}

			Log.Info("Sending LBR Formular (" + LBR.Vsnr + ")");
			// The participant is passed as "Name, Vorname"; the file ID links the transmission to
			// the stored XML.
			ret = SendLBRFormular(SenderID, File.ID!.ToString()!, APID, TnName + ", " + TnVorname, LBR);
			Log.Info($"Sent LBR Formular ({LBR.Vsnr}) ReturnCode: {ret?.ReturnCode ?? LBRReturnCodes.KeinCode} ErrorText: {ret?.ErrorText} Exception: {ret?.Exception.GetLastInnerException()?.Message}");
			// Only E00 counts as success; a null response falls back to KeinCode and therefore to
			// an error status. The test-environment setting chooses between the Validiert and
			// Gesendet families of statuses.
			LbrStatus status = ((ret?.ReturnCode ?? LBRReturnCodes.KeinCode) == LBRReturnCodes.E00) ? (App.ClientDbSettings.EnableLbrTestEnvironment ? LbrStatus.Validiert : LbrStatus.Gesendet) : (App.ClientDbSettings.EnableLbrTestEnvironment ? LbrStatus.ValidiertError : LbrStatus.GesendetError);

			// Every sent service, or every individual service of each sent group, receives the
			// same document ID and status, which is what the reuse check above reads on a later
			// send.
			foreach (var item in Leistungen)
				item.LbrÜbermittelt(File.ID!.Value, status);

			// Turns the "1.xml" suffix into the status number, so the document name shows the
			// result; the metadata V5ID is set to the same number below.
			File.Bezeichnung = File.Bezeichnung.Replace("1.xml", ((int)status).ToString() + ".xml");

			using (var ctx = ConnectionManager.NewDataContext())
			{
				ctx.DokumenteMeta.Single(x => x.ID == File.LastMeta.ID).TechDaten.V5ID = (int)status;
				ctx.SaveData();
			}

		}
		catch (RV_Exception ex)
		{
			// Expected validation failures keep their message as the user-facing ErrorText and
			// have no exception attached.
			Log.Info("Exception LBR Formular: " + ex.Message);
			ret = new()
			{
				ReturnCode = LBRReturnCodes.KeinCode,
				ErrorText = $"{ex.Message}"
			};
		}
		catch (Exception ex)
		{
			// Logs the innermost exception's message and returns a generic text; the full
			// exception travels in the response for the details view.
			Log.Info("Exception LBR Formular: " + ex.GetLastInnerException().Message);
			ret = new()
			{
				ReturnCode = LBRReturnCodes.Unbekannt,
				ErrorText = $"Genauere Informationen finden Sie in den Details der Fehlermeldung.",
				Exception = ex
			};
		}
		return ret;
	}

	protected override bool ChangeTrackingEnabled => false;
}
