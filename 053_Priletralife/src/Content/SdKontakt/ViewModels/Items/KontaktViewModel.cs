/*
 * Edits a contact's master data: remarks, legal form, company name, personal name, reference
 * numbers and, when present, the linked company record wrapped in a BetriebViewModel. Company name
 * and personal name are wrapped in view models whose change callbacks rebuild AnzeigenameItems, a
 * list of display-name suggestions built from both. The first suggestion fills Anzeigename when it
 * is blank. WriteValues copies plain fields only when they differ, the name parts only when they
 * report changes, and forwards to the company model; reference numbers are not written here.
 */
using Raldero.Components.Extensions;
using Priletra.life.Content.SdKontakt.Interface;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Content.SdKontakt.ViewModels.KontaktwegeHandler;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    public class KontaktViewModel : SingleDbDataItemViewModel<Kontakte>
    {
        public KontaktViewModel(Kontakte item) : base(item)
        {
        }

        /// <summary>
        /// Replaces the reference numbers with dbRefNum, then resets tracking so the replacement
        /// does not count as an edit.
        /// </summary>
        public KontaktViewModel(Kontakte item, IEnumerable<Referenznummern> dbRefNum) : base(item)
        {
            SetReferenznummern(dbRefNum);
            ResetChangeTracker();
        }

        public override bool SupportsTechDaten => true;

        #region Properties

        public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

        public string Anzeigename { get => GetValue<string>(); set => SetValue(value); }

        public Raldero.Enums.Gesellschaftsform? Gesellschaftsform { get => GetValue<Raldero.Enums.Gesellschaftsform?>(); set => SetValue(value); }

        public Raldero.Enums.BildungOrganisationsform? BildungOrganisationsform { get => GetValue<Raldero.Enums.BildungOrganisationsform?>(); set => SetValue(value); }

        public FirmennameTypeViewModel Firmenname { get => GetValue<FirmennameTypeViewModel>(); set => SetValue(value); }

        public NameTypeViewModel Name { get => GetValue<NameTypeViewModel>(); set => SetValue(value); }

        public ObservableCollection<ReferenznummerViewModel> Referenznummern { get => GetValue<ObservableCollection<ReferenznummerViewModel>>(); set => SetValue(value); }

        public List<long> DeletedRefNumIds { get => GetValue<List<long>>(); set => SetValue(value); }

        public BetriebViewModel Betrieb { get => GetValue<BetriebViewModel>(); set => SetValue(value); }

        public ObservableCollection<string> AnzeigenameItems { get => GetValue<ObservableCollection<string>>(); set => SetValue(value); }

        public System.Windows.Visibility BetriebSectionVisibility { get => GetValue<System.Windows.Visibility>(); set => SetValue(value); }

        #endregion Properties

        #region Methods

        public override void ReadValues(Kontakte item)
        {
            Bemerkungen = item.Bemerkungen;
            Anzeigename = item.Anzeigename;
            Gesellschaftsform = item.Gesellschaftsform;
            BildungOrganisationsform = item.BildungOrganisationsform;
            // Both name models must exist before UpdateAnzeigenameItems runs below, because it
            // reads their parts without null checks.
            Firmenname = new FirmennameTypeViewModel(item.Firmenname, OnNameChanged);
            Name = new NameTypeViewModel(item.Name, x => OnNameChanged());
            SetReferenznummern(item.Referenznummern);
            // A null Betrieb makes WriteValues skip the company write and hides the company
            // section through the visibility set below.
            Betrieb = item.Betrieb != null ? new BetriebViewModel(item.Betrieb) : null;
            UpdateAnzeigenameItems();
            BetriebSectionVisibility = (Betrieb != null).ToVisibility();
            ResetChangeTracker();
        }

        public override void WriteValues(Kontakte item)
        {
            if (!Equals(Bemerkungen, item.Bemerkungen))
            {
                item.Bemerkungen = Bemerkungen;
            }

            if (!Equals(Anzeigename, item.Anzeigename))
            {
                item.Anzeigename = Anzeigename;
            }

            if (!Equals(Gesellschaftsform, item.Gesellschaftsform))
            {
                item.Gesellschaftsform = Gesellschaftsform;
            }

            if (!Equals(BildungOrganisationsform, item.BildungOrganisationsform))
            {
                item.BildungOrganisationsform = BildungOrganisationsform;
            }

            // Name parts are written only when their own models report changes, unlike the plain
            // fields above, which are compared value by value.
            if (Firmenname.HasChanges)
            {
                Firmenname.WriteValues(item.Firmenname);
            }

            if (Name.HasChanges)
            {
                Name.WriteValues(item.Name);
            }

            Betrieb?.WriteValues(item.Betrieb);

            ResetChangeTracker();
        }

        private void SetReferenznummern(IEnumerable<Referenznummern> dbRefNum)
        {
            Referenznummern = new(dbRefNum.Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.Kontakt)));
        }

        private void UpdateAnzeigenameItems()
        {
            // Builds suggestions in a fixed order, company forms first and then the person form.
            // With Name1 "N1", Name2 "N2", Vorname "V", Nachname "X" and no Titel, the list is
            // "N1", "N1 N2", "N1 (V X)", "X, V".
            ObservableCollection<string> items = [];

            if (!string.IsNullOrEmpty(Firmenname.Name1))
            {
                items.Add(Firmenname.Name1);

                if (!string.IsNullOrEmpty(Firmenname.Name2))
                {
                    items.Add(Firmenname.Name1 + " " + Firmenname.Name2);
                }

                if (!string.IsNullOrEmpty(Name.Nachname))
                {
                    // Only one combined company-and-person entry is added. Titel wins over
                    // Vorname, which wins over Anrede, and with none of them the company gets no
                    // combined entry.
                    if (!string.IsNullOrEmpty(Name.Titel))
                    {
                        items.Add($"{Firmenname.Name1} ({Name.Titel} {Name.Nachname})");
                    }
                    else if (!string.IsNullOrEmpty(Name.Vorname))
                    {
                        items.Add($"{Firmenname.Name1} ({Name.Vorname} {Name.Nachname})");
                    }
                    else if (!string.IsNullOrEmpty(Name.Anrede))
                    {
                        items.Add($"{Firmenname.Name1} ({Name.Anrede} {Name.Nachname})");
                    }
                }
            }

            if (!string.IsNullOrEmpty(Name.Nachname))
            {
                // A Titel goes in parentheses after the first name, or directly after the surname
                // when there is no first name.
                if (!string.IsNullOrEmpty(Name.Titel))
                {
                    if (!string.IsNullOrEmpty(Name.Vorname))
                    {
                        items.Add($"{Name.Nachname}, {Name.Vorname} ({Name.Titel})");
                    }
                    else
                    {
                        items.Add(Name.Nachname + ", " + Name.Titel);
                    }
                }
                else
                {
                    items.Add(!string.IsNullOrEmpty(Name.Vorname) ? Name.Nachname + ", " + Name.Vorname : Name.Nachname);
                }
            }

            AnzeigenameItems = items;

            // An Anzeigename already chosen is kept; only a blank or whitespace one is filled, and
            // with no suggestions at all it stays as it is.
            if (string.IsNullOrWhiteSpace(Anzeigename) && items.Count > 0)
            {
                Anzeigename = items[0];
            }
        }

        /// <summary>
        /// Every edit of a name part rebuilds the whole list, so a display name cleared by the user
        /// is refilled on the next name change.
        /// </summary>
        private void OnNameChanged()
        {
            UpdateAnzeigenameItems();
        }

        #endregion Methods
    }
}
