/*
 * Bundles the competency being edited with the clients the dialog may offer and serves as the data
 * context of the add and edit dialogs. Change tracking is off for this wrapper itself, and
 * IsGlobalAdmin asks the rights manager anew on every read.
 */
using System.Collections.Generic;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Options
{
   public class KompetenzEditViewModel : ViewModelBase
   {
      protected override bool ChangeTrackingEnabled => false;
      /// <summary>
      /// Constructor
      /// </summary>
      public KompetenzEditViewModel()
      {

      }

      public KompetenzEditViewModel(KompetenzViewModel Kompetenz, List<Mandanten> Mandanten)
      {
         this.Kompetenz = Kompetenz;
         this.Mandanten = Mandanten;
      }

      public KompetenzViewModel Kompetenz { get; private set; }

      public List<Mandanten> Mandanten { get; private set; }

      public bool IsGlobalAdmin
         => MainModule.GetRightsManager().User.IsGlobalAdmin;
   }
}
