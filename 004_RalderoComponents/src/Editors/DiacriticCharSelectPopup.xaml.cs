/*
 * Code-behind for a popup that lists characters for a given Character and reports a pick through
 * ReplaceCallback. The bound DiacriticCharSelectModel holds Character and ItemsPerRow, and several
 * methods create one when DataContext lacks it. The Select and Move methods change the list
 * selection. InvokeCommandOfSelected passes the selected item's text to ReplaceCommand, which
 * calls the callback with the current Character and that text. Open scales the content to match
 * the placement target's accumulated scale, and while the popup is open it follows main window
 * moves.
 */
using System;
using System.Windows;
using System.Windows.Media;

using DevExpress.Mvvm;
using Raldero.Components.Commands;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Interaction logic for DiacriticCharSelectPopup.xaml
    /// </summary>
    public partial class DiacriticCharSelectPopup
    {
        /// <summary>
        /// Gets the model's Character first and the picked item's text second. When it is null, a
        /// pick does nothing.
        /// </summary>
        public Action<string, string> ReplaceCallback;

        public DiacriticCharSelectPopup()
        {
            InitializeComponent();
            ReplaceCommand = new RelayCommand<string>(
                (parameter) => ReplaceCommandExecuted(parameter),
                (parameter) => ReplaceCommandCanExecute(parameter));
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML content and ReplaceCommand exist
        /// before the callback is stored.
        /// </summary>
        public DiacriticCharSelectPopup(Action<string, string> replacecallback) : this()
        {
            ReplaceCallback = replacecallback;
        }

        #region Popup Control
        public void Close()
        {
            IsOpen = false;
        }

        public void Open()
        {
            // Sets scale of Popup-Content to scale of PlacementTarget
            if (PlacementTarget != null)
            {
                // Example: a target inside a parent scaled by 1.5, which sits inside a grandparent
                // scaled by 2, gives 3.0. Without a PlacementTarget, any earlier RenderTransform
                // stays in place.
                double newScale = GetTotalTransformScale(PlacementTarget);
                RenderTransform = new ScaleTransform(newScale, newScale);
            }

            // Clear Selected and open popup
            ItemContainer.SelectedIndex = 0;
            IsOpen = true;
        }
        #endregion Popup Control

        /// <summary>
        /// Walks from obj to the visual tree root and multiplies in each transform that is a pure
        /// uniform scale. A missing transform, or one with rotation, skew, translation or unequal
        /// axes, adds nothing, and the walk continues. Non-Visual objects are passed over.
        /// </summary>
        private double GetTotalTransformScale(DependencyObject obj)
        {
            double result = 1.0;
            DependencyObject current = obj;

            while (current != null)
            {
                // Extrahiere Transform, falls es sich um ein Visual handelt
                if (current is Visual visual)
                {
                    Transform trans = VisualTreeHelper.GetTransform(visual);

                    // Nur proportionale Skalierung übernehmen (x == y)
                    if (trans?.Value.M12 == 0 && trans?.Value.M21 == 0 && trans?.Value.OffsetX == 0 && trans?.Value.OffsetY == 0 && Math.Abs(trans.Value.M11 - trans.Value.M22) < 0.0001)
                    {
                        // M11 and M22 agree within 0.0001 here, so M11 serves as the uniform
                        // factor.
                        result *= trans.Value.M11;
                    }
                }

                // Um im Visual Tree eins weiter nach oben zu gehen
                current = VisualTreeHelper.GetParent(current);
            }

            return result;
        }

        public string Character
        {
            get
            {
                // Returns null when no model is bound, instead of creating one as the setter does.
                if (DataContext is DiacriticCharSelectModel model)
                {
                    return model.Character;
                }

                return null;
            }
            set
            {
                if (DataContext is DiacriticCharSelectModel model)
                {
                    model.Character = value;
                }
                else
                {
                    // Creating the model here means setting Character before any DataContext
                    // exists still takes effect.
                    DataContext = new DiacriticCharSelectModel
                    {
                        Character = value
                    };
                }
            }
        }

        public RelayCommand<string> ReplaceCommand { get; }

        private void ReplaceCommandExecuted(string parameter)
        {
            if (DataContext is not DiacriticCharSelectModel)
            {
                // Ensures the cast below cannot fail. A freshly made model passes its default
                // Character to the callback.
                DataContext = new DiacriticCharSelectModel();
            }

            ReplaceCallback?.Invoke(((DiacriticCharSelectModel)DataContext).Character, parameter);
        }

        private bool ReplaceCommandCanExecute(string parameter)
        {
            return true;
        }

        public void SelectFirstElement()
        {
            ItemContainer.SelectedIndex = 0;
            ItemContainer.ScrollIntoView(ItemContainer.SelectedItem);
        }

        public void SelectLastElement()
        {
            // On an empty list this sets -1, which clears the selection.
            ItemContainer.SelectedIndex = ItemContainer.Items.Count - 1;
            ItemContainer.ScrollIntoView(ItemContainer.SelectedItem);
        }

        public void MoveSelectionLeft()
        {
            if (ItemContainer.SelectedIndex > 0)
            {
                ItemContainer.SelectedIndex--;
            }
        }

        public void MoveSelectionRight()
        {
            // Uses != rather than <, so an empty list with no selection (-1 equals 0 - 1) stays
            // unchanged.
            if (ItemContainer.SelectedIndex != ItemContainer.Items.Count - 1)
            {
                ItemContainer.SelectedIndex++;
            }
        }

        public void MoveSelectionUp()
        {
            if (DataContext is not DiacriticCharSelectModel)
            {
                DataContext = new DiacriticCharSelectModel();
            }

            // Moves one row up: with ItemsPerRow 5, index 7 becomes 2, while index 3 would give -2
            // and stays put.
            var calcIndex = ItemContainer.SelectedIndex - ((DiacriticCharSelectModel)DataContext).ItemsPerRow;
            if (calcIndex >= 0)
            {
                ItemContainer.SelectedIndex = calcIndex;
            }
        }

        public void MoveSelectionDown()
        {
            if (DataContext is not DiacriticCharSelectModel)
            {
                DataContext = new DiacriticCharSelectModel();
            }
            var calcIndex = ItemContainer.SelectedIndex + ((DiacriticCharSelectModel)DataContext).ItemsPerRow;
            // With ItemsPerRow 5 and 10 items, index 4 moves to 9, but index 6 would give 11 and
            // stays put.
            if (calcIndex < ItemContainer.Items.Count)
            {
                ItemContainer.SelectedIndex = calcIndex;
            }
        }

        public void InvokeCommandOfSelected()
        {
            if (ItemContainer.Items.CurrentItem != null && ItemContainer.SelectedItem != null)
            {
                // The item's ToString result becomes the replacement text passed to the callback.
                ReplaceCommand.Execute(ItemContainer.SelectedItem.ToString());
            }
        }

        #region Event-Handling: Reposition Popup after Locationchanged
        private void locationChangedHandler(object s, EventArgs ev)
        {
            // Changing HorizontalOffset makes the popup recompute its placement, so it is
            // repositioned after the main window moves while the net offset stays the same.
            HorizontalOffset += 1;
            HorizontalOffset -= 1;
        }
        private void Popup_Opened(object sender, EventArgs e)
        {
            if (System.Windows.Application.Current?.MainWindow != null)
                System.Windows.Application.Current.MainWindow.LocationChanged += new EventHandler(locationChangedHandler);
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            if (System.Windows.Application.Current?.MainWindow != null)
                System.Windows.Application.Current.MainWindow.LocationChanged -= new EventHandler(locationChangedHandler);
        }
        #endregion
    }
}
