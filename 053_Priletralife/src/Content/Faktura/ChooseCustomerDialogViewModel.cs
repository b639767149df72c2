/*
 * Lets a user pick the payer of an invoice: a debtor number, the company or person record behind
 * it, and one of that record's addresses. The constructor seeds the IDs, the number and the
 * address, then starts an unawaited load that settles the payer's origin and fills Adressen. After
 * that, the number and the ID drive each other through their change handlers. A typed number is
 * looked up to an ID, a set ID is looked up to a number, and either change reloads the addresses.
 * Changing the origin resets all three values.
 */
using System.Collections.ObjectModel;
using System.Runtime.Caching;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Types;

namespace Priletra.life.Content.Faktura
{
    public class ChooseCustomerDialogViewModel : ContentViewModel
    {
        #region Constructors

        /// <summary>
        /// FirmaId and PersonId are alternatives; when both are given, FirmaId wins for both the
        /// origin and DebitorID. Values are written straight to storage, without the change
        /// handlers that the property setters pass, so no lookups fire before Initialize runs.
        /// </summary>
        public ChooseCustomerDialogViewModel (int? FirmaId, int? PersonId, int? Addressid, int? DebitorNr)
        {
            this.FirmaId = FirmaId;
            this.PersonId = PersonId;

            if (DebitorNr != null)
            {
                SetValue(DebitorNr.ToString(), nameof(DebitorNr));
            }

            // The passed address ID is kept as the preselection. The first address load does not
            // clear it, so EvaluateSelectedAddress keeps it instead of picking the correspondence
            // address.
            SetValue(Addressid, nameof(DebitorAddressID));

            // Not awaited: the constructor returns before the origin and the addresses are loaded.
            Initialize();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// DetermineTrägerart must finish first, because the address query chooses between company
        /// and person tables based on DebitorHerkunft.
        /// </summary>
        private async void Initialize()
        {
            SetBusy("Debitordaten werden vorbereitet...");

            await DetermineTrägerart();

            if (FirmaId != null || PersonId != null)
            {
                // The ID is set without OnDebitorIDChanged, so the debtor number passed to the
                // constructor is not overwritten by a lookup.
                SetValue(FirmaId ?? PersonId.Value, nameof(DebitorID));
                // Called without clearing, so the address ID from the constructor survives this
                // first load.
                DetermineDebitorAdresses();
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<AdressenBase> Adressen { get; private set; } =
            new ObservableCollection<AdressenBase>();

        private int? FirmaId;
        private int? PersonId;


        #region DebitorAddressID

        public int? DebitorAddressID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        #endregion

        #region DebitorID

        public int? DebitorID
        {
            get => GetValue<int?>();
            set => SetValue(value, OnDebitorIDChanged);
        }

        /// <summary>
        /// With an ID, this fills in the matching number; without one, it blanks the number. Both
        /// paths reload the addresses and drop the selected address ID.
        /// </summary>
        private void OnDebitorIDChanged()
        {
            if (DebitorID.HasValue == true)
            {
                DetermineDebitorNumber();
                DetermineDebitorAdresses(true);
            }
            else
            {
                // Written directly so OnDebitorNrChanged does not run and loop back into
                // DebitorID.
                SetValue<string>(null, nameof(DebitorNr));
                RaisePropertyChanged(nameof(DebitorNr));
                DetermineDebitorAdresses(true);
            }
        }

        /// <summary>
        /// Empties Adressen. If an ID is set, it loads the non-deleted addresses of that company
        /// (for Mandant or Kontakt) or of that person (for any other origin), then picks a default
        /// address.
        /// </summary>
        private async void DetermineDebitorAdresses(bool ClearDebitorId = false)
        {
            if (ClearDebitorId)
            {
                SetValue<int?>(null, nameof(DebitorAddressID));
            }

            Adressen.Clear();


            if (DebitorID != null)
            {
                using var db = ConnectionManager.NewDataContext(nameof(ChooseCustomerDialogViewModel) + "::" + nameof(DetermineDebitorID));

                IEnumerable<AdressenBase>? Adressen;
                if (DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Mandant || DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Kontakt)
                {
                    Adressen = await db.FirmenAdressen.Where(
                        x => x.FirmaId == DebitorID!.Value && !x.TechDaten.Geloescht).ToArrayAsync();
                }
                else
                {
                    Adressen = await db.PersonenAdressen
                        .Where(x => x.PersonID == DebitorID!.Value && !x.TechDaten.Geloescht)
                        .ToArrayAsync();
                }

                foreach (var Adresse in Adressen)
                {
                    this.Adressen.Add(Adresse);
                }

                EvaluateSelectedAddress();
            }
        }

        private void EvaluateSelectedAddress()
        {
            // Default-Selection: Korrespondenzanschrift
            if (DebitorAddressID == null)
            {
                // Takes the first correspondence address; stays null if the payer has none or
                // Adressen is empty.
                DebitorAddressID = Adressen.Where(x => x.IstKorrespondenzanschrift == true).Select(x => (int?)x.ID).FirstOrDefault();
            }
        }

        #endregion

        #region DebitorHerkunft

        public RessourcenTrägerarten DebitorHerkunft
        {
            get => GetValue<RessourcenTrägerarten>();
            set => SetValue(value, OnDebitorHerkunftChanged);
        }

        /// <summary>
        /// A new origin invalidates the number, the ID and the addresses, because the same number
        /// or ID now refers to a different table.
        /// </summary>
        private void OnDebitorHerkunftChanged()
        {
            Clear();
            RaisePropertyChanged(nameof(DebitorTextboxContentMode));
        }
        #endregion

        #region DebitorNr

        public string DebitorNr
        {
            get => GetValue<string>();
            set => SetValue(value, OnDebitorNrChanged);
        }

        /// <summary>
        /// A null or empty number clears the ID and the addresses; a non-empty one is resolved to
        /// an ID.
        /// </summary>
        private void OnDebitorNrChanged()
        {
            if (string.IsNullOrEmpty(DebitorNr) == false)
            {
                DetermineDebitorID();
            }
            else
            {
                SetValue<int?>(null, nameof(DebitorID));
                RaisePropertiesChanged(nameof(DebitorID));
                DetermineDebitorAdresses(true);
            }
        }

        /// <summary>
        /// Finds the non-deleted reference number of the debtor-number kind whose value equals
        /// DebitorNr, and reads its company or person column depending on the origin.
        /// SingleOrDefaultAsync yields null when nothing matches and throws when more than one row
        /// matches.
        /// </summary>
        private async void DetermineDebitorID()
        {
            int DebitorArt = (int)RefNrArten.DebitorNr;

            int? InternDebitorID = null;


            using var db = ConnectionManager.NewDataContext(nameof(ChooseCustomerDialogViewModel) + "::" + nameof(DetermineDebitorID));

            var BasisAbfrage = db.Referenznummern
                .Where(x => x.Wert == DebitorNr && x.Art.EnumID == DebitorArt && x.TechDaten.Geloescht == false);

            if (DebitorHerkunft == RessourcenTrägerarten.Mandant || DebitorHerkunft == RessourcenTrägerarten.Kontakt)
            {
                InternDebitorID = await BasisAbfrage
                        .Select(x => x.FirmaID)
                        .SingleOrDefaultAsync();
            }
            else
            {
                InternDebitorID = await BasisAbfrage
                        .Select(x => x.PersonID)
                        .SingleOrDefaultAsync();
            }

            // Set directly to avoid OnDebitorIDChanged, which would look the number up again and
            // overwrite what the user typed.
            SetValue(InternDebitorID, nameof(DebitorID));
            RaisePropertiesChanged(nameof(DebitorID));

            DetermineDebitorAdresses(true);
        }

        /// <summary>
        /// The reverse of DetermineDebitorID: it reads the value of the debtor-number reference for
        /// the current company or person ID, with the same origin split.
        /// </summary>
        private async void DetermineDebitorNumber()
        {
            int DebitorArt = (int)RefNrArten.DebitorNr;

            string? InternDebitorNr = null;

            using var db = ConnectionManager.NewDataContext(nameof(ChooseCustomerDialogViewModel) + "::" + nameof(DetermineDebitorNumber));

            var BasisAbfrage = db.Referenznummern
                .Where(x => x.Art.EnumID == DebitorArt && x.TechDaten.Geloescht == false);

            if (DebitorHerkunft == RessourcenTrägerarten.Mandant || DebitorHerkunft == RessourcenTrägerarten.Kontakt)
            {
                InternDebitorNr = await BasisAbfrage.Where(x => x.FirmaID == this.DebitorID!.Value)
                    .Select(x => x.Wert)
                    .SingleOrDefaultAsync();
            }
            else
            {
                InternDebitorNr = await BasisAbfrage.Where(x => x.PersonID == this.DebitorID!.Value)
                    .Select(x => x.Wert)
                    .SingleOrDefaultAsync();
            }

            if (DebitorHerkunft == RessourcenTrägerarten.Mitglied && string.IsNullOrEmpty(InternDebitorNr) == true)
            {
                // Für ein Mitglied konnte keine Nummer gefunden werden, also prüfen wir, ob das Mitglied (und nicht der Kunde)
                // eine Nummer hat. Falls nicht, suchen wir eine Nummer anhand der MitgliedsID raus.

                var Membership = await db.Mitgliedschaften.Where(
                    x => x.IstAktiv && x.MitgliedPersonID.HasValue && x.MitgliedPersonID.Value == DebitorID!.Value).FirstOrDefaultAsync();
                if (Membership != null)
                {
                    // For example, a membership with ID 57 and a threshold of 10000 gives "10057".
                    // With no active membership, the number stays null.
                    InternDebitorNr = (Membership.ID + Options.MitgliedDebitorGenerationThreshold).ToString();
                }
            }

            SetValue(InternDebitorNr, nameof(DebitorNr));
            RaisePropertiesChanged(nameof(DebitorNr));
        }

        /// <summary>
        /// Defaults to Kontakt, and a FirmaId equal to IdentityManager.ClientId means Mandant. For
        /// a PersonId, the person row is loaded with SingleAsync, which throws if it is missing,
        /// and its runtime subtype picks the origin. A person of none of the checked subtypes stays
        /// Kontakt.
        /// </summary>
        public async Task DetermineTrägerart()
        {
            RessourcenTrägerarten Art = RessourcenTrägerarten.Kontakt;
            if (FirmaId != null)
            {
                if (FirmaId == IdentityManager.ClientId)
                {
                    Art = RessourcenTrägerarten.Mandant;
                }
                else
                {
                    Art = RessourcenTrägerarten.Kontakt;
                }
            }
            else if (PersonId != null)
            {
                using var db = ConnectionManager.NewDataContext(nameof(ChooseCustomerDialogViewModel) + "::" + nameof(DetermineTrägerart));

                var Person = await db.PersonenBase.SingleAsync(x => x.ID == PersonId.Value);

                if (Person is Teilnehmer)
                {
                    Art = RessourcenTrägerarten.Teilnehmer;
                }
                else if (Person is Mitarbeiter)
                {
                    Art = RessourcenTrägerarten.Mitarbeiter;
                }
                else if (Person is Fälle)
                {
                    Art = RessourcenTrägerarten.Fall;
                }
                else if (Person is Mitglieder)
                {
                    Art = RessourcenTrägerarten.Mitglied;
                }
            }

            // Written directly so OnDebitorHerkunftChanged, which would clear the constructor's
            // values, does not run.
            SetValue(Art, nameof(DebitorHerkunft));
            RaisePropertiesChanged(nameof(DebitorHerkunft), nameof(DebitorTextboxContentMode));
        }

        #endregion

        #region DebitorTextboxContentMode

        public string? DebitorTextboxContentMode
        {
            get => GetTextboxConentMode();
        }

        /// <summary>
        /// Maps each handled origin to its enum name, except Mitglied, which gives the plural
        /// "Mitglieder"; any other value gives null.
        /// </summary>
        private string? GetTextboxConentMode()
        {
            switch (DebitorHerkunft)
            {
                case RessourcenTrägerarten.Mandant:
                    return nameof(RessourcenTrägerarten.Mandant);
                case RessourcenTrägerarten.Kontakt:
                    return nameof(RessourcenTrägerarten.Kontakt);
                case RessourcenTrägerarten.Mitarbeiter:
                    return nameof(RessourcenTrägerarten.Mitarbeiter);
                case RessourcenTrägerarten.Fall:
                    return nameof(RessourcenTrägerarten.Fall);
                case RessourcenTrägerarten.Teilnehmer:
                    return nameof(RessourcenTrägerarten.Teilnehmer);
                case RessourcenTrägerarten.Mitglied:
                    return "Mitglieder";
            }

            return null;
        }

        #endregion

        /// <summary>
        /// For Mandant, the ID is assigned through the setter, so OnDebitorIDChanged looks up the
        /// client's number and addresses. For other origins, everything stays empty until the user
        /// enters a number.
        /// </summary>
        private void Clear()
        {
            this.SetValue<string>(null, nameof(DebitorNr));
            if (DebitorHerkunft == RessourcenTrägerarten.Mandant)
            {
                DebitorID = IdentityManager.ClientId;
            }
            else
            {
                this.SetValue<int?>(null, nameof(DebitorID));
            }

            this.Adressen.Clear();
            this.SetValue<int?>(null, nameof(DebitorAddressID));
            this.RaisePropertiesChanged(nameof(DebitorNr), nameof(DebitorID), nameof(DebitorAddressID));
        }

        #endregion
    }
}
