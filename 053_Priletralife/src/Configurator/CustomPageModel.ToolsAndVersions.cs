/*
 * Handles the page's tool selection, its reference tools and switching between data versions of
 * the page's table rows. Selection is read from the ancestor three `Parent` levels up and written
 * to `PageConfig`, so sub pages neither report nor store a selection. When `Data` is assigned, the
 * rows become `ValueVersions` if a reference tool exists; otherwise the first row's column values
 * are copied straight into the bound tools. Choosing a different version first saves the user data
 * and writes the tool values back into the previous row, then loads the new row into the tools.
 * The `Load` overloads build a model either from a Base64 XML description or from an existing
 * model, then reattach the original page's parent, database entry and view while `IsLoading` is
 * true.
 */
namespace Priletra.life.Configurator
{
	using Raldero.Components.Dialogs;
	using Raldero.Infrastructure.Extensions;
	using Raldero.Components.UI;
	using Raldero.Types;
	using Priletra.life.Configurator.Data;
	using Priletra.life.Configurator.Models;
	using Priletra.life.Configurator.Tools;
	using Priletra.life.data;
	using Priletra.life.data.EntityClasses;
	using Priletra.life.data.Extensions;
	using Priletra.life.data.ValueTypeClasses;
	using Priletra.life.Managers;
	using Priletra.life.Types;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Security;
	using System.Windows;
	using System.Xml;
	using System.Xml.Serialization;
	using StringWriter = System.IO.StringWriter;

	/// <summary>
	/// Ein einfaches Datenmodell einer Seite, das sowohl von der Designer-Anwendung als auch vom PageService (Runtime) verwendet wird und aus den EntityClasses gebildet wird.
	/// </summary>
	public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
	{
		[Category("Technisch")]
		[DisplayName("Gewähltes Seitenelement")]
		[Description("Das aktuell ausgewählte Seitenelement")]
		[XmlIgnore]
		[Browsable(false)]
		public object SelectedTool
		{
			// Sub pages always report no selection, and the result is null if any of the three
			// `Parent` levels is missing.
			get => IsSubPage ? null : Parent?.Parent?.Parent?.SelectedItem;
			set
			{
				if (IsSubPage)
					return;

				// The old value is kept so that both the previously and the newly selected
				// `TableTool` can be told that `IsSelectedTool` changed.
				var old = SelectedTool;
				if (Parent?.Parent?.Parent is not null)
				{
					// When the current selection sits inside a `TableTool` and the new value is
					// not a child of that same table, the table's own `SelectedTool` is cleared.
					// Moving between tools of one table leaves it as it is.
					if (PageConfig.SelectedItem is ToolBase e
						&& e.Parent is TableTool
						&& (value as ToolBase)?.Parent != e.Parent
						&& e.Parent.SelectedTool is not null)
					{
						e.Parent.SelectedTool = null;
					}
					PageConfig.SelectedItem = value;
				}
				// The notification is raised even when no ancestor exists and nothing was stored.
				Changed(nameof(SelectedTool));
				if (value is TableTool t)
				{
					t.Changed(nameof(t.IsSelectedTool));
				}
				if (old is TableTool t2)
				{
					t2.Changed(nameof(t2.IsSelectedTool));
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public IEnumerable<object> SelectedTools => Tools.Where(x => x.IsSelected).ToArray();
		[Browsable(false)]
		[XmlIgnore]
		public bool HasTools => Tools.Any();
		[Browsable(false)]
		[XmlIgnore]
		public bool HasNoTools => DataCategory != DataCategories.PersonenListeProfil && DataCategory != DataCategories.Ressourcenart && !HasTools;
		[Browsable(false)]
		[XmlIgnore]
		public Visibility HasToolsVisibility => HasTools.ToVisibility();
		[Browsable(false)]
		[XmlIgnore]
		public Visibility HasNoToolsVisibility => HasNoTools.ToVisibility();

		/// <summary>
		/// Liste mit Elementen, die als Referenzwerte verwendet werden können.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public IEnumerable<ISupportsCustomPageReference> ReferenceTools => AllTools.OfType<ISupportsCustomPageReference>();

		/// <summary>
		/// Liste mit allen Seitenelementen.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public IEnumerable<ToolBase> AllTools => GetAllToolsRecursive(Tools);

		/// <summary>
		/// Walks the tree depth first and yields each container after its children. For example,
		/// `[A, T(B, C)]` yields A, B, C, T. The iterator is lazy, so every enumeration of
		/// `AllTools` walks the tree again.
		/// </summary>
		private static IEnumerable<ToolBase> GetAllToolsRecursive(IEnumerable<ToolBase> tools)
		{
			foreach (ToolBase tool in tools)
			{
				if (tool is IContainerTool container)
				{
					foreach (ToolBase child in GetAllToolsRecursive(container.Tools))
					{
						yield return child;
					}
				}
				yield return tool;
			};

		}

		[Category("Auswertung, Formulare und Ausgabe")]
		[DisplayName("Token-Referenz (Datum)")]
		[Description("Das Seitenelement, dass den Stichtag für die Platzhalter beinhaltet.")]
		[XmlIgnore]
		[PropertyEditor("SelectReferenceToolTemplate")]
		public ISupportsCustomPageReference TokenizerReferenceDateTool
		{
			// Only `DateTool` instances are matched. `SingleOrDefault` returns null when none
			// matches and throws if several share the ID.
			get => ReferenceTools.OfType<DateTool>().SingleOrDefault(x => x.ID == TokenizerReferenceDateToolId);
			// Only the ID is stored. A tool that is not a `DateTool` can be assigned here, but the
			// getter then resolves it to null.
			set => TokenizerReferenceDateToolId = value?.ID;
		}
		[Category("Technisch")]
		[DisplayName("Token-Referenz (Datum)")]
		[Description("Das Seitenelement, dass den Stichtag für die Platzhalter beinhaltet.")]
		[Browsable(false)]
		public string TokenizerReferenceDateToolId { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public bool HasTokenizerReferenceDateTool => TokenizerReferenceDateTool != null;

		[Category("Auswertung, Formulare und Ausgabe")]
		[DisplayName("Token-Referenz (Zeitraum)")]
		[Description("Das Seitenelement, dass den Zeitraum für die Platzhalter beinhaltet.")]
		[XmlIgnore]
		[PropertyEditor("SelectReferenceToolTemplate")]
		public ISupportsCustomPageReference TokenizerReferenceDateRangeTool
		{
			// Works like the date reference, but only `TimespanTool` instances are matched.
			get => ReferenceTools.OfType<TimespanTool>().SingleOrDefault(x => x.ID == TokenizerReferenceDateRangeToolId);
			set => TokenizerReferenceDateRangeToolId = value?.ID;
		}
		[Category("Technisch")]
		[DisplayName("Token-Referenz (Zeitraum)")]
		[Description("Das Seitenelement, dass den Zeitraum für die Platzhalter beinhaltet.")]
		[Browsable(false)]
		public string TokenizerReferenceDateRangeToolId { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public bool HasTokenizerReferenceDateRangeTool => TokenizerReferenceDateRangeTool != null;

		[Category("Daten")]
		[DisplayName("Referenz-Seitenelement")]
		[Description("Das Seitenelement, dass den Referenzwert für die Datenversionierung beinhaltet.")]
		[XmlIgnore]
		[PropertyEditor("SelectReferenceToolTemplate")]
		public ISupportsCustomPageReference ReferenceTool
		{
			// Unlike the token references, any tool type in `ReferenceTools` can match here.
			get => ReferenceTools.SingleOrDefault(x => x.ID == ReferenceToolId);
			set => ReferenceToolId = value?.ID;
		}

		[Category("Technisch")]
		[DisplayName("Referenzdatum-Seitenelement-Id")]
		[Description("Die interne Id des Seitenelements, dass den Referenzwert für die Datenversionierung beinhaltet. Es muss ein Datum-Element sein.")]
		[Browsable(false)]
		public string ReferenceToolId
		{
			get => _ReferenceToolId;
			set
			{
				_ReferenceToolId = value;
				// `ReferenceToolIdChanged` is passed as the callback; it notifies the dependent
				// `ReferenceToolIsHidden` and `TopContentBarVisibility`.
				SetValue(value, ReferenceToolIdChanged);
			}
		}

		private void ReferenceToolIdChanged()
		{
			Changed(nameof(ReferenceToolIsHidden));
			Changed(nameof(TopContentBarVisibility));
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool HasReferenceTool => ReferenceTool != null;
		/// <summary>
		/// The value is resolved in this order: a `DateTime` value is returned as is; a date range
		/// yields `Start`, then `End`, then today; anything else yields today's date at midnight.
		/// For example, a range with no start but an end returns that end.
		/// </summary>
		internal DateTime GetReferenceDate()
		{
			if (HasReferenceTool)
			{
				if (ReferenceTool.Value is DateTime d)
					return d;
			}

			// This is reached when there is no reference tool or its value is not a `DateTime`.
			if (!HasReferenceTool
				|| ReferenceTool.Value is not IDateRangeEditValue e)
				return DateTime.Now.Date;
			
			return e.Start 
				?? e.End 
				?? DateTime.Now.Date;
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool HasPrintDefinition => PrintDefinitionID != null;

		[Category("Technisch")]
		[DisplayName("Auswertungsdefinition")]
		[Description("Diese ID identifiziert die zugeordnete Auswertungsdefinition. Sie wird automatisch festgelegt, kann aber zur Problembehebung geändert werden.")]
		[XmlIgnore]
		public int? PrintDefinitionID
		{
			// Returns null for a page without `DbEntry`, whereas the setter requires `DbEntry` to
			// exist.
			get => DbEntry?.PrintDefinitionID;
			set
			{
				DbEntry.PrintDefinitionID = value;
				Changed(nameof(PrintDefinitionID));
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		[ChangeTrackerExclude]
		public DataTable Data
		{
			get => _Data;
			set
			{
				_Data = value;
				Changed(nameof(Data));
				Changed(nameof(TableColumns));
				// Every new table marks the initial settings as not loaded and notifies
				// `InitialSettings`, so they are read again for the new data.
				InitialSettingsLoaded = false;
				Changed(nameof(InitialSettings));

				// A null table leaves the tool values untouched. With a reference tool, the rows
				// become versions; without one, the first row is applied, or the default values if
				// there are no rows.
				if (value is not null)
				{
					if (HasReferenceTool)
					{
						RenewValueVersions();
					}
					else
					{
						ApplyDataVersion(null);// first row from data
					}
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public TableColumnModel[] TableColumns => GenerateTableColumns(Data?.Columns, TableTools);

		[Browsable(false)]
		[XmlIgnore]
		public object SelectedItem
		{
			get => _SelectedItem;
			set
			{
				_SelectedItem = value;
				Changed(nameof(SelectedItem));
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsInDesignMode => _IsInDesignMode;

		[Browsable(false)]
		[XmlIgnore]
		public bool IsInRuntimeMode => !IsInDesignMode;

		[Browsable(false)]
		[XmlIgnore]
		public bool ReferenceToolIsHidden => (ReferenceTool as ToolBase)?.Visibility != Visibility.Visible;

		[Browsable(false)]
		[XmlIgnore]
		public Visibility InDesignModeVisibility => IsInDesignMode.ToVisibility();

		[Browsable(false)]
		[XmlIgnore]
		public Visibility InRuntimeModeVisibility => IsInRuntimeMode.ToVisibility();

		[Browsable(false)]
		[XmlIgnore]
		public Visibility TopContentBarVisibility => (IsInRuntimeMode && !IsInDelegatedPageMode && HasReferenceTool && !ReferenceToolIsHidden).ToVisibility();

		/// <summary>
		/// Without the group-selection shortcut, selecting a tool deselects every other selected
		/// tool and `PageConfig` receives only the sender. When the shortcut is held, or the sender
		/// was just deselected, `PageConfig` receives all tools that are currently selected.
		/// </summary>
		public void OnSelectionChanged(ToolBase sender)
		{
			var groupSelecting = KeyboardManager.HoldsShortcutForGroupSelecting();
			Changed(nameof(SelectedTools));
			if (groupSelecting || !sender.IsSelected)
			{
				PageConfig.SelectedTools = AllTools.Where(x => x.IsSelected).ToArray();
				return;
			}

			foreach (var tool in AllTools.Where(x => x.IsSelected))
			{
				if (tool != sender)
					tool.IsSelected = false;
			}
			PageConfig.SelectedTools = new ToolBase[] { sender };
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsNotInEditMode => !IsInEditMode;

		[Browsable(false)]
		[XmlIgnore]
		public bool IsInEditMode => IsEditEnabled && !IsEditReadOnly && EditingStates.Contains(State);

		[Browsable(false)]
		[XmlIgnore]
		public bool IsNewPage => DbEntry is null;

		[Browsable(false)]
		[XmlIgnore]
		public Visibility TableDesignNoteVisibility => (PageLayout == PageLayouts.Tabelle && IsInEditMode).ToVisibility();

		private void RenewValueVersions()
		{
			// Records which reference to reselect after the rebuild; `PresetReferenceId` takes
			// precedence over the current selection.
			var currentRef = PresetReferenceId ?? selectedValueVersion?.Reference;
			ValueVersions.Clear();
			if (Data != null)
			{
				// Each row becomes a `DataVersion` keyed by the value in the column bound to
				// `ReferenceTool`.
				var versions =
				from x in Data.Rows
				let reference = x[x.Table.Columns[ReferenceTool]].DataBaseValue
				select new DataVersion(reference, x);

				// Versions are ordered newest first by `ReferenceDate`, and ties are ordered by
				// `ReferencePeriod`, also descending.
				foreach (var v in versions.OrderByDescending(x => x.ReferenceDate).ThenByDescending(x => x.ReferencePeriod))
				{
					ValueVersions.Add(v);
				}
			}

			// The backing field is cleared directly, so the setter below sees no previous version
			// and does not save tool values into the rebuilt rows.
			selectedValueVersion = null;
			// Reselects the version with the same reference if one exists, otherwise the first
			// (newest) version.
			SelectedValueVersion = ValueVersions.FirstOrDefault(x => Equals(x.Reference, currentRef))
									?? ValueVersions.FirstOrDefault();
			// With an empty table, `ApplyDataVersion(null)` finds no row and falls back to the
			// default values.
			if (selectedValueVersion is null && Data is not null)
				ApplyDataVersion(null);// no rows: default values
		}

		[XmlIgnore]
		[Browsable(false)]
		[ChangeTrackerExclude]
		public DataVersion SelectedValueVersion
		{
			get => selectedValueVersion;
			set
			{
				// Null is allowed, but any other value must already be in `ValueVersions`.
				if (value is not null && !ValueVersions.Contains(value))
					throw new Exception("ValueVersions must contain value.");

				if (selectedValueVersion != value)
				{
					//save modified data before switching versions
					if (selectedValueVersion != null && value != null)
					{
						// Saving happens only when switching from one real version to another: the
						// user data is saved first, then the tool values are copied into the old
						// version's row.
						try
						{
							SaveUserData();
							PersistCurrentDataVersion(selectedValueVersion);
						}
						catch (Exception ex)
						{
							// Any answer other than Ignore keeps the current version. The
							// `Changed` call is queued on the dispatcher so that bound controls
							// re-read the unchanged value after the current update has finished.
							if (Msg.Show(PageTitle
								, "Fehler beim Speichern"
								, DetailText:
										$"Vor dem Wechsel der Version wurde versucht, die aktuell angezeigten Daten zu speichern. Dabei ist folgender Fehler aufgetreten:"
									+ "<br/><br/>" + ex.Message + "<br/><br/>"
									+ "Wie möchten Sie fortfahren?<br/>"
									+ "Mit 'Abbrechen' bleiben Sie bei der aktuellen Version und mit 'Ignorieren' schalten Sie zur gewünschten Version um. Der Fehler wird dabei ignoriert.",
								buttons: MsgButtons.Cancel_Ignore,
								defaultButton: MsgResult.Cancel,
								exception: ex) is not MsgResult.Ignore)
							{
								App.Dispatcher.BeginInvoke(() => { Changed(nameof(SelectedValueVersion)); });
								return;
							}
						}
					}

					selectedValueVersion = value;
					Changed(nameof(SelectedValueVersion));
					// Copies the newly selected row into the tools through `ApplyDataVersion`.
					SelectedValueVersionChanged();
				}
			}
		}

		/// <summary>
		/// Selecting null leaves the tool values as they are.
		/// </summary>
		private void SelectedValueVersionChanged()
		{
			if (SelectedValueVersion is not null)
			{
				ApplyDataVersion(SelectedValueVersion);
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		protected override bool ChangeTrackingEnabled => true;
		[XmlIgnore]
		[Browsable(false)]
		[ChangeTrackerExclude]
		public bool HasToolChanges
		{
			get => _HasChanges;
			set
			{
				// Logs only on a real transition between having and not having changes.
				if (_HasChanges != value)
				{
					_HasChanges = value;
					Log.Debug(_HasChanges ? $"Page '{PageTitle}' has changes!" : $"Page '{PageTitle}' has no changes!");
				}
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public bool IsInDelegatedPageMode
		{
			get => GetValue<bool>();
			// This property and `DelegationPage` share the `DelegationPageChanged` callback.
			set => SetValue(value, DelegationPageChanged);
		}

		[XmlIgnore]
		[Browsable(false)]
		public Guid? DelegationPage
		{
			get => GetValue<Guid?>();
			set => SetValue(value, DelegationPageChanged);
		}

		[XmlIgnore]
		[Browsable(false)]
		public CustomPageModel DelegationPageModel { get; set; }

		[XmlIgnore]
		[Browsable(false)]
		public bool HasFormTemplate => ReportingSettings?.Templates.Any() ?? false;
		public void ApplyDataVersion(DataVersion version)
		{
			// All tool updates run inside the scope returned by `BeginViewConditionUpdate`, which
			// is disposed after the notification below.
			using (BeginViewConditionUpdate())
			{
				// Sets the field, not the property, so no saving or version-list check is
				// triggered. Callers pass null only when `Data` is set, because the fallback below
				// reads `Data.Rows`.
				if (selectedValueVersion != version)
					selectedValueVersion = version;

				var dataRow = version?.Row ?? this.Data.Rows.FirstOrDefault();
				if (dataRow is not null)
				{
					// Only columns bound to a tool are copied, and each such tool is added to
					// change tracking.
					foreach (var c in dataRow.Table.Columns.Where(x => x.Tool != null))
					{
						c.Tool.Value = dataRow[c].DataBaseValue;
						AddToChangeTracking(c.Tool);
					}
					// Expects the row to have an "ID" column whose value can be cast to `int?`.
					CurrentID = (int?)dataRow["ID"]?.DataBaseValue;
				}
				else
				{
					ApplyDefaultValues();
				}

				Changed(nameof(SelectedValueVersion));
			}
		}

		private void PersistCurrentDataVersion(DataVersion data)
		{
			// Reverses `ApplyDataVersion` for persistence: only columns whose tool has SQL mapping
			// entries are written back into the row.
			foreach (var column in data.Row.Table.Columns.Where(x => x.Tool?.SqlMapping.Any() ?? false))
			{
				data.Row[column].DataBaseValue = column.Tool.Value;
			}
		}

		[DisplayName("Horizontale Ausrichtung")]
		[Category("Darstellung")]
		[Description("Geben Sie hier an, wie der Seiteninhalt ausgerichtet sein soll. \"Links\" ist der Standard. Dies hat nur Auswirkung, wenn die Breite der Seite begrenzt und auf dem Bildschirm mehr Platz ist.")]
		[DefaultValue(HorizontalAlignment.Left)]
		[PropertyEditor("AllowedToolValuesEnumTemplate")]
		public HorizontalAlignment HorizontalAlignment
		{
			get => _HorizontalAlignment;
			set
			{
				_HorizontalAlignment = value;
				Changed(nameof(HorizontalAlignment));
			}
		}
		/// <summary>
		/// Clears the selection on every tool, including those nested in containers.
		/// </summary>
		private void UnselectAllTools()
		{
			foreach (var tool in AllTools)
			{
				tool.IsSelected = false;
			}
		}

		public CustomPageModel Load()
		{
			// Reads the configuration row again by `DbEntry.ID` in a new data context that is
			// disposed on return; `Single` throws if the row is missing. The current `Parent` and
			// design-mode flag are passed on.
			using var db = ConnectionManager.NewDataContext(nameof(Load));
			return Load(
				db.PageConfiguration.Single(x => x.ID == DbEntry.ID),
				Parent,
				IsInDesignMode
			);
		}

		/// <summary>
		/// Reuses an already built model: its tool parents are repaired, and it takes over the
		/// original page's parent, database entry and view. `ApplyDbEntryToModel` runs last so that
		/// it sees the restored `DbEntry`. This overload does not set `IsLayoutLoaded`.
		/// </summary>
		internal static CustomPageModel Load(CustomPageModel OriginalPage, CustomPageModel PageToLoad)
		{
			PageToLoad.IsLoading = true;
			FixToolParents(PageToLoad);
			PageToLoad.Parent = OriginalPage.Parent;
			PageToLoad.DbEntry = OriginalPage.DbEntry;
			PageToLoad.View = OriginalPage.View;
			PageToLoad.ApplyDbEntryToModel();
			PageToLoad.IsLoading = false;
			return PageToLoad;
		}

		internal static CustomPageModel? Load(CustomPageModel OriginalPage, string? PageDescriptionXml)
		{
			CustomPageModel model = null;
			// The serializer is initialised before `XmlSerializer` is used below.
			InitSerializer();
			// A null or empty description returns null without raising an error.
			if (!string.IsNullOrEmpty(PageDescriptionXml))
			{
				// The description is Base64-encoded XML. This decoding runs outside the try block,
				// so a format error is not wrapped.
				var bytes = Convert.FromBase64String(PageDescriptionXml!);
				using (MemoryStream stream = new MemoryStream(bytes))
				{
					// Attaches handlers so that unmatched attributes, elements, nodes and
					// unreferenced objects in the XML are passed to them during deserialization.
					XmlDeserializationEvents deserializationEvents = new();
					deserializationEvents.OnUnknownAttribute = OnUnknownAttribute;
					deserializationEvents.OnUnknownElement = OnUnknownElement;
					deserializationEvents.OnUnknownNode = OnUnknownNode;
					deserializationEvents.OnUnreferencedObject = OnUnreferencedObject;

					try
					{
						// Any failure, including a null result, is rethrown as
						// `PageNotCompatibleException` carrying the original page's title and ID,
						// which requires `OriginalPage.DbEntry` to be set.
						model = (CustomPageModel)XmlSerializer.Deserialize(XmlReader.Create(stream), deserializationEvents);
						if (model is not null)
							model.IsLoading = true;
						else
							throw new Exception("Could not deserialize page. Result is null.");
					}
					catch (Exception ex)
					{
						throw new PageNotCompatibleException($"Die Seite '{OriginalPage.PageTitle}' konnte nicht geladen werden. Sie ist entweder nicht oder nicht mehr kompatibel mit dieser Programmversion.", ex)
						{
							PageTitle = OriginalPage.PageTitle,
							PageId = OriginalPage.DbEntry.ID
						};
					}
				}
			}
			// Performs the same reattachment as the model-based overload, and additionally marks
			// the layout as loaded.
			if (model is not null)
			{
				FixToolParents(model);
				model.Parent = OriginalPage.Parent;
				model.DbEntry = OriginalPage.DbEntry;
				model.View = OriginalPage.View;
				model.ApplyDbEntryToModel();
				model.IsLoading = false;
				model.IsLayoutLoaded = true;
			}
			return model;
		}
	}
}
