/*
 * Hosts a DevExpress popup editor with a tree grid for picking parent items of an entry, while
 * loading, selection and saving live in a view model taken from the control's resources.
 * TeilnahmeVerlaufID, EntryChildID, EntryType and Modus all route into ChildIDChanged. It reloads
 * the parents only once the needed combination is present, and disables the control when a value
 * becomes null. Opening the popup starts an asynchronous item load, closing it commits the
 * selection through UpdateParents, and Save writes the selection under an entry ID. A data context
 * that is an IZuordnungableItem receives Save as its write action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Editors.Popups.Native;
using DevExpress.Xpf.Grid;
using Priletra.life.Classes.Zielzuordnung;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.data.EntityClasses;
using Priletra.life.Utils;


namespace Priletra.life;


public partial class DokuHierarchieBox : System.Windows.Controls.UserControl
{
	/// <summary>
	/// Only SingleSelection has an effect in this class: through SelectionModus it hides the check
	/// boxes, and the other two values show them.
	/// </summary>
	public enum SelectionMode
	{
		SingleSelection,
		NormalSelection,
		MultiSelection,
	}

	/// <summary>
	/// Forwarded to the view model on every change, null included.
	/// </summary>
	public static readonly DependencyProperty PreselectedParentsProperty =
		DependencyProperty.Register(
			nameof(PreselectedParents),
			typeof(IEnumerable<ParentItemModel>),
			typeof(DokuHierarchieBox),
			new PropertyMetadata(default(IEnumerable<ParentItemModel>), PreselectedParentsChanged)
		);
	
	/// <summary>
	/// TeilnahmeVerlaufID, EntryChildID, EntryType and Modus share ChildIDChanged, so setting any
	/// of them to null clears the parents and disables the control.
	/// </summary>
	public static readonly DependencyProperty TeilnahmeVerlaufIDProperty =
		DependencyProperty.Register(
			nameof(TeilnahmeVerlaufID),
			typeof(int?),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata
			{
				PropertyChangedCallback = ChildIDChanged
			});

	public static readonly DependencyProperty EntryBaseChildIDProperty =
		DependencyProperty.Register(
			nameof(EntryChildID),
			typeof(long?),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata
			{
				PropertyChangedCallback = ChildIDChanged
			});

	public static readonly DependencyProperty EntryTypeProperty =
		DependencyProperty.Register(
			nameof(EntryType),
			typeof(Raldero.Enums.EntryType?),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata
			{
				PropertyChangedCallback = ChildIDChanged
			});

	public static readonly DependencyProperty ModusProperty =
		DependencyProperty.Register(
			nameof(Modus),
			typeof(Raldero.Types.Enums.DokuModus?),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata
			{
				PropertyChangedCallback = ChildIDChanged
			});
	
	/// <summary>
	/// Copied to the view model's SaveOnDisplayClosed by SaveOnPopupClosedChanged.
	/// </summary>
	public static readonly DependencyProperty SaveOnPopupClosedProperty =
		DependencyProperty.Register(
			nameof(SaveOnPopupClosed),
			typeof(bool),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata(
				false,
				FrameworkPropertyMetadataOptions.None,
				SaveOnPopupClosedChanged
			)
		);
	
	/// <summary>
	/// The callback runs only when the value changes, so a control that never sets NullText leaves
	/// the view model's own NullText untouched.
	/// </summary>
	public static readonly DependencyProperty NullTextProperty =
		DependencyProperty.Register(
			nameof(NullText),
			typeof(string),
			typeof(DokuHierarchieBox),
			new FrameworkPropertyMetadata(
				"kein übergeordnetes Element",
				FrameworkPropertyMetadataOptions.None,
				NullTextChanged
			)
		);

	/// <summary>
	/// Looked up in the resources declared in the XAML under the key "ViewModel", so it exists only
	/// after InitializeComponent has run.
	/// </summary>
	private readonly DokuHierarchieBoxViewModel ViewModel;
	
	public DokuHierarchieBox()
	{
		InitializeComponent();
		ViewModel = (DokuHierarchieBoxViewModel)FindResource(nameof(ViewModel));
		Initialize();
	}

	public IEnumerable<ParentItemModel> PreselectedParents
	{
		get => (IEnumerable<ParentItemModel>)GetValue(PreselectedParentsProperty);
		set => SetValue(PreselectedParentsProperty, value);
	}
	
	private static void PreselectedParentsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var view = (DokuHierarchieBox) d;
		view.ViewModel.PreselectedParents = e.NewValue as IEnumerable<ParentItemModel>;
	}
	
	public int? TeilnahmeVerlaufID
	{
		get => (int?) GetValue(TeilnahmeVerlaufIDProperty);
		set => SetValue(TeilnahmeVerlaufIDProperty, value);
	}

	public long? EntryChildID
	{
		get => (long?) GetValue(EntryBaseChildIDProperty);
		set => SetValue(EntryBaseChildIDProperty, value);
	}

	public Raldero.Enums.EntryType? EntryType
	{
		get => (Raldero.Enums.EntryType?) GetValue(EntryTypeProperty);
		set => SetValue(EntryTypeProperty, value);
	}

	private SelectionMode _SelectionModus = SelectionMode.NormalSelection;
	public SelectionMode SelectionModus
	{
		get => _SelectionModus;
		set
		{
			_SelectionModus = value;
			// ViewModel is assigned only after InitializeComponent in the constructor. A value set
			// before that is kept in the field but never passed on later.
			if (ViewModel != null)
			{
				ViewModel.ShowCheckBox = value != SelectionMode.SingleSelection;
			}
		}
	}

	public Raldero.Types.Enums.DokuModus? Modus
	{
		get => (Raldero.Types.Enums.DokuModus?) GetValue(ModusProperty);
		set => SetValue(ModusProperty, value);
	}
	
	public bool SaveOnPopupClosed
	{
		get => (bool) GetValue(SaveOnPopupClosedProperty);
		set => SetValue(SaveOnPopupClosedProperty, value);
	}

	public string NullText
	{
		get => GetValue(NullTextProperty).ToString();
		set => SetValue(NullTextProperty, value);
	}

	/// <summary>
	/// Only the property that just changed can start a reload, and the other three must already be
	/// set. With Modus null, a SingleEntry still loads, using DokuModus.Alle as the mode.
	/// </summary>
	private static void ChildIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var view = (DokuHierarchieBox) d;
		var viewModel = view.ViewModel;

		// Entry-ID oder Verlaufs-ID weggefallen (oder gelöscht) 👉 keine Auswahl
		if (e.NewValue == null)
		{
			viewModel.ClearParents();
			view.IsEnabled = false;
			return;
		}

		// EntryChildID gesetzt oder geändert, TeilnahmeVerlaufID und EntryType schon vorhanden,
		// Modus vorhanden (aber nicht Alle) oder SingleEntry ohne Modus
		//       👉 Auswahl speichern, wenn vorhanden, dann neu laden
		if (e.Property == EntryBaseChildIDProperty && view.TeilnahmeVerlaufID != null && view.EntryType != null &&
		    (view.Modus != null
		     || view.EntryType == Raldero.Enums.EntryType.SingleEntry)
		    && view.Modus != Raldero.Types.Enums.DokuModus.Alle)
		{
			// Handles an entry ID that moves from 0 to a real ID, for example 0 to 42. A selection
			// made while the entry had no ID is saved under 42 before the reload, but only when
			// the view model's Parents and DbParents counts differ.
			if (e.OldValue != null && e.NewValue != null && (long) e.OldValue == 0 && (long) e.NewValue != 0)
			{
				if (viewModel.Parents.Count != viewModel.DbParents.Count)
				{
					viewModel.Save((long) e.NewValue);
				}
			}

			// A Modus of Alle fails the condition above; no later branch matches EntryChildID
			// either, so nothing is loaded and IsEnabled stays as it was.
			viewModel.LoadParents(
				view.TeilnahmeVerlaufID.Value,
				((long?) e.NewValue).Value,
				view.EntryType.Value,
				view.Modus.GetValueOrDefault(Raldero.Types.Enums.DokuModus.Alle));
			view.IsEnabled = true;
			return;
		}

		// EntryType gesetzt oder geändert, TeilnahmeVerlaufID und EntryChildID schon vorhanden,
		// Modus vorhanden oder SingleEntry ohne Modus
		// 👉 Auswahl neu laden
		if (e.Property == EntryTypeProperty && view.TeilnahmeVerlaufID != null && view.EntryChildID != null
		      && (view.Modus != null || view.EntryType == Raldero.Enums.EntryType.SingleEntry))
		{
			viewModel.LoadParents(
				view.TeilnahmeVerlaufID.Value,
				view.EntryChildID.Value,
				((Raldero.Enums.EntryType?) e.NewValue).Value,
				view.Modus.GetValueOrDefault(Raldero.Types.Enums.DokuModus.Alle));
			view.IsEnabled = true;
			return;
		}

		// TeilnahmeVerlaufID gesetzt oder geändert, EntryType und EntryChildID schon vorhanden,
		// Modus vorhanden oder SingleEntry ohne Modus
		// 👉 Auswahl neu laden
		if (e.Property == TeilnahmeVerlaufIDProperty && view.EntryType != null && view.EntryChildID != null
		    && (view.Modus != null || view.EntryType == Raldero.Enums.EntryType.SingleEntry))
		{
			viewModel.LoadParents(
				(int) e.NewValue,
				view.EntryChildID.Value,
				view.EntryType.Value,
				view.Modus.GetValueOrDefault(Raldero.Types.Enums.DokuModus.Alle));
			view.IsEnabled = true;
			return;
		}

		// DokuModus gesetzt oder geändert, TeilnahmeVerlaufID, EntryType und EntryChildID schon vorhanden 👉 Auswahl neu laden
		if (e.Property == ModusProperty && view.TeilnahmeVerlaufID != null && view.EntryType != null
			 && view.EntryChildID != null
			 && view.EntryType != Raldero.Enums.EntryType.SingleEntry)
		{
			// A change of Modus never reloads a SingleEntry, because the condition excludes it.
			// Its mode reaches the view model only through the other branches or Refresh.
			viewModel.LoadParents(
				view.TeilnahmeVerlaufID.Value,
				view.EntryChildID.Value,
				view.EntryType.Value,
				((Raldero.Types.Enums.DokuModus?) e.NewValue).Value);
			view.IsEnabled = true;
			return;
		}
	}

	private static void SaveOnPopupClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var view = (DokuHierarchieBox) d;
		view.ViewModel.SaveOnDisplayClosed = (bool) e.NewValue;
	}
	
	private static void NullTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var view = (DokuHierarchieBox) d;
		view.ViewModel.NullText = e.NewValue?.ToString();
	}

	/// <summary>
	/// Bypasses the dependency properties and IsEnabled and hands the IDs straight to the view
	/// model's TakeParentsOf.
	/// </summary>
	public void Load(int TvID, long EntryID, Raldero.Enums.EntryType EntryType)
	{
		ViewModel.TakeParentsOf(TvID, EntryID, EntryType);
	}
	
	public void Save()
	{
		// An entry ID that is null or 0 is skipped, so nothing is written for an entry without an
		// ID. Save(long) below has no such check.
		if ((EntryChildID != null) && (EntryChildID.Value != 0))
			ViewModel.Save(EntryChildID.Value);
	}
	
	public void Save(long EntryID)
	{
		ViewModel.Save(EntryID);
	}

	public void Refresh()
	{
		// Uses the same conditions as ChildIDChanged but does not exclude Modus Alle. It disables
		// the control when the conditions fail, for example when Modus is null and EntryType is
		// not SingleEntry.
		if (TeilnahmeVerlaufID != null && EntryChildID != null &&
		    EntryType != null && (Modus != null || EntryType == Raldero.Enums.EntryType.SingleEntry))
		{
			ViewModel.LoadParents(
				TeilnahmeVerlaufID.Value,
				EntryChildID.Value,
				EntryType.Value,
				Modus.GetValueOrDefault(Raldero.Types.Enums.DokuModus.Alle));
			IsEnabled = true;
		}
		else
		{
			IsEnabled = false;	
		}
	}
	
	private void GridControl_Loaded(object sender, RoutedEventArgs e)
	{
		// Takes a snapshot of the selection before any node is touched. The first selected item
		// becomes the grid's current item, or none when nothing is selected.
		var controlSelectedItems = ViewModel.SelectedParents.ToArray();
		((GridControl) sender).CurrentItem = controlSelectedItems.FirstOrDefault();

		// Checks each node whose content is in the snapshot and unchecks one that was checked but
		// is not. It also expands every node, so the whole tree opens showing the stored
		// selection.
		foreach (var node in new TreeListNodeIterator(((TreeListView)((GridControl)sender).View).Nodes, false).ToArray())
		{
			if (controlSelectedItems.Contains((ItemViewModel)node.Content))
			{
				node.IsChecked = true;
			}
			else if (node.IsChecked == true)
			{
				node.IsChecked = false;
			}

			node.IsExpanded = true;
		}
	}

	private void ClearButton_Click(object sender, RoutedEventArgs e)
	{
		// The cleared selection is committed once either way. Closing an open popup raises
		// PopupClosing, which calls UpdateParents; otherwise UpdateParents is called directly.
		ViewModel.SelectedParents.Clear();

		if (ParentEdit.IsPopupOpen)
		{
			ParentEdit.ClosePopup();
		}
		else
		{
			ViewModel.UpdateParents();
		}
	}

	/// <summary>
	/// A left click on the editor while the popup is open closes it, which commits the selection
	/// through ParentEdit_PopupClosing.
	/// </summary>
	private void ParentEdit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
	{
		if (ParentEdit.IsPopupOpen)
		{
			ParentEdit.ClosePopup();
		}
	}

	private void ParentEdit_PopupClosing(object sender, ClosingPopupEventArgs e)
	{
		ViewModel.UpdateParents();
	}

	/// <summary>
	/// Items are loaded each time the popup opens rather than in the constructor.
	/// </summary>
	private void ParentEdit_PopupOpening(object sender, OpenPopupEventArgs e)
	{
		ViewModel.StartLoadItemsAsync();
	}

	private void Initialize()
	{
		ApplyParentViewModelActions();
		DataContextChanged += OnDataContextChanged;
	}

	/// <summary>
	/// Re-run on every DataContext change so that a new IZuordnungableItem gets Save as its
	/// WriteZuordnungenAction. A data context of another type is left alone, and the previous one
	/// keeps its action.
	/// </summary>
	private void ApplyParentViewModelActions()
	{
		if (DataContext is IZuordnungableItem viewModel)
		{
			viewModel.WriteZuordnungenAction = Save;
		}
	}
	
	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		ApplyParentViewModelActions();
	}
}
