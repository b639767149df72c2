/*
 * Shared base for the Berufsdaten view models. It holds the properties common to every record type
 * (ID, title, remarks, participant ID, period, TechDaten) and the values derived from them. Both
 * constructors call the virtual SetDefaultValues, so a derived override runs before the derived
 * constructor body and computes its display values from the properties as they stand then. A
 * change to the remarks refreshes BemerkungenVisibility through a callback, while the period's
 * display text changes only when RefreshZeitraumDisplayText is called.
 */
using System.Windows;
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// T is limited to CommonEntityBase; it is the entity type each derived view model reads from
    /// and writes to.
    /// </summary>
    public abstract class BerufsdatenViewModelBase<T> : SingleDbDataItemViewModel<T>, IBerufsdaten where T : CommonEntityBase
    {
        #region Ctor

        // ------------------------------------------------------------------
        public BerufsdatenViewModelBase()
        {
            SetDefaultValues();
        } // Ctor

        // ------------------------------------------------------------------
        public BerufsdatenViewModelBase(T DbItem) :base(DbItem)
        {
            SetDefaultValues();
        } // Ctor
        #endregion // Ctor
        #region Properties

        // ------------------------------------------------------------------
        public override bool SupportsTechDaten
        {
            // Always true, so every Berufsdaten view model reports TechDaten support, and the
            // derived ReadValues and WriteValues copy TechDaten each time.
            get { return true; }
        } // SupportsTechDaten

        // ------------------------------------------------------------------
        public string Bezeichnung
        {
            get { return GetValue<string>(nameof(Bezeichnung)); }
            set { SetValue(value); }
        } // Bezeichnung

        // ------------------------------------------------------------------
        public int ID
        {
            get { return GetValue<int>(nameof(ID)); }
            set { SetValue(value); }
        } // ID

        // ------------------------------------------------------------------
        public string Bemerkungen
        {
            get { return GetValue<string>(nameof(Bemerkungen)); }
            set { SetValue(value, OnBemerkungenChanged); }
        } // Bemerkungen

        // ------------------------------------------------------------------
        public int BerufsdatenTeilnehmerID
        {
            get { return GetValue<int>(nameof(BerufsdatenTeilnehmerID)); }
            set { SetValue(value); }
        } // BerufsdatenTeilnehmerID

        // ------------------------------------------------------------------
        public ZeitraumType Zeitraum
        {
            get { return GetValue<ZeitraumType>(nameof(Zeitraum)); }
            // No change callback: assigning a new period leaves ZeitraumDisplayText as it was
            // until RefreshZeitraumDisplayText is called.
            set { SetValue(value); }
        } // Zeitraum

        // ------------------------------------------------------------------
        public string ZeitraumDisplayText
        {
            get { return GetValue<string>(nameof(ZeitraumDisplayText)); }
            set { SetValue(value); }
        } // ZeitraumDisplayText

        // ------------------------------------------------------------------
        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(nameof(TechDaten)); }
            set { SetValue(value); }
        } // TechDaten

        /* Visibility */

        // ------------------------------------------------------------------
        public Visibility BemerkungenVisibility
        {
            get { return GetValue<Visibility>(nameof(BemerkungenVisibility)); }
            set { SetValue(value); }
        } // BemerkungenVisibility
        #endregion // Properties
        #region Notification

        // ------------------------------------------------------------------
        private void OnBemerkungenChanged(string oldValue)
        {
            RefreshBemerkungenVisibility();
        } // OnBemerkungenChanged
        #endregion // Notification
        #region Methods

        // ------------------------------------------------------------------
        public void RefreshZeitraumDisplayText()
        {
            // A null period gives null text instead of throwing; otherwise the ToString of
            // ZeitraumType decides the format.
            ZeitraumDisplayText = Zeitraum?.ToString();
        } // RefreshZeitraumDisplayText

        // ------------------------------------------------------------------
        public void RefreshBemerkungenVisibility()
        {
            // Whitespace-only remarks count as empty and give the same visibility as null.
            BemerkungenVisibility = string.IsNullOrWhiteSpace(Bemerkungen).ToVisibilityReverse();
        } // RefreshBemerkungenVisibility

        // ------------------------------------------------------------------
        protected virtual void SetDefaultValues()
        {
            // Derived overrides must call this base version first, as the training view model
            // does, or these two values stay uncomputed.
            RefreshZeitraumDisplayText();
            RefreshBemerkungenVisibility();
        } // SetDefaultValues
        #endregion // Methods
    } // BerufsdatenViewModelBase
} // Priletra.life.Content.Personen.SchuleBeruf.ViewModels
