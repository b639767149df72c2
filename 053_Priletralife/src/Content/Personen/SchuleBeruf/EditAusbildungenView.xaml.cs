/*
 * Code-behind that passes the source-edit event on to EditSource of the AusbildungenEditViewModel
 * in DataContext. When a TextboxWithChoosing value changes, it copies a code from the chosen
 * SystematikTätigkeit's CodeNr into the DKZ of that control's row view model.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    /// <summary>
    /// Interaction logic for EditAusbildungenView.xaml
    /// </summary>
    public partial class EditAusbildungenView 
    {
        public EditAusbildungenView()
        {
            this.InitializeComponent();
        }

        private void EditSchulabschlussSource(object? sender, System.EventArgs e)
        {
            ((AusbildungenEditViewModel)DataContext).EditSource();
        }

        private void OnAusbildungsberufValueHasChanged(object sender, SelectedValueChangedEventArgs e)
        {
            TextboxWithChoosing control = (TextboxWithChoosing)sender;

            // Only acts when the control's own data context is a BerufsdatenAusbildungViewModel
            // and something has been chosen.
            if (control.DataContext is BerufsdatenAusbildungViewModel vm
                && control.Content != null)
            {
                var s = ((SystematikTätigkeit)control.Content).CodeNr;
                // Takes the first run of 4–5 digits, a hyphen and 3–5 digits, e.g. "12345-678
                // Text" yields "12345-678"; with no match, Value is an empty string and DKZ
                // becomes empty.
                vm.DKZ = Regex.Match(s, @"[0-9]{4,5}\-[0-9]{3,5}").Value;
            }


        }
    }
}
