/*
 * Print snapshots of support-goal areas copied out of their view models. A container copies its
 * area name and converts every view-model item into a FörderzielbereichPrintModel up front.
 * Selection, period and completion are copied only when the source is a
 * FörderzielbereichKompaktViewModel.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Ziele
{
    public class FörderzielbereichContainerPrintModel
    {
        public FörderzielbereichContainerPrintModel(FörderzielbereichViewModelBase item)
        {
            Bereich = item.Bereich;
            // ToArray materialises the items once, so later changes to the view model's collection
            // don't reach the print model; item.Items must not be null.
            Items = item.Items.Select(x => new FörderzielbereichPrintModel(x)).ToArray();

            if (item is FörderzielbereichKompaktViewModel fK)
            {
                IsSelected = fK.IsSelected;
                Zeitraum = fK.Zeitraum;
                IsCompleted = fK.IsCompleted;
            }
        }

        public string Bereich { get; set; }
        public bool IsSelected { get; set; }

        public ZeitraumType Zeitraum { get; set; }
        public string ZeitraumAnzeige
        {
            get
            {
                // Covers containers built from a non-compact view model, whose Zeitraum stays
                // null.
                if (Zeitraum == null || Zeitraum.IsEmpty) return string.Empty;
                return Zeitraum.ToString();
            }
        }
        public bool IsCompleted { get; set; }

        public FörderzielbereichPrintModel[] Items { get; set; }
    }

    public class FörderzielbereichPrintModel
    {
        public FörderzielbereichPrintModel(FörderzielbereichViewModel item)
        {
            IsSelected = item.IsSelected;

            Zeitraum = item.Zeitraum;

            Bereich = item.Bereich;
            Inhalt = item.Inhalt;
            IsCompleted = item.IsCompleted;

        }

        public bool IsSelected { get; set; }

        public string Bereich { get; set; }

        public ZeitraumType Zeitraum { get; set; }
        public string ZeitraumAnzeige
        {
            get
            {
                // Zeitraum is dereferenced without a null test here, so it must be set before this
                // is read.
                if (!Zeitraum.IsEmpty)
                    return Zeitraum.ToString();
                return string.Empty;
            }
        }

        public string Inhalt { get; set; }
        public bool IsCompleted { get; set; }

    }
}
