/*
 * Defines view models for the Vorgänge page: an empty page view model, a plain data holder for one
 * work step, and a wrapper around a VorgängeWiedervorlage entry. None of them enables change
 * tracking. The wrapper reads through its entry with defaults when the entry is null, and each
 * setter writes into the entry and then raises a change notification.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life
{
    /// <summary>
    /// Summary for Vorgängeview
    /// </summary>
    public class VorgängePageViewModel : ViewModelBase
    {

        protected override bool ChangeTrackingEnabled => false;

    }

    /// <summary>
    /// Einzelne Vorgänge der Prozeßverlaufsdarstellung
    /// </summary>
    /// <remarks>
    /// Ein Vorgang wrd ggf. auf Verrichtungsebene von mehreren <see cref="Prozessvorschriften"/><i>en</i>
    /// Durchgeführt, dh.dieser Record repräsentiert <b>NICHT 1:1 Datenbanksatz</b>
    /// </remarks>
    public class VorgängePageWorkStep : ViewModelBase
    {
        #region &b Fields &B

        public int VorgangID;
        public TechDatenType TechDaten;

        #endregion
        #region &b Properties &B

        public int Status { get; set; }
        public DateTime? Datum { get; set; }

        public string Kürzel { get; set; }

        public string Bezeichnung { get; set; }

        protected override bool ChangeTrackingEnabled => false;

        #endregion
    }

    public class VorgängeWiedervorlageViewModel : ViewModelBase
    {

        public VorgängeWiedervorlage DbEntry;

        public VorgängeWiedervorlageViewModel(VorgängeWiedervorlage DbEntry)
        {
            this.DbEntry = DbEntry;
        }


        public DateTime Zeit
        {
            // A null entry reads as the current time, so the value differs on every read.
            get { return DbEntry?.Zeit ?? DateTime.Now; }
            set
            {
                // Setters need a non-null DbEntry; the null defaults in the getters cover only
                // reads.
                DbEntry.Zeit = value;
                Changed("Zeit");
            }
        }

        public bool Aktiv
        {
            get { return DbEntry?.Aktiv ?? false; }
            set
            {
                DbEntry.Aktiv = value;
                Changed("Aktiv");
            }
        }

        public string Aufgabe
        {
            get { return DbEntry?.Aufgabe ; }
            set
            {
                DbEntry.Aufgabe = value ;
                Changed("Aufgabe");
            }
        }

        public int? MitarbeiterID
        {
            get { return DbEntry?.MitarbeiterID; }
            set
            {
                // Assigning null here throws InvalidOperationException, because Value is read on
                // an empty int?.
                DbEntry.MitarbeiterID = value.Value;
                Changed("MitarbeiterID");
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
