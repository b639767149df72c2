/*
 * Extends the DevExpress focus behavior so an editor can be focused on attach, set up its first
 * text selection or caret, and run a command when a listed key chord is pressed. OnAttached
 * decides whether focusing and the selection hooks apply. Loaded and GotKeyboardFocus both lead to
 * one deferred selection step. PreviewKeyDown matches SpecialKeys against the key and modifiers.
 * For each match it pushes the editor value to its binding source, then runs Command.
 */
using System;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using Raldero.Components.Commands;

namespace Raldero.Components.Behaviors
{
	public class FocusBehavior : DevExpress.Mvvm.UI.FocusBehavior, ICommandSource
	{
		public static readonly DependencyProperty SpecialInputBindingCollectionProperty = DependencyProperty.Register("SpecialInputBindingCollection", typeof(SpecialInputBindingCollection), typeof(FocusBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(FocusBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(FocusBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(FocusBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty NoTextSelectionProperty = DependencyProperty.Register("NoTextSelection", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false));
		public static readonly DependencyProperty InitialMoveCursorToStartProperty = DependencyProperty.Register("InitialMoveCursorToStart", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false));
		public static readonly DependencyProperty OnlyIfEmptyProperty = DependencyProperty.Register("OnlyIfEmpty", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false));
		public FocusBehavior()
		{
			// Each instance gets its own list, so the key handler has a collection to query even
			// if no SpecialKeys are set in markup.
			SpecialKeys = new SpecialInputBindingCollection();
		}

		public SpecialInputBindingCollection SpecialKeys
		{
			get => (SpecialInputBindingCollection)GetValue(SpecialInputBindingCollectionProperty);
            set =>
				SetValue(SpecialInputBindingCollectionProperty, value);
        }
		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
            set =>
				SetValue(CommandProperty, value);
        }

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
            set =>
				SetValue(CommandParameterProperty, value);
        }

		public IInputElement CommandTarget
		{
			get => (IInputElement)GetValue(CommandTargetProperty);
            set =>
				SetValue(CommandTargetProperty, value);
        }

		public bool NoTextSelection
		{
			get => (bool)GetValue(NoTextSelectionProperty);
            set =>
				SetValue(NoTextSelectionProperty, value);
        }

		public bool InitialMoveCursorToStart
		{
			get => (bool)GetValue(InitialMoveCursorToStartProperty);
            set =>
				SetValue(InitialMoveCursorToStartProperty, value);
        }

		public bool OnlyIfEmpty
		{
			get => (bool)GetValue(OnlyIfEmptyProperty);
            set =>
				SetValue(OnlyIfEmptyProperty, value);
        }

		protected override void OnAttached()
		{
			// With OnlyIfEmpty set, a BaseEdit whose EditValue is non-blank skips focusing and the
			// selection hooks. For example, an EditValue of "42" skips them. Editors that are not
			// a BaseEdit always take this branch.
			if (!OnlyIfEmpty || AssociatedObject is not BaseEdit be || string.IsNullOrWhiteSpace(be.EditValue?.ToString()))
			{
				base.OnAttached();

				if (AssociatedObject is TextEdit textEdit)
				{
					// With NoTextSelection on, the editor's own select-all on focus is turned off.
					textEdit.SelectAllOnGotFocus = !NoTextSelection;
					AddEvents(textEdit);
				}
			}
			    
			// Key handling is wired for every BaseEdit, whether or not the focusing branch above
			// ran.
			if (AssociatedObject is BaseEdit edit)
				edit.PreviewKeyDown += OnAssociatedTextEditPreviewKeyDown;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			if (AssociatedObject is TextEdit textEdit)
				RemoveEvents(textEdit);
			if (AssociatedObject is BaseEdit edit)
				edit.PreviewKeyDown -= OnAssociatedTextEditPreviewKeyDown;
		}
		private void AddEvents(TextEdit textEdit)
		{
			textEdit.Loaded += OnAssociatedTextEditLoaded;
			textEdit.GotKeyboardFocus += OnAssociatedTextEditGotKeyboardFocus;
		}

		private void RemoveEvents(TextEdit textEdit)
		{
			textEdit.Loaded -= OnAssociatedTextEditLoaded;
			textEdit.GotKeyboardFocus -= OnAssociatedTextEditGotKeyboardFocus;
		}
		private void OnAssociatedTextEditGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			InitialSelectText(sender as TextEdit);
		}

		/// <summary>
		/// Per-instance guard: Loaded and GotKeyboardFocus may both fire, but only the first one
		/// schedules a selection.
		/// </summary>
		bool initialTextSelected = false;
		private void InitialSelectText(TextEdit textEdit)
		{
			if (!initialTextSelected)
			{
				initialTextSelected = true;
				// Queued on the dispatcher so the selection runs in a later pass, after the
				// current focus or load event has finished.
				Dispatcher.BeginInvoke(new Action(() => {
					InitialSelectTextCore(textEdit);
				}));
			}
		}

		private void InitialSelectTextCore(TextEdit textEdit)
		{
			if (!string.IsNullOrEmpty(textEdit.Text))
			{
				// InitialMoveCursorToStart takes precedence over NoTextSelection. With
				// NoTextSelection, text "abc" gives Select(3, 0), which puts the caret at the end
				// with nothing selected. Empty text leaves the selection untouched.
				if (InitialMoveCursorToStart)
					textEdit.SelectionStart = 0;
				else
				if (NoTextSelection)
					textEdit?.Select(textEdit.Text.Length, 0);
				else
					textEdit.SelectAll();
			}
		}

		private void OnAssociatedTextEditPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (SpecialKeys.Any())
			{
				// Modifiers must match exactly, so a binding for Ctrl+Enter does not fire on
				// Ctrl+Shift+Enter. Duplicate entries run the command once each.
				SpecialKeyBinding[] bindings = SpecialKeys.Where(k => k.Key == e.Key && k.Modifiers == Keyboard.Modifiers).ToArray();
				foreach (SpecialKeyBinding binding in bindings)
				{
					// Pushes the edited value to the source first, so the command sees what was
					// typed even if the binding would not yet have updated.
					UpdateBindings();

					var command = Command;
					// A RelayCommand of SpecialKeyParameter receives the matched key and modifiers
					// wrapped with CommandParameter. A RoutedCommand is raised on CommandTarget.
					if (command is RelayCommand<SpecialKeyParameter> specialCommand)
						specialCommand.Execute(new SpecialKeyParameter(binding.Key, binding.Modifiers, CommandParameter));
					else if (command is RoutedCommand routedCommand)
						routedCommand.Execute(CommandParameter, CommandTarget);
					else
						Command?.Execute(CommandParameter);

                    // The key is consumed only when at least one binding matched; other keys reach
                    // the editor normally.
                    e.Handled = true;
				}
			}
		}

		private void UpdateBindings()
		{
			if (AssociatedObject is BaseEdit edit)
			{
				var bindingExpr = BindingOperations.GetBindingExpressionBase(edit, BaseEdit.EditValueProperty);
				bindingExpr?.UpdateSource(); // Принудительное обновление 
			}
		}

		private void OnAssociatedTextEditLoaded(object sender, RoutedEventArgs e)
		{
			InitialSelectText(sender as TextEdit);
		}
	}
}
