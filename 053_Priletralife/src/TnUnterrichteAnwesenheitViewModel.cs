/*
 * Holds a label and a presence flag for one attendance row, both set by the constructor, with
 * change tracking switched off.
 */
using System;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class TnUnterrichteAnwesenheitViewModel : ViewModelBase
    {
        public TnUnterrichteAnwesenheitViewModel(String Bezeichnung, Boolean IsAnwesend)
        {
            this.Bezeichnung = Bezeichnung;
            this.IsAnwesend = IsAnwesend;
        }

        public String Bezeichnung { get; set; }
        public Boolean IsAnwesend { get; set; }
        protected override Boolean ChangeTrackingEnabled => false;
    }
}
