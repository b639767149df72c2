/*
 * Carries one absence type's Bezeichnung, Schlüssel and Art, along with LoadedAwEntries and an
 * optional AuftragID, as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    public class ReisekostenBearbeitenPageFehlzeitArtViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public string Bezeichnung { get; set; }
        public int Schlüssel { get; set; }
        public Fehlzeitenarten Art { get; set; }
        public IEnumerable<DateTime> LoadedAwEntries { get; set; }
        public int? AuftragID { get; set; }
    }
}
