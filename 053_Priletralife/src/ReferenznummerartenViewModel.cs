/*
 * Wraps one reference-number type entity for display by copying its fields into settable
 * properties at construction and keeping the entity in DbEntry. IsAvailable asks the parent view
 * model whether any of its entries already uses this type.
 */
using System.Linq;
using Raldero.Components.Extensions;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class ReferenznummerartenViewModel : ViewModelBase
    {
        public ReferenznummernControlViewModel Parent;

        public ReferenznummerartenViewModel(ReferenznummernControlViewModel Parent, data.EntityClasses.Referenznummerarten Referenznummer)
        {
            this.Parent = Parent;
            this.DbEntry = Referenznummer;
            // EnumID is cast straight to the enum without checking that the value is defined.
            Kind = (Raldero.Types.Enums.RefNrArten)Referenznummer.EnumID;
            Name = Referenznummer.Bezeichnung;
            ShortName = Referenznummer.Kurzname;
            IsProtected = Referenznummer.IstGeschützt;
        }

        public Raldero.Types.Enums.RefNrArten Kind { get; set; }

        /// <summary>
        /// Recomputed on each read: true while no entry of the parent has this instance as its
        /// Kind.
        /// </summary>
        public bool IsAvailable => !Parent.Entries.Any(x => x.Kind == this);

        public bool IsProtected { get; set; }

        /// <summary>
        /// This and ProtectedVisibility are both derived from IsProtected and are always opposite.
        /// </summary>
        public System.Windows.Visibility NotProtectedVisibility => (!IsProtected).ToVisibility();

        public System.Windows.Visibility ProtectedVisibility => IsProtected.ToVisibility();

        public string ShortName { get; set; }
        public string Name { get; set; }

        public data.EntityClasses.Referenznummerarten DbEntry { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
