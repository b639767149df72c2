/*
 * Holds the header data of an LBR form: sender, contact details, carrier, participant, measure
 * data, period and code lists. Values are stored through the base class's GetValue and SetValue.
 * Some setters also raise notifications for read-only properties derived from them, namely
 * SenderId, ShowTätigkeitWarnung and MustCombine. CombineLeistungen is forced to true once
 * LbrCodes reaches LbrWrapper.MaxLbrCodes, and change tracking is disabled.
 */
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns an empty string instead of null when no institution is set.
        /// </summary>
        public string SenderId => this.Institution ?? "";

        /// <summary>
        /// Read from MainModule.ActMandant on every access instead of being stored.
        /// </summary>
        public string Absender => MainModule.ActMandant.Firmenname.ToString(" ");

        public string Institution
        {
            get => GetValue<string>();
            // The callback notifies SenderId, which is derived from this value.
            set => SetValue(value, () => RaisePropertyChanged(nameof(SenderId)));
        } 
        
        public string AnsprechpartnerTelefon
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string AnsprechpartnerFax
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string AnsprechpartnerEMail
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Enums.RvTrägerType RvTräger
        {
            get => GetValue<Enums.RvTrägerType>();
            set => SetValue(value);
        }

        public TätigkeitType Tätigkeit
        {
            get => GetValue<TätigkeitType>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(ShowTätigkeitWarnung)));
        }

        public bool ShowTätigkeitWarnung
        {
            // True only when a Schlüssel exists and does not end in "99"; for example, "0101"
            // gives true, while "0199" or null give false.
            get => !(Tätigkeit.Schlüssel?.EndsWith("99") ?? true);
        }

        public NameTypeViewModel TnName
        {
            get => GetValue<NameTypeViewModel>();
            set => SetValue(value);
        }

        public string TnVersicherungsnummer
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string ATAD
        {
            get => GetValue<string>();
            set => SetValue(value);
        } 
        
        public string MSNR
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string MSSC
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Enums.LeistungsdurchführungType DF
        {
            get => GetValue<Enums.LeistungsdurchführungType>();
            set => SetValue(value);
        }

        public Enums.ErgebnisLeistungType EW
        {
            get => GetValue<Enums.ErgebnisLeistungType>();
            set => SetValue(value);
        }

        public ZeitraumTypeViewModel Zeitraum
        {
            get => GetValue<ZeitraumTypeViewModel>();
            set => SetValue(value);
        }

        public bool CombineLeistungen
        {
            // Reads true whenever MustCombine holds, whatever value is stored.
            get => GetValue<bool>() || MustCombine;
            // Stores true while MustCombine holds, so clearing the flag then has no effect.
            set => SetValue(value || MustCombine, () => RaisePropertyChanged(nameof(MustCombine)));
        }

        public bool MustCombine
        {
            // With MaxLbrCodes at 100, a null array counts as 0, and 100 or more codes force
            // combining.
            get => (this.LbrCodes?.Length ?? 0) >= LbrWrapper.MaxLbrCodes;
        }

        public LbrCodeModel[] LbrCodes
        {
            get => GetValue<LbrCodeModel[]>();
            set => SetValue(value);
        }

        public LbrCodeModel[] CombinedLbrCodes
        {
            get => GetValue<LbrCodeModel[]>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;

    }
}
