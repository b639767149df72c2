/*
 * Holds the display values for the project info pane, filled one way from an Auftraege through
 * ReadValues; writing back is not supported. Values are stored through the base class
 * GetValue/SetValue. The constructor starts in the no-Auftrag state: the Auftrag parts are
 * collapsed and the no-Auftrag part is visible.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Interfaces;
using Raldero.Components.Extensions;
using Priletra.life.Managers;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// ViewModel for <see cref="CurrentProjectInfoPane"/>
    /// </summary>
    [SuppressMessage("ReSharper", "CheckNamespace")]
    public class CurrentProjectInfoPaneViewModel : ViewModelBase, IReadWriteData<Auftraege>
    {
        #region &b .Ctor. &B
        public CurrentProjectInfoPaneViewModel()
            {
            ResetVisibilities();
        }

        #endregion
        #region &b Properties &B

        public Visibility HasAuftragVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }
        public Visibility HasNoAuftragVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }
        public string DisplayText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ZeitraumTypeViewModel Zeitraum
        {
            get => GetValue<ZeitraumTypeViewModel>();
            set => SetValue(value);
        }

        public string TypeDisplayText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility AuftragTypVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public string GesetzlicheGrundlage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        #endregion

        #region &b Members of IReadWriteData<Auftraege> &B

        /// <summary>
        /// A null item restores the no-Auftrag state and clears the texts and Zeitraum. A non-null
        /// item must have Typ set, because its KürzelAnzeige is read directly. The type line is
        /// hidden only for Mitarbeiterunterstützung.
        /// </summary>
        public void ReadValues(Auftraege item)
        {
            if (item == null)
            {
                ResetVisibilities();
                DisplayText = null;
                Zeitraum = null;
                GesetzlicheGrundlage = null;
                TypeDisplayText = null;
            }
            else
            {
                DisplayText = item.Anzeigename;
                // Creates a new ZeitraumTypeViewModel on every call rather than updating the
                // existing one.
                Zeitraum = new ZeitraumTypeViewModel(item.Zeitraum);
                GesetzlicheGrundlage = item.GesetzlicheGrundlage;
                TypeDisplayText = item.Typ.KürzelAnzeige;
                AuftragTypVisibility = (AufträgeManager.GetAuftragstyp(item.Typ) != Auftragstyp.Mitarbeiterunterstützung)
                                        .ToVisibility();
                HasAuftragVisibility = Visibility.Visible;
                HasNoAuftragVisibility = Visibility.Collapsed;
                

            }
        }

        public void WriteCurrentValues(Auftraege item)
        {
            // This view model only reads from the entity, so writing always throws.
            throw new NotSupportedException();
        }
        #endregion

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Shared by the constructor and the null branch of ReadValues, so both start from the same
        /// visibilities.
        /// </summary>
        private void ResetVisibilities()
        {
            AuftragTypVisibility = Visibility.Collapsed;
            HasAuftragVisibility = Visibility.Collapsed;
            HasNoAuftragVisibility = Visibility.Visible;
        }
    }
}
