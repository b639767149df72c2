/*
 * Holds the data for choosing a company address: the offered list, the chosen address id, a
 * remarks text and a flag that decides whether choosing is allowed at all, all stored through the
 * base class's GetValue/SetValue.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Priletra.life.Managers;


namespace Priletra.life.Content.Stammdaten.ViewModels.Editing
{
    public class EditStandortEditViewModel : ViewModelBase
    {
        /// <summary>
        /// allowSelectStandort defaults to true, so callers that pass only the list get a
        /// selectable address.
        /// </summary>
        public EditStandortEditViewModel(List<FirmenAdressen> standorte, bool allowSelectStandort = true)
        {
            this.StandorteList = standorte;
            this.CanSelectStandort = allowSelectStandort;
        }

        public Boolean CanSelectStandort { get => (Boolean)GetValue(nameof(CanSelectStandort)); set => SetValue(value); }
        public int SelectedStandortId { get => (int)GetValue(nameof(SelectedStandortId)); set => SetValue(value); }
        public List<FirmenAdressen> StandorteList { get => (List<FirmenAdressen>)GetValue(nameof(StandorteList)); set => SetValue(value); }
        public String Bemerkungen { get => (string)GetValue(nameof(Bemerkungen)); set => SetValue(value); }
        /// <summary>
        /// Returning false turns off the base class's change tracking for this model.
        /// </summary>
        protected override Boolean ChangeTrackingEnabled => false;
    }
}
