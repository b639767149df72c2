/*
 * Maps a BerufsdatenWerdegang entity to and from bindable properties. It builds on
 * BerufsdatenViewModelBase, whose ID, Bemerkungen, Zeitraum, TechDaten, Bezeichnung and
 * BerufsdatenTeilnehmerID it uses. Setting Tätigkeit, BetriebID or AnsprechpartnerBetriebID fires
 * a callback that recomputes Bezeichnung or one of three Visibility properties. SetDefaultValues
 * runs all four refreshes once. ReadValues loads the entity, including wrappers for the linked
 * company and contact person, and WriteValues copies differing values back. Both end by resetting
 * change tracking.
 */
using Raldero.Components.Extensions;

using Priletra.life.data.ValueTypeClasses;

using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// Das BerufsdatenWerdegangViewModel ist eine tiefgehende Wrapperklasse für BerufsdatenWerdegang Datenbankobjekte
    /// Für die Datenbankobjekte werden Verfügbarkeitsregeln, Gültigkeitsregeln implementiert
    /// </summary>
    public class BerufsdatenWerdegangViewModel : BerufsdatenViewModelBase<data.EntityClasses.BerufsdatenWerdegang>
    {
        public BerufsdatenWerdegangViewModel() : base() { }


        public BerufsdatenWerdegangViewModel(data.EntityClasses.BerufsdatenWerdegang DbItem) : base(DbItem) { }

        /// <summary>
        /// Art der Tätigkeit
        /// </summary>
        public int Tätigkeitsart
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Id des Ansprechpartners im Betrieb oder der Bildungsstätte
        /// </summary>
        public int? AnsprechpartnerBetriebID
        {
            get { return GetValue<int?>(); }
            // Changing the ID refreshes only the visibility. In this class, the
            // AnsprechpartnerBetrieb wrapper is set by ReadValues alone, so it is not rebuilt
            // here.
            set { SetValue(value, OnAnsprechpartnerBetriebIDChanged); }
        }

        /// <summary>
        /// Id des Betriebs oder der Bildungsstätte
        /// </summary>
        public int? BetriebID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value, OnBetriebIDChanged); }
        }

        /// <summary>
        /// Tätigkeit (z.B. Austragung von Werbezeitschriften im Bereich....)
        /// </summary>
        public string Tätigkeit
        {
            get { return GetValue<string>(); }
            // A change here updates both Bezeichnung and TätigkeitVisibility.
            set { SetValue(value, OnTätigkeitChanged); }
        }



        /// <summary>
        /// WriteValues writes BetriebID, not this wrapper, back to the entity.
        /// </summary>
        public KontaktViewModel Betrieb
        {
            get { return GetValue<KontaktViewModel>(); }
            set { SetValue(value); }
        }

        public AnsprechpartnerViewModel AnsprechpartnerBetrieb
        {
            get { return GetValue<AnsprechpartnerViewModel>(); }
            set { SetValue(value); }
        }

        #region Visibility

        public Visibility TätigkeitVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        public Visibility BetriebVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        public Visibility AnsprechpartnerBetriebVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        #endregion

        #region Regeln

        #region On_xxx_XXX_Changed

        private void OnTätigkeitChanged(string oldValue)
        {
            RefreshBezeichnung();
            RefreshTätigkeitVisibility();
        }

        private void OnBetriebIDChanged(int? oldValue)
        {
            RefreshBetriebVisibility();
        }

        private void OnAnsprechpartnerBetriebIDChanged(int? oldValue)
        {
            RefreshAnsprechpartnerBetriebVisibility();
        }

        #endregion

        #region 

        /// <summary>
        /// Runs the base defaults first, then recomputes Bezeichnung and all three visibilities.
        /// This keeps them consistent with the current values even if no change callback has fired.
        /// </summary>
        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            RefreshBezeichnung();
            RefreshTätigkeitVisibility();
            RefreshBetriebVisibility();
            RefreshAnsprechpartnerBetriebVisibility();
        }

        private void RefreshAnsprechpartnerBetriebVisibility()
        {
            // The test is true when no contact person is set, with 0 treated like null. For
            // example, null and 0 give the same visibility, and 7 gives the reversed one.
            AnsprechpartnerBetriebVisibility = (AnsprechpartnerBetriebID == null || AnsprechpartnerBetriebID == 0).ToVisibilityReverse();
        }

        private void RefreshBetriebVisibility()
        {
            BetriebVisibility = (BetriebID == null || BetriebID == 0).ToVisibilityReverse();
        }

        private void RefreshTätigkeitVisibility()
        {
            // Whitespace counts as empty: a Tätigkeit of "  " gives the same visibility as null.
            TätigkeitVisibility = string.IsNullOrWhiteSpace(Tätigkeit).ToVisibilityReverse();
        }

        private void RefreshBezeichnung()
        {
            // Bezeichnung mirrors Tätigkeit alone; Tätigkeitsart does not feed into it.
            Bezeichnung = Tätigkeit;
        }

        #endregion

        #endregion

        #region Interface ISupportsDataSources

        /// <summary>
        /// The IDs and Tätigkeit are assigned through their setters, so their callbacks recompute
        /// the visibilities and Bezeichnung during loading.
        /// </summary>
        public override void ReadValues(data.EntityClasses.BerufsdatenWerdegang Item)
        {
            ID = Item.ID;
            AnsprechpartnerBetriebID = Item.AnsprechpartnerBetriebID;
            // The wrapper is built only when the foreign key is set. With a null ID, the property
            // becomes null and Item.AnsprechpartnerBetrieb is not read.
            AnsprechpartnerBetrieb = Item.AnsprechpartnerBetriebID == null ? null : new AnsprechpartnerViewModel(Item.AnsprechpartnerBetrieb);
            Bemerkungen = Item.Bemerkungen;
            BerufsdatenTeilnehmerID = Item.BerufsdatenTeilnehmerID;
            BetriebID = Item.BetriebID;
            Betrieb = Item.BetriebID == null ? null : new KontaktViewModel(Item.Betrieb);
            Tätigkeit = Item.Tätigkeit;
            Tätigkeitsart = Item.Tätigkeitsart;
            Zeitraum = new ZeitraumType(Item.Zeitraum);
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            ResetChangeTracker();
        }

        /// <summary>
        /// Each entity property is assigned only when its value differs, so unchanged columns are
        /// left alone. ID is not written back.
        /// </summary>
        public override void WriteValues(data.EntityClasses.BerufsdatenWerdegang Item)
        {
            if (!Item.AnsprechpartnerBetriebID.Equals(AnsprechpartnerBetriebID))
            {
                Item.AnsprechpartnerBetriebID = AnsprechpartnerBetriebID;
            }
            if (!string.Equals(Item.Bemerkungen, Bemerkungen))
            {
                Item.Bemerkungen = Bemerkungen;
            }
            if (!Item.BerufsdatenTeilnehmerID.Equals(BerufsdatenTeilnehmerID))
            {
                Item.BerufsdatenTeilnehmerID = BerufsdatenTeilnehmerID;
            }
            if (!Item.BetriebID.Equals(BetriebID))
            {
                Item.BetriebID = BetriebID;
            }
            if (!string.Equals(Item.Tätigkeit, Tätigkeit))
            {
                Item.Tätigkeit = Tätigkeit;
            }
            if (!Item.Tätigkeitsart.Equals(Tätigkeitsart))
            {
                Item.Tätigkeitsart = Tätigkeitsart;
            }
            // object.Equals accepts null on either side. On a difference, a new ZeitraumType built
            // from Zeitraum is assigned instead of the view model's own object.
            if (!object.Equals(Item.Zeitraum, Zeitraum))
            {
                Item.Zeitraum = new ZeitraumType(Zeitraum);
            }
            WriteTechDaten(Item.TechDaten, TechDaten);
            // Resetting after the write marks the view model as matching the entity again.
            ResetChangeTracker();
        }

        #endregion
    }
}
