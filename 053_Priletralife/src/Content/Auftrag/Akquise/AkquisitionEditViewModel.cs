/*
 * Wraps an acquisition view model T for editing. The constructor decides which optional sections
 * are visible from which fields of T are filled, and copies the Betrieb name, the Betrieb id and
 * the Bedarfsträger id into properties of its own. Edits to these properties flow back into Data
 * through the change callbacks passed to SetValue, and BetriebId also drives whether contact
 * persons are shown. A new Bedarfsträger id clears Data.BedarfsträgerApId and reloads
 * BedarfsträgerKontaktId from the matching AuftraegeDebitoren row. Change tracking is switched
 * off, and CheckPermission hands an action to the permission manager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Components.UI;
using Priletra.life.Managers.Permissions;
using Priletra.life.data;
using System.Windows;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Auftrag.Akquise
{
    public class AkquisitionEditViewModel<T> : ViewModelBase where T : AkquisitionViewModel
    {
        public AkquisitionEditViewModel(T data)
        {
            Data = data;
            // Each optional section is shown only when its source field holds a value. For
            // example, a null Gesamtstunden or an empty StundenFörderbereich collapses that
            // section.
            GesamtstundenVisibility = data.Gesamtstunden == null ? Visibility.Collapsed : Visibility.Visible;
            StundenFörderbereichVisibility = string.IsNullOrEmpty(data.StundenFörderbereich) ? Visibility.Collapsed : Visibility.Visible;
            LageVerteilungStdVisibility = string.IsNullOrEmpty(data.LageVerteilungStd) ? Visibility.Collapsed : Visibility.Visible;
            BerufspraktischeInhalteVisibility = data.BerufspraktischeInhalte == null ? Visibility.Collapsed : Visibility.Visible;
            // SozPädBetreuung is also hidden for AkquisitionAsaflexViewModel data, even when it
            // has a value.
            SozPädBetreuungVisibility = data.SozPädBetreuung != null && !(data is AkquisitionAsaflexViewModel) ? Visibility.Visible : Visibility.Collapsed;

            // The Betrieb name is set before the id. If the id were set first, the name callback
            // could reset it to null.
            InitializeBetriebsfelder(data);

            // If this value differs from the unset default, OnBedarfsträgerIdChanged runs but
            // returns early because it equals Data.BedarfsträgerId, so the stored contact id on
            // Data is kept. The lookup below is started without awaiting it.
            BedarfsträgerId = Data.BedarfsträgerId;
            if (BedarfsträgerId.HasValue)
            {
                UpdateBedarfsträgerKontaktIdAsync();
            }
        }

        private void InitializeBetriebsfelder(T data)
        {
            BetriebEditValue = data.Betrieb;
            BetriebId = data.AusbBetriebId;
            UpdateAnsprechpartnerVisibility();
        }

        public T Data
        {
            get { return GetValue<T>(); }
            set { SetValue<T>(value); }
        }

        public Visibility GesamtstundenVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public Visibility StundenFörderbereichVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public Visibility LageVerteilungStdVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public Visibility BerufspraktischeInhalteVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public Visibility SozPädBetreuungVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public Visibility AnsprechpartnerVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue<Visibility>(value); }
        }

        public int? BetriebId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, BetriebIdChanged); }
        }

        public string BetriebText
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value, OnBetriebTextChanged); }
        }

        public string BetriebEditValue { get { return GetValue<string>(); } set { SetValue<string>(value, OnBetriebEditValueChanged); } }

        /// <summary>
        /// The callback fires only on a real change, so the reassignment below does not re-enter
        /// it.
        /// </summary>
        private void OnBetriebEditValueChanged()
        {
            var oldBetrieb = BetriebEditValue;
            
            // A name that differs from the stored one drops the link to a chosen Betrieb. For
            // example, with Data.Betrieb "A" and the new value "B", BetriebId becomes null, which
            // collapses the contact persons and clears Data.AusbBetriebId.
            if (!string.Equals(Data.Betrieb, BetriebEditValue))
            {
                BetriebId = null;
            }
            BetriebEditValue = oldBetrieb;
            Data.Betrieb = BetriebEditValue;
        }

        /// <summary>
        /// Without a selected Betrieb id, the text is reset to the edit value. With an id, the text
        /// becomes the stored Betrieb name on Data.
        /// </summary>
        private void OnBetriebTextChanged()
        {
            if (!BetriebId.HasValue)
            {
                BetriebText = BetriebEditValue;
            }
            else
            {
                Data.Betrieb = BetriebText;
            }
        }

        public int? BedarfsträgerId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, OnBedarfsträgerIdChanged); }
        }

        /// <summary>
        /// Returns early when the value already matches Data, as it does after the constructor.
        /// Otherwise it writes the id to Data and clears the contact id, which belonged to the
        /// previous Bedarfsträger. A non-null id then reloads BedarfsträgerKontaktId.
        /// </summary>
        private async void OnBedarfsträgerIdChanged()
        {
            if (object.Equals(BedarfsträgerId, Data.BedarfsträgerId))
            {
                return;
            }

            Data.BedarfsträgerId = BedarfsträgerId;
            Data.BedarfsträgerApId = null;
            if (BedarfsträgerId != null)
            {
                await UpdateBedarfsträgerKontaktIdAsync();
            }
        }

        public int BedarfsträgerKontaktId
        {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        /// <summary>
        /// Reads the AuftraegeDebitoren row whose ID equals BedarfsträgerId without tracking it and
        /// keeps its DebitorID. SingleAsync throws when no row matches or more than one does.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateBedarfsträgerKontaktIdAsync()
        {
            await using (var db = ConnectionManager.NewDataContext())
            {
                var debi = await db.AuftraegeDebitoren.AsNoTracking().Where(x => x.ID == BedarfsträgerId).SingleAsync();

                BedarfsträgerKontaktId = debi.DebitorID;
            }
        }

        /// <summary>
        /// Keeps the contact-person visibility and Data.AusbBetriebId in step with the selected
        /// Betrieb id.
        /// </summary>
        private void BetriebIdChanged()
        {
            UpdateAnsprechpartnerVisibility();
            Data.AusbBetriebId = BetriebId;
        }

        /// <summary>
        /// Contact persons are shown only while a Betrieb id is set. A free-text Betrieb name alone
        /// hides them.
        /// </summary>
        private void UpdateAnsprechpartnerVisibility()
        {
            if (BetriebId.HasValue)
            {
                AnsprechpartnerVisibility = Visibility.Visible;
            }
            else
            {
                AnsprechpartnerVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hands continueExecution to PermissionManager.ProtectCommand under a fixed permission
        /// identifier, with AkquisePage as both type arguments.
        /// </summary>
        public void CheckPermission(Action continueExecution)
        {
            PermissionManager.ProtectCommand<AkquisePage, AkquisePage>("A1974198-90B4-46C4-9EDD-96B0FF2CBA79",
               new Action(continueExecution), false);
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
