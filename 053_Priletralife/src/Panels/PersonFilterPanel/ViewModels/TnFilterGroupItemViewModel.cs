/*
 * Provides view models for a person-filter panel: selectable location entries, and selectable
 * groups with their assignment rows. A group works out its kind (Art) from its Zuordnungen rows,
 * with the most specific filled level winning: Auftrag over Standort over Mandant. Its description
 * (ArtName) and heading (ZuordnungTitel) are derived from that kind. Selecting or deselecting a
 * group calls back into its Parent list so that list can re-evaluate its dynamic-group warning.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Enumerations;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Panels.PersonFilterPanel.ViewModels
{
    public class TnFilterStandortItemViewModel : ViewModelBase
    {
        public TnFilterStandortItemViewModel(int id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public bool IsSelected
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string DisplayName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class TnFilterGroupDetailItemViewModel
    {
        public string Mandant { get; set; }
        public string Standort { get; set; }
        public string Auftrag { get; set; }

        /// <summary>
        /// Returns the first non-null of Mandant, Standort and Auftrag. For example, Mandant null
        /// and Standort "Nord" gives "Nord". An empty but non-null Mandant still wins, because ??
        /// only skips null.
        /// </summary>
        public string Anzeigename
        {
            get { return Mandant ?? Standort ?? Auftrag ?? string.Empty; }
        }
    }

    public class TnFilterGroupItemViewModel : ViewModelBase
    {
        public TnFilterListe Parent;

        public bool IsSelected
        {
            get => GetValue<bool>();
            // The callback dereferences Parent, so Parent must be assigned before IsSelected is
            // changed.
            set => SetValue(value, OnIsSelectedChanged);
        }

        private void OnIsSelectedChanged()
        {
            Parent.EvaluateDynamicGroupWarning();
        }

        public int ID { get; set; }

        public string Anzeigename { get; set; }

        public string ArtName
        {
            // Computed on every read from Art, which itself re-scans Zuordnungen.
            get { return EnumFunctions.GetEnumDescription(Art, true); }
        }

        public string ZuordnungTitel
        {
            get
            {
                switch (Art)
                {
                    case GruppenZuordnungOrdered.MandantenUebergreifend:
                        return "- Mandantenübergreifende Gruppe -";
                    case GruppenZuordnungOrdered.Mandant:
                        // The label is singular only for exactly one row. Count() counts every
                        // row, including rows whose Mandant is blank.
                        return Zuordnungen.Count() == 1 ? "Mandant:" : "Mandanten:";
                    case GruppenZuordnungOrdered.Standort:
                        return Zuordnungen.Count() == 1 ? "Standort:" : "Standorte:";
                    case GruppenZuordnungOrdered.Auftrag:
                        return Zuordnungen.Count() == 1 ? "Auftrag:" : "Aufträge:";
                }

                return null;
            }
        }

        /// <summary>
        /// Rows are scanned in precedence order. For example, rows {Mandant "A"} and {Standort "B"}
        /// give Standort. With no filled field at all, or no rows, the result is
        /// MandantenUebergreifend. Zuordnungen must be non-null.
        /// </summary>
        public GruppenZuordnungOrdered Art
        {
            get
            {
                if (Zuordnungen.Any(x => !string.IsNullOrWhiteSpace(x.Auftrag))) return GruppenZuordnungOrdered.Auftrag;
                if (Zuordnungen.Any(x => !string.IsNullOrWhiteSpace(x.Standort))) return GruppenZuordnungOrdered.Standort;
                return Zuordnungen.Any(x => !string.IsNullOrWhiteSpace(x.Mandant))
                    ? GruppenZuordnungOrdered.Mandant
                    : GruppenZuordnungOrdered.MandantenUebergreifend;
            }
        }

        public IEnumerable<TnFilterGroupDetailItemViewModel> Zuordnungen { get; set; }
        public IEnumerable<TnFilterGroupDetailItemViewModel> ZuordnungenOrdered
        {
            // Builds a new sorted array on each read; Zuordnungen itself is left unchanged.
            get { return Zuordnungen.OrderBy(x => x.Anzeigename).ToArray(); }
        }
        public bool Dynamisch { get; set; }
        public string DynamischeBedingung { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
