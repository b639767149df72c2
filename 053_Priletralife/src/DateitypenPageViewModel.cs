/*
 * Holds the view-model state for the file type page: the list of wrapped file types, the
 * multi-selection used for deleting, and the single entry being edited. Each DateitypViewModel
 * wraps one Dokumententypen entity and writes its property setters straight into that entity, then
 * raises Changed so bindings refresh. It also builds one icon option per DokumentIcons value, and
 * checking an option sets the entity's icon and re-notifies every option, so the options behave
 * like a radio group. Change tracking is switched off on all three view-model classes.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life
{
    internal class DateitypenPageViewModel : ViewModelBase
    {
        public ObservableCollection<DateitypViewModel> Dateitypen { get; private set; } = [];
        private DateitypViewModel _SelectedDateiTyp;

        public ObservableCollection<DateitypViewModel> SelectedDateitypen { get; private set; } = [];

        public DateitypViewModel SelectedDateiTyp
        {
            get { return _SelectedDateiTyp; }
            set { _SelectedDateiTyp = value; Changed("SelectedDateiTyp"); }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    internal class DateitypViewModel : ViewModelBase
    {
        public class DateitypIconViewModel : ViewModelBase
        {
            private readonly DateitypViewModel typ;

            public DokumentenBibliothek.DokumentIcons Icon { get; set; }
            public bool Check
            {
                // Check is not stored; it is true exactly when the owning type's current icon
                // equals this option's icon.
                get { return typ.Icon == Icon; }
                set
                {
                    // Setting false does nothing, so an option is only unchecked by checking
                    // another one; every sibling is then re-notified so the old one refreshes too.
                    if (value)
                    {
                        typ.Icon = Icon;
                        // alle benachrichtigen, dass sich die botschaft geändert haben könnnte
                        foreach (var c in typ.Icons)
                        {
                            c.Changed("Check");
                        }
                    }
                }
            }

            public DateitypIconViewModel(DokumentenBibliothek.DokumentIcons icon, DateitypViewModel typ)
            {
                Icon = icon;
                this.typ = typ;
            }

            protected override bool ChangeTrackingEnabled => false;
        }
        public Dokumententypen DbEntry;
        private DateitypenPageViewModel Parent;
        public DateitypViewModel(DateitypenPageViewModel Parent, Dokumententypen Entry)
        {
            // ToArray keeps one fixed set of option objects, so the siblings notified in Check are
            // the same instances the view is bound to.
            Icons = typeof(DokumentenBibliothek.DokumentIcons).GetEnumValues().OfType<DokumentenBibliothek.DokumentIcons>()
                .Select(x => new DateitypIconViewModel(x, this)).ToArray();
            this.Parent = Parent;
            DbEntry = Entry;
        }

        public string Dateierweiterungen
        {
            get
            {
                return DbEntry.Dateierweiterungen;
            }
            set
            {
                // The value goes straight into the entity, so the page's database context sees it
                // on the next save without any copy step.
                DbEntry.Dateierweiterungen = value;
                Changed("Dateierweiterungen");
            }
        }

        public string Bezeichnung
        {
            get
            {
                return DbEntry.Bezeichnung;
            }
            set
            {
                DbEntry.Bezeichnung = value;
                Changed("Bezeichnung");
            }
        }

        public DokumentenBibliothek.DokumentIcons Icon
        {
            get
            {
                // A null icon in the entity is shown as enum value 0.
                return (DokumentenBibliothek.DokumentIcons)(DbEntry.Icon ?? 0);
            }
            set
            {
                DbEntry.Icon = (int)value;
                Changed("Icon");
                Changed("IconRessource");
            }
        }

        public TechDatenType TechDaten { get { return DbEntry.TechDaten; } }

        public System.Collections.Generic.IEnumerable<DateitypIconViewModel> Icons { get; private set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
