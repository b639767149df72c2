/*
 * Code-behind for an address editing control that reacts to events from its child components. When
 * address data changes, it broadcasts a global refresh of the country data. When a reference
 * number is to be saved, it attaches new entries to the bound address.
 */
using Priletra.life.data.EntityClasses;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AdresseEditTyp.xaml
    /// </summary>
    public partial class AdresseEditTyp : UserControl
    {

        #region Konstruktor

        public AdresseEditTyp()
        {
            InitializeComponent();
        }

        //------------------------------------------------------------------------------------------
        private void AnschriftTypBig_DataChanged(object sender, EventArgs e)
        {
            // Länderdaten aktualisieren, weil sich das Land geändert haben kann
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.RefreshSpecialDataType, typeof(Laender));
        }
        //------------------------------------------------------------------------------------------

        private void ReferenznummernBig_SaveDataRequested(object sender, ReferenznummernBig.SaveDataRequestedEventArgs e)
        {
            // An ID of 0 marks an entry that has not been stored yet, so only such entries are
            // added to the bound address's collection. The cast throws if DataContext is not an
            // AdressenBase.
            if (e.Entry.ID == 0)
                ((AdressenBase)DataContext).Referenznummern.Add(e.Entry);
            // Cancel is cleared for every entry, whether it is new or not.
            e.Cancel = false;
        }

        #endregion Konstruktor

    }
}
