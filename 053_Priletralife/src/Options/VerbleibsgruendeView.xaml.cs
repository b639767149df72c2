/*
 * Two view models that wrap a Verbleibsgrund, with change tracking off in both. The display model
 * pairs it with its emaw counterpart and exposes its ID. The edit model carries the selectable
 * emaw entries and clients and reports whether the user is a global admin.
 */
using System.Collections.Generic;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Options
{
    public class VerbleibsgrundDisplayViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        public VerbleibsgrundDisplayViewModel(VerbleibsgrundViewModel Grund, VerbleibsgrundModel EmawGrund)
        {
            this.Grund = Grund;
            this.EmawGrund = EmawGrund;
        }
        /// <summary>
        /// Forwarded from Grund on each read, so a null Grund makes this throw.
        /// </summary>
        public int ID => Grund.ID;
        public VerbleibsgrundViewModel Grund { get; private set; }
        public VerbleibsgrundModel EmawGrund { get; private set; }
    }

    public class VerbleibsgrundEditViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        public VerbleibsgrundEditViewModel(VerbleibsgrundViewModel Grund, List<VerbleibsgrundModel> EmawGründe, List<Mandanten> Mandanten)
        {
            this.Grund = Grund;
            this.EmawGründe = EmawGründe;
            this.Mandanten = Mandanten;
        }
        public VerbleibsgrundViewModel Grund { get; private set; }
        public List<VerbleibsgrundModel> EmawGründe { get; private set; }
        public List<Mandanten> Mandanten { get; private set; }
        /// <summary>
        /// Read from the rights manager on each access rather than stored at construction.
        /// </summary>
        public bool IsGlobalAdmin => MainModule.GetRightsManager().User.IsGlobalAdmin;
    }
}
