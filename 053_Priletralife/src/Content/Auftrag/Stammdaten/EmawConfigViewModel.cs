/*
 * Gathers an order's EMAW settings into one change-tracked view model, built entirely in the
 * constructor. The stored numbers become EmawNoItemViewModel entries inside an EmawNoViewModel.
 * The send flags and Verfahrenszweig come from the EmawDaten row and fall back to false or null
 * when it is missing.
 */
using Priletra.connect.core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Base.Administration;
using Priletra.Resources;
using Priletra.Setup.UI;
using System;
using System.Linq;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class EmawConfigViewModel : ViewModelBase
    {
        public EmawConfigViewModel(ConfigurationViewModel AuftragConfig, AuftraegeEmawDaten EmawDaten, AuftraegeEmawNummern[] EmawNummern)
        {
            // A null number array yields an empty collection. Items are created with a null parent
            // because the collection they belong to does not exist yet, and the loop then points
            // each one at Numbers.
            Numbers = new EmawNoViewModel(AuftragConfig, EmawNummern?.Select(x => new EmawNoItemViewModel(null, x)).ToArray() ?? Array.Empty<EmawNoItemViewModel>());
            foreach (var entry in Numbers)
            {
                entry.SetParent(Numbers);
            }
            AutoSendAW = EmawDaten?.AutoSendAW ?? false;
            AutoSendFZ = EmawDaten?.AutoSendFZ ?? false;
            Verfahrenszweig = EmawDaten?.Verfahrenszweig;
            // EMAW is active if either source says so. EmawDaten null with AuftragConfig.EmawAktiv
            // true gives true, and both null gives false.
            EmawAktiv = EmawDaten?.EmawAktiv == true || AuftragConfig?.EmawAktiv == true;
        }

        public EmawNoViewModel Numbers
        {
            get => this.GetValue<EmawNoViewModel>();
            private set => this.SetValue<EmawNoViewModel>(value);
        }

        public bool AutoSendAW
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool AutoSendFZ
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool EmawAktiv
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Verfahrenszweig
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => true;
    }
}
