/*
 * Wraps a FahrkostenlistenTnFehlzeiten entry for display alongside an optional
 * FehlzeitenCheckResult. Art's label is derived by matching the entry's Schlüssel against
 * Parent.FehlzeitArten. Both setters raise change notifications so bound views refresh.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Raldero.Types.Attributes;
using System.Linq;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    public class ReisekostenBearbeitenPageFehlzeitViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Must be assigned before Art is read while DbEntry is non-null, because the label lookup
        /// reads Parent.FehlzeitArten.
        /// </summary>
        internal ReisekostenBearbeitenPageViewModel Parent;

        private FahrkostenlistenTnFehlzeiten _DbEntry;
        [DontShowInReport]
        public FahrkostenlistenTnFehlzeiten DbEntry
        {
            get { return _DbEntry; }
            set
            {
                _DbEntry = value;
                this.Changed(nameof(DbEntry));
                // Art has no setter and is computed from DbEntry, so its change is announced here;
                // otherwise bound views would keep showing the previous label.
                this.Changed(nameof(Art));
            }
        }
        public string Art
        {
            get
            {
                if (DbEntry is { })
                {
                    // SingleOrDefault returns null when no type has this key, which gives an empty
                    // label, but it throws if two types share the same Schlüssel.
                    var fa = Parent.FehlzeitArten.Where(x => x.Schlüssel == DbEntry.Schlüssel).SingleOrDefault();
                    if (fa is { })
                    {
                        return fa.Bezeichnung;
                    }
                    return string.Empty;
                }
                else return string.Empty;
            }
        }
        private FehlzeitenCheckResult? _CheckResult;
        [DontShowInReport]
        public FehlzeitenCheckResult? CheckResult
        {
            get { return _CheckResult; }
            set
            {
                _CheckResult = value;
                this.Changed(nameof(CheckResult));
            }
        }
    }
}
