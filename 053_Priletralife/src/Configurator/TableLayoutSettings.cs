/*
 * Holds serializable settings for a data table and for the dialog used to add and edit its rows,
 * shown in a property grid through the Browsable, DisplayName, Category, Description and
 * DefaultValue attributes. Every property follows one pattern: a backing field whose initializer
 * sets the starting value, and a setter that assigns and then calls the inherited Changed without
 * comparing old and new values. Where a DefaultValue attribute is present it matches the field
 * initializer, so grids and serializers that honour that attribute treat the initial value as
 * default. Properties without a Category attribute land in the grid's default category.
 */
using System;
using System.ComponentModel;

namespace Priletra.life.Configurator
{
	[Serializable, DisplayName("Tabellenlayouteinstellungen")]
	public class TableLayoutSettings : LayoutSettings
	{
		/// <summary>
		/// Starts at 800, the same as its DefaultValue(800d); a 0 here is stored as given, since
		/// only the height setter turns 0 into NaN.
		/// </summary>
		double _EditDialogWidth = 800;

		[Browsable(true), DisplayName("Bearbeiten-Dialog Breite")]
		[Category("Bearbeiten-Dialog")]
		[Description("Bestimmt die Breite des Dialogs, mit dem die Datensätze bearbeitet werden.")]
		[DefaultValue(800d)]
		public double EditDialogWidth
		{
			get => _EditDialogWidth;
			set
			{
				_EditDialogWidth = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts as double.NaN, the unlimited height, and carries no DefaultValue attribute,
		/// unlike the width above.
		/// </summary>
		double _EditDialogHeight = double.NaN;

		[Browsable(true), DisplayName("Bearbeiten-Dialog Höhe")]
		[Category("Bearbeiten-Dialog")]
		[Description("Bestimmt die Höhe des Dialogs, mit dem die Datensätze bearbeitet werden. Bei Eingabe einer 0 wird die Beschränkung aufgehoben und ggfs. eine Automatik aktiv.")]
		public double EditDialogHeight
		{
			get => _EditDialogHeight;
			set
			{
				// 0 is replaced by NaN, so entering 0 makes the getter return NaN while entering
				// 450 returns 450; negative values pass through unchanged.
				if (value == 0) _EditDialogHeight = double.NaN;
				else _EditDialogHeight = value;
				Changed();
			}
		}


		/// <summary>
		/// Title for the dialog when an existing row is edited; the add dialog has its own title in
		/// EditDialogAddTitle, and neither string has a DefaultValue attribute.
		/// </summary>
		private string _EditDialogEditTitle = "Eintrag bearbeiten";

		[Browsable(true), DisplayName("Bearbeiten-Dialog Titel")]
		[Category("Bearbeiten-Dialog")]
		[Description("Bestimmt den Titeltext des Dialogs, mit dem die Datensätze bearbeitet werden.")]
		public string EditDialogEditTitle
		{
			get => _EditDialogEditTitle;
			set
			{
				_EditDialogEditTitle = value;
				Changed();
			}
		}

		private string _EditDialogAddTitle = "Neuer Eintrag";

		[Browsable(true), DisplayName("Hinzufügen-Dialog Titel")]
		[Category("Bearbeiten-Dialog")]
		[Description("Bestimmt den Titeltext des Dialogs, mit dem die Datensätze hinzugefügt werden.")]
		public string EditDialogAddTitle
		{
			get => _EditDialogAddTitle;
			set
			{
				_EditDialogAddTitle = value;
				Changed();
			}
		}


		/// <summary>
		/// This and each following flag carry no Category attribute, so a property grid lists them
		/// under its default category rather than next to the dialog settings.
		/// </summary>
		private bool _HasActionMenuAddEntry = true;

		[Browsable(true)]
		[DisplayName("Aktion Neuer Eintrag")]
		[Description("Bestimmt, ob das Menü \"Verfügbare Aktionen\" das Kommando \"Neuer Eintrag\" enthält.")]
		[DefaultValue(true)]
		public bool HasActionMenuAddEntry
		{
			get => _HasActionMenuAddEntry;
			set
			{
				_HasActionMenuAddEntry = value;
				Changed();
			}
		}


		/// <summary>
		/// Controls the edit command in the same action menu; it starts enabled like the add and
		/// delete commands.
		/// </summary>
		private bool _HasActionMenuEditEntry = true;

		[Browsable(true)]
		[DisplayName("Aktion Eintrag bearbeiten")]
		[Description("Bestimmt, ob das Menü \"Verfügbare Aktionen\" das Kommando \"Eintrag bearbeiten\" enthält.")]
		[DefaultValue(true)]
		public bool HasActionMenuEditEntry
		{
			get => _HasActionMenuEditEntry;
			set
			{
				_HasActionMenuEditEntry = value;
				Changed();
			}
		}


		private bool _HasActionMenuDeleteEntry = true;

		[Browsable(true)]
		[DisplayName("Aktion Eintrag löschen")]
		[Description("Bestimmt, ob das Menü \"Verfügbare Aktionen\" das Kommando \"Eintrag löschen\" enthält.")]
		[DefaultValue(true)]
		public bool HasActionMenuDeleteEntry
		{
			get => _HasActionMenuDeleteEntry;
			set
			{
				_HasActionMenuDeleteEntry = value;
				Changed();
			}
		}


		/// <summary>
		/// One of three flags that start false, along with AutoWidth and AllowCellMerge; its
		/// DefaultValue(false) matches.
		/// </summary>
		private bool _ShowTotalSummary = false;


		[Browsable(true)]
		[DisplayName("Summenzeile anzeigen")]
		[Description("Bestimmt, ob am unteren Tabellenrand die Summenzeile angezeigt wird, die verschiedene Berechnungen ermöglicht.")]
		[DefaultValue(false)]
		public bool ShowTotalSummary
		{
			get => _ShowTotalSummary;
			set
			{
				_ShowTotalSummary = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts true; ShowCriteriaInAutoFilterRow below configures the operator display within
		/// this same filter row.
		/// </summary>
		private bool _ShowAutoFilterRow = true;

		[Browsable(true)]
		[DisplayName("Filterzeile anzeigen")]
		[Description("Bestimmt, ob am oberen Tabellenrand die Filterzeile angezeigt wird, die schnelle Filter ermöglicht.")]
		[DefaultValue(true)]
		public bool ShowAutoFilterRow
		{
			get => _ShowAutoFilterRow;
			set
			{
				_ShowAutoFilterRow = value;
				Changed();
			}
		}


		private bool _ShowCriteriaInAutoFilterRow = true;

		[Browsable(true)]
		[DisplayName("Filteroperator anzeigen")]
		[Description("Bestimmt, ob in der Filterzeile der Filteroperator angezeigt wird und auswählbar ist. Der Operator bestimmt, wie gefiltert wird. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool ShowCriteriaInAutoFilterRow
		{
			get => _ShowCriteriaInAutoFilterRow;
			set
			{
				_ShowCriteriaInAutoFilterRow = value;
				Changed();
			}
		}


		/// <summary>
		/// Horizontal and vertical grid lines are separate switches, both starting visible.
		/// </summary>
		private bool _ShowHorizontalLines = true;

		[Browsable(true)]
		[DisplayName("Horizontale Linien anzeigen")]
		[Description("Bestimmt, ob horizontale Gitternetzlinien angezeigt werden.")]
		[DefaultValue(true)]
		public bool ShowHorizontalLines
		{
			get => _ShowHorizontalLines;
			set
			{
				_ShowHorizontalLines = value;
				Changed();
			}
		}


		private bool _ShowVerticalLines = true;

		[Browsable(true)]
        [DisplayName("Vertikale Linien anzeigen")]
		[Description("Bestimmt, ob vertikale Gitternetzlinien angezeigt werden.")]
		[DefaultValue(true)]
		public bool ShowVerticalLines
		{
			get => _ShowVerticalLines;
			set
			{
				_ShowVerticalLines = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts true, so the row indicator is shown unless switched off.
		/// </summary>
		private bool _ShowIndicator = true;

		[Browsable(true)]
		[DisplayName("Zeilenindikator anzeigen")]
		[Description("Bestimmt, ob Zeilenindikator am linken Rand der Tabelle angezeigt wird.")]
		[DefaultValue(true)]
		public bool ShowIndicator
		{
			get => _ShowIndicator;
			set
			{
				_ShowIndicator = value;
				Changed();
			}
		}


		/// <summary>
		/// Has no initializer, so the bool default false is the starting value, consistent with
		/// DefaultValue(false).
		/// </summary>
		private bool _AutoWidth;

		[Browsable(true)]
		[DisplayName("Automatische Spaltenbreite")]
		[Description("Bestimmt, ob die Tabelle die Spaltenbreiten automatisch festlegt. In den Tabelleneinstellungen der Spalten selbst können Sie die Breite einzelner Spalten anpassen.")]
		[DefaultValue(false)]
		public bool AutoWidth
		{
			get => _AutoWidth;
			set
			{
				_AutoWidth = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts true; it only decides whether the best-fit entry is offered, while AutoWidth
		/// above decides automatic sizing.
		/// </summary>
		private bool _AllowBestFit = true;

		[Browsable(true)]
		[DisplayName("Optimale Spaltenbreite")]
		[Description("Bestimmt, ob im Kontextmenü von Spalten der Eintrag \"Optimale Spaltenbreite\" verfügbar ist. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowBestFit
		{
			get => _AllowBestFit;
			set
			{
				_AllowBestFit = value;
				Changed();
			}
		}


		/// <summary>
		/// Like AutoWidth, it starts false through the bool default.
		/// </summary>
		private bool _AllowCellMerge;

		[Browsable(true)]
		[DisplayName("Zellen zusammenfassen")]
		[Description("Bestimmt, ob die Tabelle Zellen zusammenfasst, wenn sie untereinander dieselben Werte beinhalten. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(false)]
		public bool AllowCellMerge
		{
			get => _AllowCellMerge;
			set
			{
				_AllowCellMerge = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts true, like most Allow flags here; among them only AllowCellMerge starts false.
		/// </summary>
		private bool _AllowColumnMoving = true;

		[Browsable(true)]
		[DisplayName("Spalten verschieben")]
		[Description("Bestimmt, ob Benutzer die Reihenfolge der Spalten ändern dürfen. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowColumnMoving
		{
			get => _AllowColumnMoving;
			set
			{
				_AllowColumnMoving = value;
				Changed();
			}
		}


		/// <summary>
		/// Applying conditional formats and opening their manager are governed by this flag and the
		/// next one independently; both start true.
		/// </summary>
		private bool _AllowConditionalFormattingMenu = true;

		[Browsable(true)]
		[DisplayName("Bedingte Formatierung erlauben")]
		[Description("Bestimmt, ob Benutzer bedingte Formatierungen anwenden dürfen. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowConditionalFormattingMenu
		{
			get => _AllowConditionalFormattingMenu;
			set
			{
				_AllowConditionalFormattingMenu = value;
				Changed();
			}
		}


		private bool _AllowConditionalFormattingManager = true;

		[Browsable(true)]
		[DisplayName("Bedingte Formatierung verwalten erlauben")]
		[Description("Bestimmt, ob Benutzer Zugriff auf die Verwaltung bedingter Formatierungen haben.")]
		[DefaultValue(true)]
		public bool AllowConditionalFormattingManager
		{
			get => _AllowConditionalFormattingManager;
			set
			{
				_AllowConditionalFormattingManager = value;
				Changed();
			}
		}


		private bool _AllowGrouping = true;

		[Browsable(true)]
		[DisplayName("Gruppierung erlauben")]
		[Description("Bestimmt, ob Benutzer nach Spalten gruppieren dürfen. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowGrouping
		{
			get => _AllowGrouping;
			set
			{
				_AllowGrouping = value;
				Changed();
			}
		}


		/// <summary>
		/// Starts true; governs width changes by users, separate from AutoWidth and AllowBestFit.
		/// </summary>
		private bool _AllowResizing = true;

		[Browsable(true)]
		[DisplayName("Ändern der Spaltenbreite erlauben")]
		[Description("Bestimmt, ob Benutzer die Breite der Spalten anpassen dürfen. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowResizing
		{
			get => _AllowResizing;
			set
			{
				_AllowResizing = value;
				Changed();
			}
		}


		/// <summary>
		/// As with every setter here, Changed runs on each assignment even when the value is the
		/// same.
		/// </summary>
		private bool _AllowSorting = true;

		[Browsable(true)]
		[DisplayName("Sortierung erlauben")]
		[Description("Bestimmt, ob Benutzer die Sortierung der Daten ändern dürfen. In den Tabelleneinstellungen der Spalten selbst können Sie dieses Verhalten bei einzelnen Spalten steuern.")]
		[DefaultValue(true)]
		public bool AllowSorting
		{
			get => _AllowSorting;
			set
			{
				_AllowSorting = value;
				Changed();
			}
		}
	}
}
