/*
 * Presents one billing section as a grid row. It wraps the section's team-teaching data and its
 * special-expense list, and derives a count and a total from the expenses not marked deleted. The
 * section text and teaching-unit figures are read straight through from the team-teaching entry.
 * Count and total are stored values that change only when UpdateDisplayValues runs, so the owner
 * has to call it after every edit that may alter them.
 */
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.QlUtils;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class AbrAbschnittItemViewModel : Raldero.Components.UI.ViewModelBase
    {
        public AbrAbschnittItemViewModel( TeamTeachingItemViewModel teamteaching, SonderausgabenViewModel sonderausgaben )
        {
            this.TeamteachingData = teamteaching;
            this.SonderausgabenData = sonderausgaben;
            this.UpdateDisplayValues();
        }

        public TeamTeachingItemViewModel TeamteachingData { get; }
        public SonderausgabenViewModel SonderausgabenData { get; }
        public string AbschnittDisplayText => this.TeamteachingData?.Abschnitt?.BezeichnungKürzel ?? string.Empty;
        public decimal? AnzahlUETeamteaching => this.TeamteachingData?.Abschnitt?.AnzahlUETeamteaching;
        public decimal? AnzahlUETeamteachingPraxisphase => this.TeamteachingData?.Abschnitt?.AnzahlUETeamteachingPraxisphase;

        public int SonderausgabenAnzahl
        {
            get => base.GetValue<int>( nameof( this.SonderausgabenAnzahl ) );
            private set => base.SetValue( value, nameof( this.SonderausgabenAnzahl ) );
        }

        public double SonderausgabenGesamtbetrag
        {
            get => base.GetValue<double>( nameof( this.SonderausgabenGesamtbetrag ) );
            private set => base.SetValue( value, nameof( this.SonderausgabenGesamtbetrag ) );
        }

        /// <summary>
        /// Collapsed for a total of zero and also for a negative total; it is raised in
        /// UpdateDisplayValues because it depends on a value set there.
        /// </summary>
        public Visibility SonderausgabenGesamtbetragVisibility => this.SonderausgabenGesamtbetrag > 0 ? Visibility.Visible : Visibility.Collapsed;

        public void UpdateDisplayValues()
        {
            this.SonderausgabenAnzahl = this.CalculateSonderausgabenAnzahl();
            this.SonderausgabenGesamtbetrag = this.CalculateSonderausgabenGesamtbetrag();
            // The pass-through properties have no backing value, so bindings refresh only when
            // they are named here; the two stored values raise their own notifications through
            // SetValue.
            base.RaisePropertiesChanged( [nameof(this.AbschnittDisplayText), nameof(this.AnzahlUETeamteaching), nameof(this.AnzahlUETeamteachingPraxisphase),
                nameof(this.SonderausgabenGesamtbetragVisibility)]);
        }

        private int CalculateSonderausgabenAnzahl()
        {
            // With no expense list, or a list without items, the row shows 0.
            if (this.SonderausgabenData?.Items == null)
                return 0;

            return this.SonderausgabenData.Items.Count( x => !x.TechDaten.Geloescht );
        }

        private double CalculateSonderausgabenGesamtbetrag()
        {
            if (this.SonderausgabenData?.Items == null)
                return 0;

            // Example: items of 12.5 × 2 and 4 × 3 plus a deleted 100 × 1 give 25 + 12 = 37.
            return this.SonderausgabenData.Items
                .Where( x => !x.TechDaten.Geloescht )
                .Sum( x => x.Betrag * x.Anzahl ); // Betrag ist double
        }

        /// <summary>
        /// Change tracking is off for this row; its stored values are recomputed, not edited.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
