/*
 * Backs the dialog that edits a Veranstaltung for one Kursnet course type. The full constructor
 * stores the event, course type and venues. It then builds the Unterrichtsform list and its
 * categories, derives ZeitraumUndefiniert from the event's dates, copies the language and funding
 * selections, and filters the state funding types by the venue's federal state. Most properties
 * read and write straight through to Veranstaltung. Setting the period to undefined, or choosing
 * the Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA form, clears an existing Zeitraum only
 * after the user confirms through Msg. That form also forces the period to undefined and makes it
 * read-only.
 */
using EnumMemberInfo = Raldero.Components.Miscellaneous.EnumMemberInfo;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Priletra.life.data;
using Priletra.life.Infrastructure.UI.Forms;
using Priletra.life.Infrastructure.UI.URIs;
using Priletra.life.Types.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core.Filtering.Editor;
using DevExpress.Mvvm;
using Raldero.Infrastructure.Collection;
using Priletra.life.Code;
using DevExpress.XtraRichEdit.Model;
using Priletra.life.Infrastructure.UI;
using Raldero.Infrastructure.Factories;
using Raldero.Components.Commands;
using DevExpress.Xpf.Ribbon;
using Raldero.Components.Dialogs;
using DevExpress.Diagram.Core;
using Priletra.life.Code.Dialogs;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.ComponentModel;
using Priletra.life.Code.Controls;
using Priletra.life.Resources;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Interfaces.Ref.Entities;
using Priletra.life.Infrastructure.UI.URLs;
using Priletra.life.Rest.UI;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using Priletra.life.Types.Grunddaten;
using Priletra.openQcat.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Zusammenfassung für VeranstaltungEditViewModel.
    /// </summary>
    public partial class VeranstaltungEditViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Name-sorted enum sources, set only in the parameterless constructor; the full
        /// constructor chains to it, so both exist before the Evaluate methods read them.
        /// </summary>
        readonly EnumItemsSource UnterrichtsformEnumItemsSource;
        readonly EnumItemsSource FörderartenLandEnumItemsSource;

        private IEnumerable<KursnetUnterrichtsformKategorieViewModel> _UnterrichtsformKategorien;
        private KursnetUnterrichtsformKategorieViewModel _UnterrichtsformKategorie;

        #endregion

        #region C'Tors

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// One fixed collection: EvaluateUnterrichtsformen clears and refills it in place, so
        /// anything bound to Unterrichtsformen keeps the same instance.
        /// </summary>
        readonly ObservableCollection<EnumMemberInfo> _Unterrichtsformen = new ObservableCollection<EnumMemberInfo>();

        public VeranstaltungEditViewModel() : base()
        {
            UnterrichtsformEnumItemsSource = new EnumItemsSource() { EnumType = typeof(Unterrichtsform), SortMode = EnumItemsSortModes.SortByName };
            FörderartenLandEnumItemsSource = new EnumItemsSource() { EnumType = typeof(FörderartenLand), SortMode = EnumItemsSortModes.SortByName };
        }

        public VeranstaltungEditViewModel(
            VeranstaltungViewModel Veranstaltung, 
            KursnetKurstypen Kurstyp, 
            IEnumerable<FirmenAdressen> Veranstaltungsorte) : this()
        {
            // Veranstaltung and Kurstyp must be set before EvaluateUnterrichtsformen and
            // EvaluateZeitraumUndefined, which read them; Veranstaltungsorte must be set before
            // EvaluateFörderartenLand.
            this.Veranstaltung = Veranstaltung;
            this.Kurstyp = Kurstyp;
            this.Veranstaltungsorte = Veranstaltungsorte;

            this.EvaluateUnterrichtsformen();
            this.EvaluateZeitraumUndefined();

            // ToList builds new lists, so adding to or removing from these leaves the Properties
            // collections as they were; OfType<object> also drops null entries.
            this.Unterrichtssprachen = Veranstaltung.Properties.Unterrichtssprachen.OfType<object>().ToList();
            this.FörderartBund = Veranstaltung.Properties.FoerderartenBund.OfType<object>().ToList();
            this.FörderartLand = Veranstaltung.Properties.FoerderartenLand.OfType<object>().ToList();

            this.EvaluateFörderartenLand();
        }

        #endregion

        #region Public and extended Properties

        public VeranstaltungViewModel Veranstaltung { get; set; }

        public IEnumerable<FirmenAdressen> Veranstaltungsorte { get; set; }

        public KursnetKurstypen Kurstyp { get; set; }

        public ObservableCollection<EnumMemberInfo> Unterrichtsformen
        {
            get { return _Unterrichtsformen; }
        }

        public List<object> Unterrichtssprachen { get; set; }

        public List<object> FörderartBund { get; set; }
        public List<object> FörderartLand { get; set; }

        public EnumMemberInfo[] FilteredFörderartenLand
        {
            get
            {
                return GetValue<EnumMemberInfo[]>();
            }
            set
            {
                SetValue<EnumMemberInfo[]>(value);
            }
        }

        public int? VeranstaltungsortId
        {
            get { return this.Veranstaltung.VeranstaltungsortID; }
            set
            {
                // Writes through to Veranstaltung, then re-filters the state funding types,
                // because the types offered depend on the federal state of the chosen venue.
                this.Veranstaltung.VeranstaltungsortID = value;
                this.Changed("VeranstaltungsortId");

                this.EvaluateFörderartenLand();
            }
        }

        private EnumMemberInfo[] GetEnumInfos(params FörderartenLand[] arten)
        {
            // Keeps the members of the name-sorted source whose Id is one of arten, so the result
            // follows the source's order and not the order of arten; an empty arten gives an empty
            // array.
            return ((IEnumerable<EnumMemberInfo>)FörderartenLandEnumItemsSource.ProvideValue(null)).Where((x) => arten.Contains((FörderartenLand)x.Id)).ToArray();
        }

        /// <summary>
        /// Offers the state funding types of the venue's federal state: the members whose name ends
        /// with the state's key (NRW for NW); none while the venue has no state.
        /// </summary>
        private void EvaluateFörderartenLand()
        {
            // The key is null when there are no venues, when no venue has the current id, or when
            // the venue has no Bundesland. Example: with key NW, a member whose name ends in NRW
            // ends in NW after the replacement and is kept.
            var key = Veranstaltungsorte?.FirstOrDefault(x => x.ID == VeranstaltungsortId)?.Bundesland?.Schlüssel;
            FilteredFörderartenLand = GetEnumInfos(Enum.GetValues<FörderartenLand>()
                .Where(x => !string.IsNullOrEmpty(key) && x.ToString().Replace("NRW", "NW").EndsWith(key)).ToArray());
        }

        public IEnumerable<KursnetUnterrichtsformKategorieViewModel> UnterrichtsformKategorien
        {
            get { return _UnterrichtsformKategorien; }
        }

        public Visibility SpecificUnterrichtsformNameVisibility
        {
            // Visible only for the three hybrid forms and IndividuelAngepassteTeilnahme;
            // OnUnterrichtsformChanged raises the change for this property.
            get { return (Unterrichtsform == Unterrichtsform.HybridAnwesendAnKurseinrLvaOnline
                || Unterrichtsform == Unterrichtsform.HybridOnlineImZeitgleichenAblaufBisEinschließAnwesenheitAnKurseinrLva
                || Unterrichtsform == Unterrichtsform.HybridMischformAnwesenheitAnKurseinrLvaOnline
                || Unterrichtsform == Unterrichtsform.IndividuelAngepassteTeilnahme).ToVisibility(); }
        }

        #endregion
        #region private Methods

        private void EvaluateUnterrichtsformen()
        {
            Unterrichtsformen.Clear();

            foreach (var x in (IEnumerable<EnumMemberInfo>)UnterrichtsformEnumItemsSource.ProvideValue(null))
            {
                // A member qualifies when one of its KurstypGroupAttribute entries names the
                // current Kurstyp, so the list depends on the course type set in the constructor.
                if (((Unterrichtsform)x.Id).GetAttributes<KurstypGroupAttribute>()
                    .Where(x => x.Kurstyp == Kurstyp).SingleOrDefault() != null
                    || (Bildungsart)x.Id == Bildungsart.KeineZuordnung)
                {
                    Unterrichtsformen.Add(x);
                }
            }

            // Members without a GroupName belong to no category. The rest form one category per
            // distinct GroupName, in the order the names first appear in the sorted list, so each
            // category has at least one item.
            _UnterrichtsformKategorien = Unterrichtsformen.Where(x => !string.IsNullOrEmpty(x.GroupName)).GroupBy(x => x.GroupName, x => x).Select(x => new KursnetUnterrichtsformKategorieViewModel(x.Key, x)).ToArray();

            // Picks the category that holds the event's current form, or null when that form is
            // ungrouped. Assigning through the property runs OnUnterrichtsformKategorieChanged,
            // which keeps the current form here.
            UnterrichtsformKategorie = UnterrichtsformKategorien.Where(x => x.Items.Any(y => (Unterrichtsform)y.Id == this.Veranstaltung.Unterrichtsform)).FirstOrDefault();
        }

        public bool ZeitraumUndefiniert
        {
            get
            {
                return GetValue<bool>(nameof(ZeitraumUndefiniert));
            }
            set
            {
                // The confirmation runs first; if the user declines, neither the stored flag nor
                // the Zeitraum changes.
                if (OnZeitraumUndefiniertChanging())
                {
                    SetValue<bool>(value, nameof(ZeitraumUndefiniert));
                    OnZeitraumUndefiniertChanged();
                }
            }
        }

        private void OnZeitraumUndefiniertChanged()
        {
            if (ZeitraumUndefiniert)
            {
                // Only switching to undefined clears the dates: any Von or Bis is dropped by
                // replacing Zeitraum with a new ZeitraumType. The visibility is refreshed in both
                // directions.
                if (this.Veranstaltung.Zeitraum.Von.HasValue 
                    || this.Veranstaltung.Zeitraum.Bis.HasValue)
                {
                    this.Veranstaltung.Zeitraum = new ZeitraumType();
                }
            }
            this.RaisePropertyChanged(nameof(ZeitrahmenVisibility));
        }

        bool OnZeitraumUndefiniertChanging()
        {
            // Asks only when a Von or Bis date exists, with Yes as the default answer; with no
            // dates the change goes through without a prompt.
            if (this.Veranstaltung.Zeitraum.Von.HasValue || this.Veranstaltung.Zeitraum.Bis.HasValue)
            {
                return Msg.Show("Veranstaltungstermin bearbeiten", "Zeitraum vorhanden",
                    "Es wurde bereits ein Zeitraum angegeben.<br/><br/>Der Zeitraum wird bei der Angabe \"auf Anfrage\" entfernt.<br/><br/>Wollen Sie fortfahren?",
                    MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes;
            }
            return true;
        }

        private void EvaluateZeitraumUndefined()
        {
            // Stores the flag through SetValue rather than the property, so no confirmation
            // appears while the dialog is built. Example: Von set and Bis empty gives false; both
            // empty gives true.
            this.SetValue(this.Veranstaltung.Zeitraum.Von.HasValue == false && this.Veranstaltung.Zeitraum.Bis.HasValue == false, nameof(ZeitraumUndefiniert));
            this.RaisePropertyChanged(nameof(ZeitrahmenVisibility));
        }

        public Visibility ZeitrahmenVisibility
        {
            get
            {
                return ZeitraumUndefiniert.ToVisibility();
            }
        }

        public string SpecificUnterrichtsformName
        {
            get
            {
                // Reads and writes Veranstaltung directly; the field is shown only while
                // SpecificUnterrichtsformNameVisibility allows it.
                return Veranstaltung.SpecificUnterrichtsformName;
            }
            set
            {
                Veranstaltung.SpecificUnterrichtsformName = value;
                this.RaisePropertyChanged(nameof(SpecificUnterrichtsformName));
            }
        }

        public KursnetUnterrichtsformKategorieViewModel UnterrichtsformKategorie
        {
            get { return _UnterrichtsformKategorie; }
            set
            {
                _UnterrichtsformKategorie = value;
                OnUnterrichtsformKategorieChanged();
            }
        }

        private void OnUnterrichtsformKategorieChanged()
        {
            // When the new category lacks the current form, its first item is assigned through the
            // Unterrichtsform setter, which can prompt. If the user declines there, the form stays
            // outside the chosen category. A null category changes nothing.
            if (UnterrichtsformKategorie != null && !UnterrichtsformKategorie.Items.Any((y) => (Unterrichtsform)y.Id == Unterrichtsform))
            {
                this.Unterrichtsform = (Unterrichtsform)UnterrichtsformKategorie.Items.First().Id;
            }
            RaisePropertyChanged(nameof(UnterrichtsformKategorie));
        }

        public Unterrichtsform Unterrichtsform
        {
            get { return Veranstaltung.Unterrichtsform; }
            set
            {
                // A false result from OnUnterrichtsformChanging leaves Veranstaltung unchanged and
                // raises no notifications.
                if (OnUnterrichtsformChanging(value))
                {
                    Veranstaltung.Unterrichtsform = value;
                    OnUnterrichtsformChanged();
                }
            }
        }

        void OnUnterrichtsformChanged()
        {
            RaisePropertyChanged(nameof(Unterrichtsform));
            // Raised by a string, so renaming ZeitraumIsReadOnly needs this literal changed as
            // well.
            this.RaisePropertyChanged("ZeitraumIsReadOnly");
            this.RaisePropertyChanged(nameof(SpecificUnterrichtsformNameVisibility));
        }

        bool OnUnterrichtsformChanging(Unterrichtsform NewValue)
        {
            // Only Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA has a rule; every other
            // form is accepted as it is. Example: choosing that form while Von is set prompts the
            // user. Yes clears Zeitraum, sets the undefined flag and accepts the form; No rejects
            // it.
            if(NewValue == Unterrichtsform.Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA)
            {
                if(this.Veranstaltung.Zeitraum.Bis.HasValue || this.Veranstaltung.Zeitraum.Von.HasValue)
                {
                    if(Msg.Show("Veranstaltungstermin bearbeiten", "Zeitraumangabe nicht zulässig",
                        "Die gewählte Unterrichtsform lässt keinen festen Zeitraum der Veranstaltung zu. Zum Fortsetzen des Vorgangs muss \"auf Anfrage\" angegeben werden." 
                        + "<br/><br/>Soll der angegebene Zeitraum entfernt werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) != MsgResult.Yes)
                    {
                        return false;
                    }
                    this.Veranstaltung.Zeitraum = new ZeitraumType();
                    // SetValue is used instead of the ZeitraumUndefiniert setter, so the user is
                    // not asked a second time.
                    SetValue(true, nameof(ZeitraumUndefiniert));
                    RaisePropertyChanged(nameof(ZeitrahmenVisibility));
                    return true;
                }
                else if(!ZeitraumUndefiniert)
                {
                    // No dates exist but the flag is false, so the flag is set to true without
                    // asking, since there is nothing to remove.
                    SetValue(true, nameof(ZeitraumUndefiniert));
                    RaisePropertyChanged(nameof(ZeitrahmenVisibility));
                    return true;
                }
                return true;
            }
            return true;
        }

        public bool ZeitraumIsReadOnly
        {
            get
            {
                // Read-only exactly while the form is
                // Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA, the form that allows no
                // fixed period.
                return Unterrichtsform == Unterrichtsform.Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA;
            }
        }
        #endregion
    }
}
