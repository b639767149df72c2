/*
 * Holds the display data of one course order, with change tracking switched off. Only IsSelected
 * goes through the base class's GetValue and SetValue store; every other property is a plain
 * auto-property.
 */
using System;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Enumerations;

namespace Priletra.life
{
    public class KursModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        public string Bezeichnung { get; set; }
        public string AuftragAnzeigename { get; set; }
        public string Auftragstyp { get; set; }
        public ZeitraumType Zeitraum { get; set; }
        public int ID { get; set; }
        public int AuftragID { get; set; }
        public Übermittlungsstatus Status { get; set; }
        public int Version { get; set; }

        public Guid? KursNetProfileId { get; set; }

        public bool IsSelected
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Computed on every read from the current Status, so it needs no backing field and raises
        /// no notification of its own.
        /// </summary>
        public string StatusDisplayText => Enumerations.EnumFunctions.GetEnumDescription(Status, true);
    }
}
