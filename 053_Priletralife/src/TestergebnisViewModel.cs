/*
 * Wraps a Testergebnisse entity as a view model, passing the categories and responsibilities to
 * EntryViewModelBase. Each property reads from and writes to the wrapped DbEntry, using
 * null-conditional access so a missing entry yields null instead of throwing. Setters report the
 * change through Changed with the property's name.
 */
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life {
    public class TestergebnisViewModel : EntryViewModelBase<TestergebnisViewModel> {

        /// <summary>
        /// The entry is stored without a null check, so a null entry is accepted and every property
        /// then reads null.
        /// </summary>
        public TestergebnisViewModel(Testergebnisse Entry, IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : base(Categories, Responsibilities) {
            DbEntry = Entry;
        }

        public Testergebnisse DbEntry { get; set; }

        /// <summary>
        /// Hands the base class the entity's own category link list, or null when there is no
        /// entry.
        /// </summary>
        protected override IList<EntryBaseCategoryLinks> EntryCategoryLinks => DbEntry?.Categories;

        public override HandlungsbedarfType Handlungsbedarf => DbEntry?.Handlungsbedarf;

        public string Kategorie {
            get {
                return DbEntry?.Kategorie;
            }
            // Changed is raised even when DbEntry is null, so listeners are notified although no
            // value was stored.
            set {
                if (DbEntry != null)
                    DbEntry.Kategorie = value;
                Changed("Kategorie");
            }
        }

        public System.DateTime? Datum {
            get {
                return DbEntry?.Datum;
            }
            set {
                if (DbEntry != null)
                    DbEntry.Datum = value;
                Changed("Datum");
            }
        }

        public string Bezeichnung {
            get {
                return DbEntry?.Bezeichnung;
            }
            set {
                if (DbEntry != null)
                    DbEntry.Bezeichnung = value;
                Changed("Bezeichnung");
            }
        }

        public double? Testwert {
            get {
                return DbEntry?.Testwert;
            }
            set {
                if (DbEntry != null)
                    DbEntry.Testwert = value;
                Changed("Testwert");
            }
        }

        public string Testurteil {
            get {
                return DbEntry?.Testurteil;
            }
            set {
                if (DbEntry != null)
                    DbEntry.Testurteil = value;
                Changed("Testurteil");
            }
        }

        /// <summary>
        /// Read-only; null when no entry is wrapped.
        /// </summary>
        public override TechDatenType TechDaten => DbEntry?.TechDaten;
    }
}
