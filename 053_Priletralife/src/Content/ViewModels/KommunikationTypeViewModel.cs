/*
 * Edits the contact entries of a KommunikationType item (two phones, two mobiles, fax, two
 * e-mails, homepage and remarks) and keeps a Visibility value for each of the eight contact
 * fields, based on whether the field holds non-blank text. Each contact setter hands SetValue a
 * callback that recomputes its own Visibility, and SetVisibilities runs all eight at once.
 * ReadValues copies the item in, builds the first e-mail's tooltip, recomputes every Visibility
 * and resets the change tracker. WriteValues copies the edited values back through WriteValue and
 * resets the tracker again.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.ViewModels
{
    public class KommunikationTypeViewModel : SingleDataItemViewModel<KommunikationType>
    {
        /// <summary>
        /// Computes all eight Visibility values from the still unset fields, so they are defined
        /// before any item is read.
        /// </summary>
        public KommunikationTypeViewModel()
            : base()
        {
            SetVisibilities();
        }

        public KommunikationTypeViewModel(data.ValueTypeClasses.KommunikationType item)
            : base(item)
        {
        }

        #region Properties

        public string Telefon1
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateTelefon1Visibility);
        }

        public string Telefon2
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateTelefon2Visibility);
        }

        public string Mobil1
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateMobil1Visibility);
        }

        public string Mobil2
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateMobil2Visibility);
        }

        public string Telefax
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateTelefaxVisibility);
        }

        public string EMail1
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateEMail1Visibility);
        }

        public string EMail2
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateEMail2Visibility);
        }

        public string Homepage
        {
            get => GetValue<string>();
            set => SetValue(value, UpdateHomepageVisibility);
        }

        /// <summary>
        /// Only ReadValues assigns this in the class, so it holds the text built from EMail1 as
        /// read from the item, not from later edits.
        /// </summary>
        public string Email1ToolTip
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Unlike the contact fields, it has no Visibility property and no setter callback.
        /// </summary>
        public string Bemerkungen
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each Visibility property below is written by its matching Update method and is never
        /// copied to or from the item.
        /// </summary>
        public Visibility Telefon1Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility Telefon2Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility Mobil1Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility Mobil2Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility TelefaxVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility EMail1Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility EMail2Visibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public Visibility HomepageVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        #endregion Properties

        #region Methoden

        public override void ReadValues(KommunikationType item)
        {
            // With no item, the fields keep their current values; only the visibilities are
            // recomputed and the tracker is reset.
            if (item is null)
            {
                SetVisibilities();
                ResetChangeTracker();
                return;
            }
            Telefon1 = item.Telefon1;
            Telefon2 = item.Telefon2;
            Mobil1 = item.Mobil1;
            Mobil2 = item.Mobil2;
            Telefax = item.Telefax;
            EMail1 = item.EMail1;
            EMail2 = item.EMail2;
            Homepage = item.Homepage;
            Bemerkungen = item.Bemerkungen;
            // Built from the value just assigned; a null EMail1 yields the text with nothing
            // between "an" and "senden".
            Email1ToolTip = $"E-Mail an {EMail1} senden";
            // Recomputes all eight visibilities from the values just read, whichever setter
            // callbacks ran.
            SetVisibilities();
            // Reset last, so the values just read become the tracker's starting state.
            ResetChangeTracker();
        }

        public override void WriteValues(KommunikationType item)
        {
            // WriteValue receives the edited value, the item's current value and a setter for the
            // item. The item is read without a check, so a null item throws before anything is
            // written. The tooltip and visibilities are not written back.
            WriteValue(Telefon1, item.Telefon1, v => item.Telefon1 = v);
            WriteValue(Telefon2, item.Telefon2, v => item.Telefon2 = v);
            WriteValue(Mobil1, item.Mobil1, v => item.Mobil1 = v);
            WriteValue(Mobil2, item.Mobil2, v => item.Mobil2 = v);
            WriteValue(Telefax, item.Telefax, v => item.Telefax = v);
            WriteValue(EMail1, item.EMail1, v => item.EMail1 = v);
            WriteValue(EMail2, item.EMail2, v => item.EMail2 = v);
            WriteValue(Homepage, item.Homepage, v => item.Homepage = v);
            WriteValue(Bemerkungen, item.Bemerkungen, v => item.Bemerkungen = v);

            ResetChangeTracker();
        }

        private void UpdateTelefon1Visibility()
        {
            // A null, empty or whitespace-only number such as "  " makes IsNullOrWhiteSpace return
            // true, and that flag goes through ToVisibilityReverse; the other seven Update methods
            // follow the same pattern.
            Telefon1Visibility = string.IsNullOrWhiteSpace(Telefon1).ToVisibilityReverse();
        }

        private void UpdateTelefon2Visibility()
        {
            Telefon2Visibility = string.IsNullOrWhiteSpace(Telefon2).ToVisibilityReverse();
        }

        private void UpdateMobil1Visibility()
        {
            Mobil1Visibility = string.IsNullOrWhiteSpace(Mobil1).ToVisibilityReverse();
        }

        private void UpdateMobil2Visibility()
        {
            Mobil2Visibility = string.IsNullOrWhiteSpace(Mobil2).ToVisibilityReverse();
        }

        private void UpdateTelefaxVisibility()
        {
            TelefaxVisibility = string.IsNullOrWhiteSpace(Telefax).ToVisibilityReverse();
        }

        private void UpdateEMail1Visibility()
        {
            EMail1Visibility = string.IsNullOrWhiteSpace(EMail1).ToVisibilityReverse();
        }

        private void UpdateEMail2Visibility()
        {
            EMail2Visibility = string.IsNullOrWhiteSpace(EMail2).ToVisibilityReverse();
        }

        private void UpdateHomepageVisibility()
        {
            HomepageVisibility = string.IsNullOrWhiteSpace(Homepage).ToVisibilityReverse();
        }

        /// <summary>
        /// Called from the parameterless constructor and from both branches of ReadValues.
        /// </summary>
        private void SetVisibilities()
        {
            UpdateTelefon1Visibility();
            UpdateTelefon2Visibility();
            UpdateMobil1Visibility();
            UpdateMobil2Visibility();
            UpdateTelefaxVisibility();
            UpdateEMail1Visibility();
            UpdateEMail2Visibility();
            UpdateHomepageVisibility();
        }

        #endregion Methoden
    }
}
