/*
 * Extends the DevExpress ComboBoxEdit with an extra edit button, a clear-selection button whose
 * visibility is bound to a property of this control, and a hidden reset-glyph button. The
 * constructor wires everything: the edit button's template and visibility bind back to this
 * control, and mouse enter/leave raise PropertyChanged so the edit button shows only while
 * hovered. SelectedIndexChanged is turned into SelectedItemChanged with old and new items.
 * ActualButtonsChanged rebinds the clear button whenever DevExpress rebuilds its button list, and
 * an empty-value check is attached on Loaded and removed on Unloaded, while a static
 * ValidateControl event lets outside handlers vote on validity.
 */
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Raldero.Components.Commands;
using Raldero.Components.Interfaces;

namespace Raldero.Components.Editors {
	/// <summary>
	///  Reimplementierung der ComboboxEdit aus DevExpress, da wir hier sowohl den Löschbutton als auch den resumee-Button wollen
	/// </summary>
	public class ComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit, INotifyPropertyChanged, ISupportsValidation {
		// Variable um den letzten Button,  der den Selected Index steuert, zu speichern. Damit wir die alten Bindings entfernen können.
		private ButtonInfo LastClearButton;
		// Variable um den letzten Selected Item, davor zu speichern.

		private object LastSelectedItem;
		public RelayCommand EditButtonCommand;
		public event EventHandler EditSource;

		public ComboBoxEdit() {
			// The command is stored in a public field before the button is built, so callers reach
			// the same RelayCommand the button executes.
			EditButtonCommand = new RelayCommand(EditButtonCommand_Executed);
			var EditButton = new ButtonInfo {
				Command           = EditButtonCommand,
				CommandTarget     = this,
				ToolTip           = "Bearbeiten",
				ButtonKind        = ButtonKind.Simple
			};

			// Only index changes are observed; ItemChanged turns them into SelectedItemChanged,
			// keeping the previous item in LastSelectedItem.
			SelectedIndexChanged += ItemChanged;
			// Reagieren auf Mouse Enter und Mouse Leave
			MouseEnter           += (_, _) => EditButtonVisibilityChanged();
			// EditButtonVisibilityResolved depends on IsMouseOver, which raises no PropertyChanged
			// of this class, so hover changes must notify by hand for the button binding to
			// update.
			MouseLeave += (_, _) => EditButtonVisibilityChanged();

			Loaded   += OnLoaded;
			Unloaded += OnUnloaded;

			// Both bindings use Source = this with a property path, so the button follows
			// EditButtonContentTemplate and EditButtonVisibilityResolved; the visibility one is
			// re-read only when PropertyChanged names it.
			BindingOperations.SetBinding(EditButton, ButtonInfo.ContentTemplateProperty, new Binding("EditButtonContentTemplate") {
				Source = this
			});
			BindingOperations.SetBinding(EditButton, ButtonInfoBase.VisibilityProperty, new Binding("EditButtonVisibilityResolved") {
				Source = this
			});
			Buttons.Add(EditButton);

			// Marked with GlyphKind.Regular so ActualButtonsChanged can find and collapse it; that
			// method calls First for this glyph, which throws if no such button is among
			// ActualButtons.
			var ResetGlyphButton = new ButtonInfo() {
				GlyphKind = GlyphKind.Regular, IsDefaultButton = true, ButtonKind = ButtonKind.Toggle
			};
			Buttons.Add(ResetGlyphButton);
			// The setter compares with the combined getter (AutoComplete && ValidateOnTextInput)
			// and with AllowRejectUnknownValues. If both are already false, nothing is written: with
			// AutoComplete false and ValidateOnTextInput true, ValidateOnTextInput stays true.
			LimitToList = false;
		}

		// Durch das Suchen in den Buttons versteckt man den Button
		protected override void ActualButtonsChanged() {
			// reset glyph button
			ActualButtons.OfType<ButtonInfo>().First(x => x.GlyphKind == GlyphKind.Regular).Visibility = Visibility.Collapsed;
			// Search the Clear Button
			var ClearButton = ActualButtons.OfType<ButtonInfo>().FirstOrDefault(x => x.GlyphKind == GlyphKind.Apply);
			// Bindings move only when a different Apply-glyph button instance appears; the old one
			// loses its binding so just the current clear button follows
			// ClearSelectionButtonVisibility, and an unchanged instance is not bound twice.
			if (ClearButton != LastClearButton) {
				// Aus dem Alten Button das Binding herausnehmen
				if (LastClearButton != null) {
					BindingOperations.ClearBinding(LastClearButton, ButtonInfoBase.VisibilityProperty);
				}

				LastClearButton = ClearButton;

				if (LastClearButton != null) {
					BindingOperations.SetBinding(LastClearButton, ButtonInfoBase.VisibilityProperty, new Binding("ClearSelectionButtonVisibility") {
						Source = this
					});
				}
			}
		}

		public Visibility ClearSelectionButtonVisibility {
			get => (Visibility)GetValue(ClearSelectionButtonVisibilityProperty);
			set => SetValue(ClearSelectionButtonVisibilityProperty, value);
		}

		public static readonly DependencyProperty ClearSelectionButtonVisibilityProperty = DependencyProperty.Register("ClearSelectionButtonVisibility", typeof(Visibility), typeof(ComboBoxEdit), new PropertyMetadata( Visibility.Visible));

		public DataTemplate EditButtonContentTemplate {
			get => (DataTemplate)GetValue(EditButtonContentTemplateProperty);
			set => SetValue(EditButtonContentTemplateProperty, value);
		}

		public static readonly DependencyProperty EditButtonContentTemplateProperty = DependencyProperty.Register("EditButtonContentTemplate", typeof(DataTemplate), typeof(ComboBoxEdit), new PropertyMetadata(null));

		public event SelectedItemChangedEventHandler SelectedItemChanged;

		public delegate void SelectedItemChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<object> e);

		/// <summary>
		/// LastSelectedItem starts null, so selecting A then B raises (null, A) and then (A, B); it
		/// is updated after the event so handlers see the previous item. If the selection becomes
		/// null while the dropdown is open, the popup closes.
		/// </summary>
		private void ItemChanged(object sender, RoutedEventArgs e) {
			SelectedItemChanged?.Invoke(sender, new RoutedPropertyChangedEventArgs<object>(LastSelectedItem, SelectedItem));
			LastSelectedItem = SelectedItem;
			if (SelectedItem is null && IsPopupOpen) {
				IsPopupOpen = false;
			}
		}

		/// <summary>
		/// Reads true only when AutoComplete and ValidateOnTextInput are both true, yet the setter
		/// writes ValidateOnTextInput and AllowRejectUnknownValues, never AutoComplete; with
		/// AutoComplete false, setting true leaves the getter reading false.
		/// </summary>
		public bool LimitToList {
			get => AutoComplete && ValidateOnTextInput;
			set {
				if (value != LimitToList || value != AllowRejectUnknownValues) {
					ValidateOnTextInput = value;
					AllowRejectUnknownValues = value;
				}
			}
		}

		/// <summary>
		/// IsTextEditable is nullable and null reads as false. Setting it also copies AutoComplete
		/// into ValidateOnTextInput, so afterwards LimitToList reads the same as AutoComplete.
		/// </summary>
		public bool IsEditable {
			get => IsTextEditable ?? false;
			set {
				IsTextEditable = value;
				ValidateOnTextInput = AutoComplete;
			}
		}

		public object ClearSelectionButtonContent {
			get => GetValue(ClearSelectionButtonContentProperty);
			set => SetValue(ClearSelectionButtonContentProperty, value);
		}

		public static readonly DependencyProperty ClearSelectionButtonContentProperty = DependencyProperty.Register("ClearSelectionButtonContent", typeof(object), typeof(ComboBoxEdit), new PropertyMetadata("Auswahl entfernen"));

		/// <summary>
		///  Edit Command Eventhandler
		/// </summary>
		private void EditButtonCommand_Executed(object Parameter) {
			// The popup is closed before EditSource is raised, so handlers run with the dropdown
			// already shut.
			IsPopupOpen = false;
			EditSource?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Damit Filter auch auf keine Auswahl reagieren kann
		/// </summary>
		public Visibility EditButtonVisibilityResolved => IsMouseOver ? EditButtonVisibility : Visibility.Collapsed;

		public Visibility EditButtonVisibility {
			get => (Visibility)GetValue(EditButtonVisibilityProperty);
			set => SetValue(EditButtonVisibilityProperty, value);
		}

		/// <summary>
		/// Defaults to Collapsed, so the edit button stays hidden even on hover until a caller sets
		/// Visible; the change callback re-notifies EditButtonVisibilityResolved.
		/// </summary>
		public static readonly DependencyProperty EditButtonVisibilityProperty = DependencyProperty.Register("EditButtonVisibility", typeof(Visibility), typeof(ComboBoxEdit), new PropertyMetadata(Visibility.Collapsed, EditButtonVisibilityChanged));

		private static void EditButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((ComboBoxEdit)d).EditButtonVisibilityChanged();
		}

		private void EditButtonVisibilityChanged() {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EditButtonVisibilityResolved)));
		}

		private static void OnMinLengthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
			var Obj = o as ComboBoxEdit;
			Obj?.OnMinLengthChanged((int)e.OldValue, (int)e.NewValue);
		}

		/// <summary>
		/// Empty hook receiving old and new MinLength (default 0); the static callback above skips
		/// objects that are not a ComboBoxEdit.
		/// </summary>
		protected virtual void OnMinLengthChanged(int oldValue, int newValue) {
		}

		public int MinLength {
			get => (int)GetValue(MinLengthProperty);
			set => SetValue(MinLengthProperty, value);
		}

		public static readonly DependencyProperty MinLengthProperty = DependencyProperty.Register(nameof(MinLength), typeof(int), typeof(ComboBoxEdit), new UIPropertyMetadata(0, OnMinLengthChanged));

		#region " ISupportsValidation"

		/// <summary>
		/// Only a ValidationError with ErrorType.Critical counts as invalid; no error or a
		/// non-critical one reads as valid.
		/// </summary>
		public bool IsControlValid => !(ValidationError is { ErrorType: ErrorType.Critical });

		public bool AlwaysNotifyIsValid {
			get => (bool)GetValue(AlwaysNotifyIsValidProperty);
			set => SetValue(AlwaysNotifyIsValidProperty, value);
		}

		public static readonly DependencyProperty AlwaysNotifyIsValidProperty = DependencyProperty.Register("AlwaysNotifyIsValid", typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(false));

		public static event ValidateControlEventHandler ValidateControl;

		public event PropertyChangedEventHandler PropertyChanged;

		public delegate void ValidateControlEventHandler(ref bool IsControlValid, FrameworkElement Page);

		/// <summary>
		/// The flag starts true and is passed by ref through every subscriber of the static event,
		/// across all instances; any handler may set it false and a later one could set it back.
		/// With no subscribers the result is true.
		/// </summary>
		public static bool RaiseValidateControl(FrameworkElement Page = null) {
			var IsControlValid = true;
			ValidateControl?.Invoke(ref IsControlValid, Page);
			return IsControlValid;
		}

		/// <summary>
		/// Valid by default; the empty check runs only while loaded and Visible. A null value with
		/// AllowNullInput false gets a Critical error, which makes IsControlValid false.
		/// </summary>
		private void ValidateInternal(object sender, ValidationEventArgs e) {
			e.IsValid = true;
			if (IsLoaded && Visibility == Visibility.Visible) {
				if (!AllowNullInput & e.Value is null) {
					e.IsValid      = false;
					e.ErrorType    = ErrorType.Critical;
					e.ErrorContent = "Dieses Feld darf nicht leer sein.";
				}

				// Clears leftover error text and type when the value passed; outside the
				// loaded-and-visible case ErrorContent and ErrorType are left as they came in.
				if (e.IsValid) {
					e.ErrorContent = "";
					e.ErrorType    = ErrorType.None;
				}
			}
		}

		/// <summary>
		/// Each Loaded adds one handler and each Unloaded removes one, so reloading does not stack
		/// handlers; DoValidate runs the check right away.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e) {
			Validate += ValidateInternal;
			DoValidate();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e) {
			Validate -= ValidateInternal;
		}

		/// <summary>
		/// AllowNullInput changes what ValidateInternal accepts, so validation reruns, before the
		/// base handler.
		/// </summary>
		protected override void OnAllowNullInputChanged() {
			DoValidate();
			base.OnAllowNullInputChanged();
		}

		#endregion
	}
}
