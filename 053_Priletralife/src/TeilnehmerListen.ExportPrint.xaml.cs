/*
 * Adds export, printing, filter reactions, legacy column-name mapping, reflection access to
 * indexed properties and date-tab editing to the participant list page. When the filter list
 * reports a load, the page either saves and schedules a refresh or only sets Init, depending on
 * whether it is the frame's current page. Print turns the checked entries of PropertyList, in Pos
 * order, and the grid's filtered rows into a DataTable; BeforePrintExecute later hands that same
 * table to the report. Unbound grid columns whose field name holds underscores are resolved
 * through PropertyGet, which shares its indexed-getter lookup rules with PropertySet.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Events;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Printing;
using Priletra.life.Sperrvermerke;
using Priletra.life.Templating;
using Raldero.Types.Enums;
using Priletra.life.ViewModel;
using DevExpress.Data;
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using NLog;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.Messaging;
using Raldero.Components.Threading;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Priletra.life
{
	public partial class TeilnehmerListen : BasePage
	{

		#region commands
		private void ExportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The configured standard format decides which Excel filter comes first in the filter
			// string; the other entries stay the same.
			if (App.ClientDbSettings.StandardExcelFormat == DevExpress.Spreadsheet.DocumentFormat.Xls)
				TeilnehmerGrid.ExportGrid("Excel 97-2003-Arbeitsmappe|*.xls|Excel 2007-Arbeitsmappe|*.xlsx|Alle Dateien|*.*");
			else
				TeilnehmerGrid.ExportGrid("Excel 2007-Arbeitsmappe|*.xlsx|Excel 97-2003-Arbeitsmappe|*.xls|Alle Dateien|*.*");
		}
		/// <summary>
		/// Export is enabled only when the grid exists and at least one row passes the current
		/// filter.
		/// </summary>
		private void ExportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = TeilnehmerGrid != null && TeilnehmerGrid.GetFilteredRows().Any();

		/// <summary>
		/// Unlike the export check, the grid is not tested for null here; a user, the client-admin
		/// flag and a selection are all required.
		/// </summary>
		private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
			=> e.CanExecute = MainModule.ActUser != null && IdentityManager.User.IsClientAdmin && TeilnehmerGrid.SelectedItems.Count > 0;
		#endregion

		/// <summary>
		/// With no Frame nothing happens; on the current page a participant change saves first and
		/// refreshes only if SavePage succeeds, while on another page the change only sets Init.
		/// </summary>
		private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
		{
			if (Frame != null)
			{
				if (Frame.CurrentPage == this)
				{
					if (e.TeilnehmerChanged)
						if (SavePage(false, false))
							RefreshData(900, true);
					Frame.Tab.Caption = Title;
				}
				else
					if (e.TeilnehmerChanged)
					Init = true;
			}
		}

		#region private Hilfsmethoden
		/// <summary>
		/// Rebuilding happens only when the person type crosses into or out of Mitarbeiter mode and
		/// Teilnehmer already has columns.
		/// </summary>
		private void TnFilterListe_ListLoadedComplete(object sender, TnFilterListe.ListLoadedEventArgs e)
		{
			if (Mitarbeiterable != (TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitarbeiter))
			{
				Mitarbeiterable = TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitarbeiter;
				if (Teilnehmer?.Columns != null)
				{
					Teilnehmer.ResetColumns();
					// InitializeModels replaces Teilnehmer and PropertyList, so
					// BindDataToResources must run afterwards to point the XAML resources at the
					// new instances.
					InitializeModels();
					BindDataToResources();
				}
			}
		}
		void InitializeHelper()
		{
			// With CancelPrevious, a newer request supersedes a pending one; the queued object is
			// cast to bool and passed as RefreshData's second argument, with null as the first.
			RefreshDataProcess = new DelayedProcess<object>(Raldero.Infrastructure.Threading.ProcessExecutionMode.CancelPrevious,
				o => RefreshData(null, (bool)o));
		}
		void InitializeModels()
		{
			ViewModel = new TeilnehmerListenViewModel(this);
			DataContext = ViewModel;
			// PropertyList must exist before Teilnehmer is created, because the list receives it
			// as plist.
			PropertyList = CreatePropertyList(this);
			Teilnehmer = new DistinctTnListDatenList() { plist = PropertyList, Page = this };
		}
		void BindDataToResources()
		{
			((ObjectDataProvider)FindResource("Teilnehmer")).ObjectInstance = Teilnehmer;
			((TeilnehmerListenSearchList)FindResource("Property")).Source = PropertyList;
		}
		#endregion

		/// <summary>
		/// The fields are set after the chained constructor has run, and IsInShowMode is what hides
		/// the profile items in ActivateActionMenu.
		/// </summary>
		public TeilnehmerListen(int ListProfileID, string PageTitle, Guid CustomPageId) : this()
		{
			ViewModel.IsInShowMode = true;
			ViewModel.CustomPageId = CustomPageId;
			ViewModel.InitialProfileFileID = ListProfileID;
			ViewModel.PageTitleOverride = PageTitle;
			LoadProfile(ListProfileID);
		}

		protected override void Clear()
		{
			// Unsubscribes Filterchanged so the filter list no longer calls back into this page.
			if (TeilnehmerFilter.TnFilterListe != null)
				TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
		}
		protected override void ActivateActionMenu()
		{
			AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close);
			if (!ViewModel.IsInShowMode)
			{
				AddMenuItem(LoadProfilCommand, "Profil laden", "settings-options-open-small", BeginGroup: true);
				AddMenuItem(SaveProfilCommand, "Profil speichern", "settings-options-save-small");
			}
			AddMenuItem(ExportCommand, "In Excel öffnen...", "FileTyp_Excel", BeginGroup: true);
		}

		public override string Title
		{
			get
			{
				// A non-blank override wins over GetTitel(LastParameter); base.Title is written
				// only when the value differs.
				string Result = !string.IsNullOrWhiteSpace(ViewModel.PageTitleOverride)
					? ViewModel.PageTitleOverride : GetTitel(LastParameter);
				if (base.Title != Result) base.Title = Result;
				return base.Title;
			}
			set => base.Title = value;
		}
		public override string Programbereich
			=> string.IsNullOrWhiteSpace(ViewModel.PageTitleOverride)
			? GetTitel(LastParameter) : ViewModel.PageTitleOverride;

		/// <summary>
		/// Maps stored column names to the TnRefnummern, AuRefnummern or MdRefnummern form; names
		/// it does not recognise come back unchanged.
		/// </summary>
		private string OldToNewName(string oldName)
		{
			if (oldName.StartsWith("Referenznummern["))
			{
				// The first digit run is a 1-based position among non-deleted reference types
				// sorted by Bezeichnung; a name without digits makes int.Parse throw.
				int nr = int.Parse(Regex.Match(oldName, @"[0-9]+").Value);
				var Referenznummerart = Enumerations.Listings.ReferenzNrArten
					.OrderBy(x => x.Bezeichnung).Where(x => !x.TechDaten.Geloescht)
					.Skip(nr - 1).FirstOrDefault();
				if (Referenznummerart != null)
				{
					// Person is checked before Auftrag and Firma, so a type flagged as both Person
					// and Auftrag maps to TnRefnummern; e.g. position 2 being a person type with
					// ID 17 yields "TnRefnummern[17]".
					if (Referenznummerart.IstPerson)
						return $"TnRefnummern[{Referenznummerart.ID}]";
					if (Referenznummerart.IstAuftrag)
						return $"AuRefnummern[{Referenznummerart.ID}]";
					if (Referenznummerart.IstFirma)
						return $"MdRefnummern[{Referenznummerart.ID}]";
				}
				// Reached when the position is beyond the list or the type carries none of the
				// three flags.
				return oldName;
			}
			// Fixed names map to fixed indexes rather than through the sorted list.
			switch (oldName)
			{
				case "BAMFAZ":
					return "TnRefnummern[3]";
				case "BAMFKn":
					return "MdRefnummern[4]";
				case "BAMFKK":
					return "AuRefnummern[7]";
				case "KundennrAA":
					return "TnRefnummern[1]";
				case "Kundennr":
					return "TnRefnummern[2]";
				case "AktenzeichenTn":
					return "TnRefnummern[9]";
				case "LosNr":
					return "AuRefnummern[5]";
				case "LaufendLosNr":
					return "AuRefnummern[6]";
				case "AktenzeichenAuf":
					return "AuRefnummern[9]";
				case "AktenzeichenMdt":
					return "MdRefnummern[9]";
				case "Personalnummer":
					return "TnRefnummern[12]";
				case "DebitorennummerTn":
					return "TnRefnummern[10]";
				case "DebitorennummerAuf":
					return "AuRefnummern[10]";
				case "DebitorennummerMdt":
					return "MdRefnummern[10]";
				case "KreditorennummerTn":
					return "TnRefnummern[11]";
				case "KreditorennummerAuf":
					return "AuRefnummern[11]";
				case "KreditorennummerMdt":
					return "MdRefnummern[11]";
				case "Vergabenummer":
					return "AuRefnummern[8]";
				default:
					return oldName;
			}
		}

		/// <summary>
		/// Marks the list busy, empties it and rebuilds its fields before loading; returning true
		/// lets the load proceed.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			Log.Debug("LoadDataAsyncBegin");
			Teilnehmer.SetBusy("Personendaten werden abgerufen...");
			Teilnehmer.Clear();
			Teilnehmer.BuildFields();
			Log.Debug("LoadDataAsyncBegin ended");
			return true;
		}

		public override async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
		{
			// Hands over the table last built by Print.
			e.ReportDataObject = PrintData;
		}

		public override void Print(bool Preview, bool Design)
		{
			var Parameter = new Dictionary<string, object>();
			PrintData = new DataTable("Teilnehmerliste");

			// Column types follow the property type: the row object becomes an int row number, a
			// BitmapFrame becomes byte[], an enum becomes string, Nullable<T> becomes T, and
			// IndexProperty<T> uses the attribute's ColumnValueType or object; with no
			// PropertyType the DataColumn keeps its default string type.
			foreach (var Prop in PropertyList.Where(x => x.IsChecked).OrderBy(x => x.Pos).ToArray())
			{
				string FieldName = Prop.FullPropertyName;
				// The FilterFelder replacement must match the one in the row loop exactly, or row
				// values would target columns that do not exist.
				if (FieldName.Contains("FilterFelder")) FieldName = FieldName.Replace("FilterFelder", Prop.Titel?.AsVariableName(false, false, true) ?? "Merkmal");
				DataColumn NewColumn = new DataColumn(FieldName) { Caption = Prop.Titel };
				if (Prop.PropertyType != null) NewColumn.DataType = (Prop.PropertyType == typeof(TnListDaten)
					? typeof(int) : Prop.PropertyType == typeof(BitmapFrame) ? typeof(byte[])
					: Prop.PropertyType.IsEnum ? typeof(string)
					: Prop.PropertyType.IsGenericType && Prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? Prop.PropertyType.GetGenericArguments()[0]
					: Prop.PropertyType.IsGenericType && Prop.PropertyType.GetGenericTypeDefinition() == typeof(IndexProperty<>) ? Prop.Attribute?.ColumnValueType ?? typeof(object)
					: Prop.PropertyType);
				PrintData.Columns.Add(NewColumn);
				// Each field gets double companion columns for width and height, filled on every
				// row even when the value is null.
				PrintData.Columns.Add(FieldName + "Width", typeof(double));
				PrintData.Columns.Add(FieldName + "Height", typeof(double));
			}

			var Rows = TeilnehmerGrid.GetFilteredRows<TnListDaten>();
			int i = 0;
			// i is both the row counter and the grid list index; RowHeight starts at 20 and
			// carries over to later rows.
			double RowHeight = 20D;

			foreach (var Row in Rows)
			{
				var DataRow = PrintData.NewRow();
				foreach (var Prop in PropertyList.Where(x => x.IsChecked).OrderBy(x => x.Pos).ToArray())
				{
					// The row object's own column receives a 1-based running number, so the third
					// row gets 3.
					var value = Prop.PropertyType == typeof(TnListDaten) ? i + 1 : Prop.GetValue(Row);
					string FieldName = Prop.FullPropertyName;
					if (FieldName.Contains("FilterFelder")) FieldName = FieldName.Replace("FilterFelder", Prop.Titel?.AsVariableName(false, false, true) ?? "Merkmal");
					// When the grid has no visual element for the row, the height from the
					// previous row is kept.
					RowHeight = this.TeilnehmerGrid.View.GetRowElementByRowHandle(this.TeilnehmerGrid.GetRowHandleByListIndex(i))?.ActualHeight ?? RowHeight;
					if (value != null)
					{
						// Enum values are printed as their descriptions.
						if (Prop.PropertyType.IsEnum) value = Convert.ToInt32(value).GetEnumDescription(Prop.PropertyType, true);
						else if (value is BitmapFrame value_bitmapframe)
						{
							try
							{
								value = Row.FotoData;
								// The image is replaced by the row's FotoData bytes, and the
								// height is scaled to the column width keeping the aspect ratio: a
								// 300×400 pixel image in a column of width 150 gives 400/300×150 =
								// 200.
								RowHeight = ((BitmapSource)value_bitmapframe).PixelHeight / (double)((BitmapSource)value_bitmapframe).PixelWidth * Prop.Breite;
							}
							catch (Exception) { }
						}
						DataRow[FieldName] = value;
						DataRow[FieldName + "Width"] = Prop.Breite;
						DataRow[FieldName + "Height"] = RowHeight;
					}
					else
					{
						DataRow[FieldName + "Width"] = Prop.Breite;
						DataRow[FieldName + "Height"] = RowHeight;
					}
				}
				PrintData.Rows.Add(DataRow);
				i++;
			}
			Print(PrintDocument.TeilnehmerListe, PrintData, Parameter, Preview, Design, false, false, false);
		}
		/// <summary>
		/// Always reports success without saving anything.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false) => true;

		#region statische Hilfsmethoden
		/// <summary>
		/// For IndexProperty properties, the public method named get_&lt;Name&gt; is chosen,
		/// excluding the property's own accessor, which carries SpecialName; other properties are
		/// read directly.
		/// </summary>
		internal static object PropertyGet(object Source, PropertyInfo Prop, IEnumerable<object> Params, object StdValue = null)
		{
			if (GetIsIndexProperty(Prop))
			{
				Type type = Source.GetType();
				string GetterName = "get_" + Prop.Name;
				var method = type.GetMethods().FirstOrDefault(x => x.Name == GetterName && !x.Attributes.HasFlag(MethodAttributes.SpecialName));
				if (method != null)
				{
					var MethodParams = method.GetParameters();
					int MethodParamsLength = MethodParams.Length;
					int ParamsLength = Params.Count();
					if (MethodParamsLength != ParamsLength)
					{
						// Every optional parameter's default is appended, not only the missing
						// ones: for (int a, int b = 0), Params {5} becomes {5, 0} and matches, but
						// an empty Params becomes {0} and throws.
						var optionalParams = MethodParams.Where(x => x.IsOptional).ToArray();
						if (optionalParams.Any())
						{
							Params = Params.Concat(optionalParams.Select(x => x.DefaultValue));
							ParamsLength = Params.Count();
						}
					}
					if (MethodParamsLength == ParamsLength)
						return method.Invoke(Source, Params.ToArray());
					else
						throw new InvalidOperationException($"The count of Params ({ParamsLength}) not equals the count of method params ({MethodParamsLength}).");
				}
				else
					throw new InvalidOperationException($"Getter method \"{GetterName}\" for property \"{Prop.Name}\" not found.");
			}
			else return Prop.GetValue(Source);
		}

		/// <summary>
		/// Value is always passed as the last argument after Params.
		/// </summary>
		internal static void PropertySet(object Source, PropertyInfo Prop, IEnumerable<object> Params, object Value, object StdValue = null)
		{
			if (GetIsIndexProperty(Prop))
			{
				Type type = Source.GetType();
				string SetterName = "set_" + Prop.Name;
				var method = type.GetMethods().FirstOrDefault(x => x.Name == SetterName && !x.Attributes.HasFlag(MethodAttributes.SpecialName));
				if (method != null)
				{
					int MethodParamsLength = method.GetParameters().Length;
					int ParamsLength = Params.Count() + 1;
					// Extra Params are cut to the method's count minus one: for (int idx, object
					// v), Params {2, "x"} gives a count of 3 > 2, so the call is made with {2,
					// Value}.
					if (MethodParamsLength == ParamsLength)
						method.Invoke(Source, Params.Append(Value).ToArray());
					else if (ParamsLength > MethodParamsLength)
						method.Invoke(Source, Params.Take(MethodParamsLength - 1).Append(Value).ToArray());
					else
						throw new InvalidOperationException($"The count of Params ({ParamsLength}) not equals the count of method ({method}) params ({MethodParamsLength}).");
				}
				else
					throw new InvalidOperationException($"Setter method \"{SetterName}\" for property \"{Prop.Name}\" not found.");
			}
			else
				Prop.SetValue(Source, Value, null);
		}

		/// <summary>
		/// True only for properties typed as a closed IndexProperty&lt;T&gt;.
		/// </summary>
		internal static bool GetIsIndexProperty(PropertyInfo Prop)
			=> Prop.PropertyType.IsGenericType && Prop.PropertyType.GetGenericTypeDefinition() == typeof(IndexProperty<>);
		#endregion

		private void TeilnehmerGrid_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
		{
			// Each column's DataContext is its property entry; when its attribute has a Tool, the
			// indexed unique name replaces the field name.
			TeilnehmerListenPropertyCheck Prop = (TeilnehmerListenPropertyCheck)e.Column.DataContext;
			string FieldName = e.Column.FieldName;
			if (Prop.Attribute.Tool != null) FieldName = Prop.UniqueSelectedNameWithIndex;
			// Names without an underscore leave e.Value untouched. Otherwise the first part names
			// a property of TnListDaten, and the remaining parts become arguments, as int where
			// they parse: "Name_3_x" calls Name with (3, "x").
			if (FieldName.Contains("_"))
			{
				var Row = (sender as DevExpress.Xpf.Grid.GridControl).GetRowByListIndex(e.ListSourceRowIndex) as TnListDaten;
				string[] Params = FieldName.Split('_');
				e.Value = PropertyGet(Row, typeof(TnListDaten).GetProperty(Params[0]), Params
					.Skip(1).Select(x => int.TryParse(x, out var res) ? res : x as object));
			}
		}

		private void XamDateTimeEditor_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			DateEdit editor = (DateEdit)sender;
			// Acts only once focus has left the editor and all of its child elements.
			if (!editor.IsKeyboardFocusWithin)
			{
				DXTabItem currentTabItem = (DXTabItem)editor.DataContext;
				if (editor.EditValue == null)
				{
					// Clearing the date removes its tab.
					TabDates.RemoveTabItem(currentTabItem);
					return;
				}
				DateTime editValue;
				object value = editor.EditValue;
				if (value is DateTime dt1) editValue = dt1;
				else if (!DateTime.TryParse(editor.EditValue.ToString(), out editValue))
				{
					// Unparseable text leaves the tab as it is.
					return;
				}
				foreach (DXTabItem item in TabDates.Items.OfType<DXTabItem>())
				{
					if (item != currentTabItem)
					{
						if (DateTime.TryParse(item.Header.ToString(), out DateTime editHead))
						{
							// When another tab already shows the same date, the edited tab is
							// removed and the existing one is selected instead, so no date appears
							// twice.
							if (editHead == editValue)
							{
								TabDates.RemoveTabItem(currentTabItem);
								currentTabItem = item;
								break;
							}
						}
					}
				}
				TabDates.SelectedItem = currentTabItem;
			}
		}

		private void XamDateTimeEditor_Loaded(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus((DateEdit)sender);
		}

		private void XamDateTimeEditor_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.Enter)
			{
				var bindingExpression = ((DateEdit)sender).GetBindingExpression(DateEdit.EditValueProperty);
				// Pushing the binding first ensures the source holds the typed date before the tab
				// logic runs; the null event args are not read there.
				bindingExpression.UpdateSource();
				XamDateTimeEditor_LostKeyboardFocus(sender, null);
				// Moving focus to the page takes it away from the editor.
				Keyboard.Focus(this);
			}
		}
	}
}
