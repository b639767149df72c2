/*
 * WPF value converters that turn entity data, IDs and status values into display text, visibility
 * or booleans for XAML bindings. Each exposes one shared instance through a static Instance member
 * behind a private constructor, mostly created on first access. Several read shared state outside
 * the converter: the Länder country list, the document workspace in application settings, the
 * active registration of the participant module and a freshly opened data context. The status
 * converters chain, with the reverse and visibility variants calling IsStatusConverter.Instance
 * and negating or mapping its boolean. Most conversions are one-way: back conversions return
 * Binding.DoNothing, null or an empty array, or throw NotSupportedException, and only the
 * workspace and ISCED-level converters map values back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;
using Raldero.Components.Dialogs;
using MetaDokument = Priletra.life.data.EntityClasses.DokumenteMeta;
namespace Priletra.life.ValueConverter
{
	#region HandlungsbedarfToTextConverter 

	/// <summary>
	/// Builds one line of text from a HandlungsbedarfType: a status word, then the trimmed
	/// description, then the due date, each part added only when present.
	/// </summary>
	[ValueConversion(typeof(HandlungsbedarfType), typeof(string))]
	public class HandlungsbedarfToTextConverter : IValueConverter
	{
		private static HandlungsbedarfToTextConverter _Instance = null;

		private HandlungsbedarfToTextConverter()
		{
		}

		/// <summary>
		/// Created on the first read and reused afterwards; the other lazily created Instance
		/// properties in this file follow the same pattern.
		/// </summary>
		public static HandlungsbedarfToTextConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new HandlungsbedarfToTextConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Any other type, including null, skips the whole block and yields null.
			HandlungsbedarfType beispiel = value as HandlungsbedarfType;
			if (beispiel != null)
			{
				string result = string.Empty;
				// A null status is read as 0, and a status matching none of the three cases leaves
				// the text empty before the suffixes are appended.
				switch ((HandlungsbedarfStatus)beispiel.Status.GetValueOrDefault(0))
				{
					case HandlungsbedarfStatus.Vorhanden:
						result = "vorhanden";
						break;
					case HandlungsbedarfStatus.Erledigt:
						result = "erledigt";
						break;
					case HandlungsbedarfStatus.NichtVorhanden:
						result = "nicht vorhanden";
						break;
				}
				// Example: status Erledigt, Bezeichnung " Antrag " and a set Datum give "erledigt
				// - Antrag (bis zum <short date>)"; with no status match and no date the result is
				// just " - Antrag".
				if (!string.IsNullOrWhiteSpace(beispiel.Bezeichnung))
				{
					result += " - " + beispiel.Bezeichnung.Trim();
				}
				if (beispiel.Datum.HasValue)
				{
					// ToShortDateString formats with the current thread culture, not with the
					// culture argument passed to Convert.
					result += " (bis zum " + beispiel.Datum.Value.ToShortDateString() + ")";
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Throws, so the converter can only be used on one-way bindings.
		/// </summary>
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}

	#endregion


	#region HasAlignmentConverter

	[ValueConversion(typeof(DependencyObject), typeof(Boolean))]
	public class HasAlignmentConverter : IValueConverter
	{
		private static HasAlignmentConverter _Instance = null;

		private HasAlignmentConverter()
		{
		}

		public static HasAlignmentConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new HasAlignmentConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		/// <summary>
		/// Returns true for any value that is neither null nor DBNull and returns null otherwise,
		/// never false.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			 if (value == null || value == DBNull.Value) return null;
			return true;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region HasPersonennameConverter 

	[ValueConversion(typeof (AdressenBase), typeof (Visibility))]
	public class HasPersonennameConverter : IValueConverter
	{
		private static HasPersonennameConverter _Instance = null;

		private HasPersonennameConverter()
		{
		}

		public static HasPersonennameConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new HasPersonennameConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null) return Visibility.Collapsed;
			// Visible only for PersonenAdressen whose Name is not null; an empty Name still counts
			// as present, and every other AdressenBase type is collapsed.
			if (value is PersonenAdressen)
			{
				if (((PersonenAdressen) value).Name == null)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region HatBundeslandByLandIDToVisibilityConverter 

	[ValueConversion(typeof(int), typeof(Visibility))]
	public class HatBundeslandByLandIDToVisibilityConverter : IValueConverter
	{
		private static HatBundeslandByLandIDToVisibilityConverter _Instance = null;

		private HatBundeslandByLandIDToVisibilityConverter()
		{
		}

		public static HatBundeslandByLandIDToVisibilityConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new HatBundeslandByLandIDToVisibilityConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only a boxed int passes; a long, a string or a nullable wrapper that is null all
			// give Collapsed.
			if (value != null && value is int)
			{
				int LandID = (int)value;
				// Single throws InvalidOperationException when the ID is missing from Länder or
				// occurs more than once, so the bound value must be a known country ID.
				bool HatBundesland = Länder.Where(l => l.ID == LandID).Select(l => l.HatBundesland).Single();
			     return HatBundesland ? Visibility.Visible : Visibility.Collapsed;
			}
			return Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region IoInfoToNameWorkspaceConverter 

	[ValueConversion(typeof(String), typeof(FileSystemInfo))]
	public class IoInfoToNameWorkspaceConverter : IValueConverter
	{
		private static IoInfoToNameWorkspaceConverter _Instance = null;

		private IoInfoToNameWorkspaceConverter()
		{
		}

		public static IoInfoToNameWorkspaceConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IoInfoToNameWorkspaceConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		/// <summary>
		/// A blank value gives null, an existing directory path gives its DirectoryInfo, and any
		/// other path falls back to the configured workspace directory.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null || string.IsNullOrWhiteSpace(value.ToString())) return null;
			if (Directory.Exists(value.ToString()))
				return new DirectoryInfo(value.ToString());
			return new DirectoryInfo(App.Settings.DocManagerWorkspace);
		}

		/// <summary>
		/// Applies a folder picked in the view: the workspace is moved into it first, and the new
		/// path is handed back to the source only if that move succeeds.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;
			if (value is FileSystemInfo)
			{
				if (Directory.Exists(((FileSystemInfo)value).FullName))
				{
					// Move runs from the currently configured workspace to the chosen folder
					// before the setting changes, so the contents travel with the path.
					bool success = OnlineDokumentCache.Move(App.Settings.DocManagerWorkspace, ((FileSystemInfo)value).FullName);
					if (success)
					    return ((FileSystemInfo) value).FullName;
					else
                        Msg.Show("Falsche Eingabe",
                                       "Verzeichnis konnte nicht gewechselt werden",
                                       "Das Arbeitsverzeichnis konnte nicht in das Ihnen eingegebene Verzeichnis verschoben werden .<br />Korrigieren Sie die Eingabe.",
                                       MsgButtons.OK, MsgIcons.Exclamation);
				}
				else
					Msg.Show("Falsche Eingabe",
									"Verzeichnis existiert nicht",
									"Das von Ihnen eingegebene Verzeichnis existiert nicht.<br />Korrigieren Sie die Eingabe.",
									MsgButtons.OK, MsgIcons.Exclamation);
				// On failure the unchanged setting is returned, which writes the old path back to
				// the source instead of the rejected one.
				return App.Settings.DocManagerWorkspace;
			}
			// Values that are not FileSystemInfo leave the workspace setting as it is.
			return App.Settings.DocManagerWorkspace;
		}

		#endregion
	}

	#endregion
	
	#region IsActiveAuftradConverter

	/// <summary>
	/// Decides whether a Teilnahmeverlauf is the active one, by comparison with a second bound
	/// Teilnahmeverlauf if given, otherwise with the module's active registration.
	/// </summary>
	public class IsActiveAuftragConverter : IMultiValueConverter
	{
		private IsActiveAuftragConverter() { }

		public static readonly IsActiveAuftragConverter Instance = new IsActiveAuftragConverter();

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The array must hold at least two entries; fewer throw IndexOutOfRangeException
			// before any check.
			if (values[0] != null && values[0] is Teilnahmeverlauf)
			{
				if (values[1] != null && values[1] is Teilnahmeverlauf)
				{
					// Both operands are typed object, so this compares references: two separate
					// instances with the same ID give false.
					return values[1] == values[0];
				}
				else
				{
					Teilnahmeverlauf Auftrag = (Teilnahmeverlauf)values[0];
					// HasActiveRegistration is tested first, so GetActiveRegistration is only
					// called when a registration exists; the match is then by ID rather than by
					// reference.
					if (MainModule.TeilnehmerOperations.HasActiveRegistration &&
						Auftrag.ID == MainModule.TeilnehmerOperations.GetActiveRegistration().ID)
						return true;
				}
			}
			return false;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return new object[0];
		}
	}
	#endregion IsActiveAuftradConverter

	#region IscedLevelConverter 

	[ValueConversion(typeof(String), typeof(ISCEDLevels))]
	public class IscedLevelConverter : IValueConverter
	{
		private static IscedLevelConverter _Instance = null;

		private IscedLevelConverter() { }
		public static IscedLevelConverter Instance { get { return _Instance ?? (_Instance = new IscedLevelConverter()); } }

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var code = value as string;
			// A whitespace-only string is not caught here and is passed on to the helper.
			if (code == null || code == string.Empty) return null;
			return IscedHelper.FromLevelText(code);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			ISCEDLevels ISCEDLevel;
			// Anything that is not an ISCEDLevels value converts back to null.
			if (value is ISCEDLevels)
				ISCEDLevel = (ISCEDLevels)value;
			else
				return null;
			return IscedHelper.ToLevelText(ISCEDLevel);
		}

		#endregion
	}

	#endregion
	#region IngeIscedLevelConverter
	/// <summary>
	/// Turns a level code or level text into its Bildungsstand display name with a " (2011)" or "
	/// (1997)" suffix.
	/// </summary>
	[ValueConversion(typeof(String), typeof(string))]
	public class IngeIscedLevelConverter : IValueConverter
	{
		private static IngeIscedLevelConverter _Instance = null;

		private IngeIscedLevelConverter() { }
		public static IngeIscedLevelConverter Instance { get { return _Instance ?? (_Instance = new IngeIscedLevelConverter()); } }

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var text = value as string;
			if (text == null || text == string.Empty) return null;
			Bildungsstand stand;
			bool version2011 = false;
			try
			{
				// The value is first read as a code; the text reading below is used only when this
				// throws ArgumentException.
				stand = IscedHelper.FromBamfCode(text);
				// Inclusive range check on the enum's numeric value: a stand cast to 334 gets "
				// (2011)", one cast to 339 gets " (1997)".
				version2011 = ((int)stand) >= 330 && ((int)stand) <= 338;
			}
			catch (ArgumentException)
			{
				// Results found through the text lookup keep version2011 false and so are always
				// labelled " (1997)".
				stand = IscedHelper.FromBamfLevelText(text);
			}
			catch (Exception ex)
			{
				// Any other exception is written to the console and rethrown with its stack
				// unchanged by the bare throw.
				System.Console.WriteLine(ex);
				throw;
			}
			return EnumHelper<Bildungsstand>.GetDisplayName(stand) + (version2011 ? " (2011)" : " (1997)");
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}

	#endregion
	#region IsStatusConverter 

	[ValueConversion(typeof(int), typeof(bool))]
	public class IsStatusConverter : IValueConverter
	{
		private static IsStatusConverter _Instance = null;

		private IsStatusConverter()
		{
		}

		public static IsStatusConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IsStatusConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The parameter type must be exactly Teilnahmestatus[], so an object[] or a list never
			// matches; value is unboxed as int, so a non-int value throws InvalidCastException.
			// Example: value 3 with a parameter array holding (Teilnahmestatus)3 gives true.
			if (value != null && parameter != null && parameter.GetType() == typeof(Teilnahmestatus[]))
				foreach (Teilnahmestatus item in (Teilnahmestatus[])parameter)
					if (((Teilnahmestatus)(int)value).Equals(item))
						return true;
			return false;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region IsStatusReverseConverter 

	[ValueConversion(typeof(int), typeof(bool))]
	public class IsStatusReverseConverter : IValueConverter
	{
		private static IsStatusReverseConverter _Instance = null;

		private IsStatusReverseConverter()
		{
		}

		public static IsStatusReverseConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IsStatusReverseConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Plain negation, so a null value or a missing parameter, which gives false above,
			// gives true here.
			return !(bool)IsStatusConverter.Instance.Convert(value, targetType, parameter, culture);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region IsStatusVisibilityConverter 

	[ValueConversion(typeof(int), typeof(Visibility))]
	public class IsStatusVisibilityConverter : IValueConverter
	{
		private static IsStatusVisibilityConverter _Instance = null;

		private IsStatusVisibilityConverter()
		{
		}

		public static IsStatusVisibilityConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IsStatusVisibilityConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Maps the IsStatusConverter result to Visible or Collapsed, with the same parameter
			// rules.
			if ((bool)IsStatusConverter.Instance.Convert(value, targetType, parameter, culture))
			    return Visibility.Visible;
		    return Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region IsStatusVisibilityReverseConverter 

	[ValueConversion(typeof(int), typeof(Visibility))]
	public class IsStatusVisibilityReverseConverter : IValueConverter
	{
		private static IsStatusVisibilityReverseConverter _Instance = null;

		private IsStatusVisibilityReverseConverter()
		{
		}

		public static IsStatusVisibilityReverseConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IsStatusVisibilityReverseConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Goes through the reverse converter, so a null value or missing parameter makes the
			// element Visible.
			if ((bool)IsStatusReverseConverter.Instance.Convert(value, targetType, parameter, culture))
				return Visibility.Visible;
			return Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion


	#region LandIDToNameConverter 
	/// <summary>
	/// IValueConverter, der eine LandID in den entsprechenden Landnamen umwandelt
	/// </summary>
	[ValueConversion(typeof(int), typeof(string))]
	public class LandIDToNameConverter : IValueConverter
	{
		private static LandIDToNameConverter _Instance = null;

		private LandIDToNameConverter()
		{
		}

		public static LandIDToNameConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new LandIDToNameConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			int LandID;
			// Accepts an int or a numeric string, so "49" and 49 give the same name; other values
			// give null.
			if (value is int)
				LandID = (int)value;
			else if ((value is string) && int.TryParse((string)value, out LandID))
				LandID = int.Parse((string)value);
			else
				return null;

			// An ID not in Länder gives null through the null-conditional access instead of an
			// exception.
			return Länder.FirstOrDefault(x => x.ID == LandID)?.Name;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException("Cannot convert back from Name to CodeNo. Name isnot unique.");
		}

		#endregion

	}
	#endregion LandIDToNameConverter


	#region LayoutWithParameterConverter
	/// <summary>
	/// Converter. 
	/// Wandelt Tuple[0] (StandortIDs) und Tuple[1] (Layout) in ein Tupel in dem die Columns/LayoutChilds des Views an spezielle 
	/// Standorte angepasst werden. (Spezielle Spalten für bestimmte Standorte zeigen)
	/// </summary>
	public class LayoutWithParameterConverter : IMultiValueConverter
	{
		public static LayoutWithParameterConverter _Instance;
		public static LayoutWithParameterConverter Instance
		{
			get
			{
				if (_Instance == null)
					_Instance = new LayoutWithParameterConverter();
				return _Instance;
			}
		}

		private LayoutWithParameterConverter() { }

		/// <summary>
		/// Both values must be present and non-null; otherwise the result is null.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values != null && values.Length > 1 && values[0] != null && values[1] != null)
			{
				if (values[0] is IEnumerable<VerträgeStandorte>)
				{
					// Keeps sites valid at conversion time, with open ends on either side.
					// Example: Von null and Bis yesterday is dropped, Von last month and Bis null
					// is kept. The clock is read only when the binding converts again.
					List<int> freigegeben = ((IEnumerable<VerträgeStandorte>)values[0])
						.Where(standort => ((standort.Gültigkeitszeitraum.Von == null || standort.Gültigkeitszeitraum.Von <= System.DateTime.Now) &&
										 (standort.Gültigkeitszeitraum.Bis == null || standort.Gültigkeitszeitraum.Bis >= System.DateTime.Now)))
						.Select(standort => standort.FirmenAdressenID).ToList<int>();
					// values[1] is cast without a check, so anything other than a GridColumn
					// sequence throws InvalidCastException.
					return new WritableTuple<IEnumerable<DevExpress.Xpf.Grid.GridColumn>, object>()
					{
						Item1 = (IEnumerable<DevExpress.Xpf.Grid.GridColumn>)values[1],
						Item2 = freigegeben
					};
				}
				else
				{
					// Any other first value is passed through unchanged as Item2.
					return new WritableTuple<IEnumerable<DevExpress.Xpf.Grid.GridColumn>, object>()
						{ Item1 = (IEnumerable<DevExpress.Xpf.Grid.GridColumn>)values[1], Item2 = values[0] };
				}

			}
			else
				return null;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	#endregion LayoutWithParameterConverter

	#region ListToSumConverter 

	public class ListToSumConverter : IValueConverter
	{
		private static ListToSumConverter _Instance = null;

		private ListToSumConverter()
		{
		}

		public static ListToSumConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new ListToSumConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value makes Select throw ArgumentNullException and a wrong type throws
			// InvalidCastException; an empty collection sums to 0.
			return (((ICollection<AuftraegeInGeDatenUnterrichtszeiten>)value).Select(U => U.Stundenzahl)).Sum();
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion

	#region LoadMetaFromFileConverter 

	public class LoadMetaFromFileConverter : IValueConverter
	{
		public static readonly LoadMetaFromFileConverter Instance = new LoadMetaFromFileConverter();

		private LoadMetaFromFileConverter()
		{
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			 // The exact-type comparison rejects subclasses of Dokumente as well as null.
			 if (value == null || value.GetType() != typeof(Dokumente)) return null;
			 var file = (Dokumente)value;
			 using (QlDataContext ctx = ConnectionManager.NewDataContext())
			 {
				 // Soft-deleted metadata rows are excluded, and the rest are ordered by Version
				 // before grouping.
				 var query = ctx.DokumenteMeta.Where(meta => meta.DokumentID == file.ID && !meta.TechDaten.Geloescht)
				                .OrderBy(meta => meta.Version).GroupBy(meta => meta.DokumentID);
				 // Filtering on one DokumentID leaves at most one group, so SingleOrDefault yields
				 // either null or one anonymous object with the ordered metadata list, their count
				 // and their summed size.
				 var result = query.Select(metas => new { metas = metas.ToList(), count = metas.Count(), size = metas.Sum(meta => meta.Groesse) }).SingleOrDefault();
				 // Detaching lets the returned entities be used after the context is disposed at
				 // the end of the using block.
				 if (result != null)
                     foreach (var meta in result.metas)
					     ctx.Detach(meta);
				 return result;
			 }
		}
		/// <summary>
		/// Explicit interface members forward to the public methods, so both call paths behave the
		/// same.
		/// </summary>
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Convert(value, targetType, parameter, culture); }
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return null; }
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return ConvertBack(value, targetType, parameter, culture); }
		#endregion
	}

	#endregion
	#region MandantToDisplayNameConverter 
	public class MandantToDisplayNameConverter : IValueConverter
	{
		private static MandantToDisplayNameConverter _Instance = null;

		private MandantToDisplayNameConverter()
		{
		}

		public static MandantToDisplayNameConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new MandantToDisplayNameConverter();
				}
				return _Instance;
			}
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The cast passes null through but throws InvalidCastException for any non-Mandanten
			// value.
			var mandant = (Mandanten) value;
			if (mandant == null)
				return null;
			// The ID is padded to four digits: ID 7 with Anzeigename "Nord" gives "#0007: Nord",
			// while IDs above 9999 print in full.
			return "#" + mandant.ID.ToString("0000") + ": " + mandant.Anzeigename;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return Binding.DoNothing; }
		#endregion
	}

	#endregion
}
