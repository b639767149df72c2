/*
 * View model over one PriletraVerträgeBedingungen record that exposes its DatenbankID and has
 * change tracking turned off.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life
{

    internal class
        PriletraVertragsbedingungViewModel : ViewModelBase
    {
        public PriletraVerträgeBedingungen Bedingung { get; set; }

        public int? DatenbankID
        {
            get => Bedingung?.DatenbankID;
            // Bedingung must be set before assigning, unlike the null-safe getter; "Mandanten" is
            // also raised because it is tied to the chosen DatenbankID.
            set
            {
                Bedingung.DatenbankID = value;
                Changed(nameof(DatenbankID));
                Changed("Mandanten");
            }
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
