/*
 * Describes nested helper types for the participant lists. LoadRessourceArtMerkmal declares its
 * SQL query entirely through FROM, JOIN, WHERE and COLUMN attributes, and the inherited Load turns
 * each result row into one instance. SmallTeilnehmerListenPropertyCheck wraps a reflected property
 * as an ITnListeProperty and sends its reads and writes through static TeilnehmerListen helpers.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Priletra.life.Printing;
using Raldero.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for TeilnehmerListen.xaml
	/// </summary>
	public partial class TeilnehmerListen : BasePage
	{
		public class AddressMerkmalAttribute : Attribute
		{
			public string IdField;
			public bool IsPersonAdresse;
			public string Kategorie;
			public string[] JOIN;
			public string NamePrefix;
			public string TitelPrefix;
			public string ToolTipPrefix;
		}

		[FROM(QBASE.Ressourcenarten)]
		[JOIN(QBASE.Ressourcenarten, FILTER.FilterfelderRessourcenarten, "Ressourcenarten.ID = FilterfelderRessourcenarten.RessourcenartID", JOIN.Jointype.LeftOuter)]
		[JOIN(FILTER.FilterfelderRessourcenarten, FILTER.Filterfelder, "FilterfelderRessourcenarten.FilterfeldID = Filterfelder.ID", JOIN.Jointype.LeftOuter)]
		[WHERE(
			QBASE.Ressourcenarten, "TechDatenGeloescht", " = 0 ", " AND ",
			QBASE.Ressourcenarten, "TechDatenArchiviert", " = 0 ", " AND ",
			QBASE.Ressourcenarten, "MandantID =", " @p0 ", " AND ",
			"(", FILTER.Filterfelder, "ID", " IS NULL ", " OR ",
			"(", FILTER.Filterfelder, "TechDatenGeloescht", " = 0 ", " AND ",
			FILTER.Filterfelder, "TechDatenArchiviert", " = 0 ", "))")]
		public class LoadRessourceArtMerkmal : LoadClassBase
		{
			[COLUMN(QBASE.Ressourcenarten, "ID")]
			public int RessourcenArtID { get; set; }
			[COLUMN(QBASE.Ressourcenarten, "Bezeichnung")]
			public string Bezeichnung { get; set; }

			/// <summary>
			/// These filter columns are nullable because the outer joins leave them NULL for
			/// resource types that have no filter field.
			/// </summary>
			[COLUMN(FILTER.FilterfelderRessourcenarten, "FilterfeldID")]
			public int? FilterfeldID { get; set; }
			[COLUMN(FILTER.Filterfelder, "Bezeichnung")]
			public string FilterfeldBezeichnung { get; set; }
			[COLUMN(FILTER.Filterfelder, "Feldname")]
			public string FilterfeldFeldname { get; set; }
			[COLUMN(FILTER.Filterfelder, "Kurzname")]
			public string FilterfeldKurzname { get; set; }
			[COLUMN(FILTER.Filterfelder, "Datentyp")]
			public int? FilterfeldDatentyp { get; set; }
			[COLUMN(FILTER.Filterfelder, "DatentypIsLink")]
			public bool? FilterfeldDatentypIsLink { get; set; }

			public static IEnumerable<LoadRessourceArtMerkmal> Load(int MandantID, QlDataContext db)
			{
				return Load<LoadRessourceArtMerkmal>(db, [MandantID]);
			}

			/// <summary>
			/// Runs the same load through QlDataContext.ExecuteFunction, packing both arguments
			/// into one tuple that the lambda unpacks.
			/// </summary>
			public static IEnumerable<LoadRessourceArtMerkmal> LoadSafe(int MandantID, QlDataContext db)
			{
				return QlDataContext.ExecuteFunction(new Tuple<int, QlDataContext>(MandantID, db), x => Load(x.Item1, x.Item2));
			}
		}

		public class Printtn
		{
			public IEnumerable<string> Eigenschaften { get; set; }
		}

		private partial class SmallTeilnehmerListenPropertyCheck : ITnListeProperty
		{
			public SmallTeilnehmerListenPropertyCheck(PropertyInfo Propertyinfo, CustomDataAttribute at)
			{
				this.Propertyinfo = Propertyinfo;
				Attribute = at;
			}

			public CustomDataAttribute Attribute { get; private set; }
			/// <summary>
			/// Always reports true; assignments are ignored.
			/// </summary>
			public Boolean IsChecked { get { return true; } set { } }
			public Boolean IsLoaded { get; set; }
			/// <summary>
			/// True when the wrapped property has no setter.
			/// </summary>
			public Boolean IsReadOnly { get { return !Propertyinfo.CanWrite; } }
			public String PropertyName { get { return Propertyinfo.Name; } }
			public Type PropertyType { get { return Propertyinfo.PropertyType; } }

			public Int32 AlignmentInt { get { return 0; } }
			public Boolean IsIndexProperty { get => TeilnehmerListen.GetIsIndexProperty(Propertyinfo); }

			/// <summary>
			/// A null Parameter is treated as an empty sequence, so the call arguments are just
			/// AdditionalParameters appended after any Parameter entries.
			/// </summary>
			public void SetValue(ITnListDaten Tn, Object value, params Object[] AdditionalParameters)
			{
				TeilnehmerListen.PropertySet(Tn, Propertyinfo,
					(Parameter ?? Array.Empty<object>()).Concat(AdditionalParameters),
					value, null);
			}
			/// <summary>
			/// For example, a property Name of type string gives "Name (System.String)".
			/// </summary>
			public override String ToString()
			{
				return $"{PropertyName} ({Propertyinfo.PropertyType})";
			}
		}

	}
}
