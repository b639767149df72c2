/*
 * Wraps one Auftraege entity for display in a list, exposing its reference numbers by kind,
 * filter-field values converted through the parent's Merkmale columns, joined debtor and measure
 * numbers, and participant counts. The two participant counts load lazily: a getter that finds no
 * cached value starts an async database count, and the result is written back through the setter,
 * whose change notification lets the bound cell show it.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#endregion

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable RedundantIfElseBlock
// ReSharper disable RedundantBoolCompare
// ReSharper disable CheckNamespace
// ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable UseObjectOrCollectionInitializer

namespace Priletra.life
{
    public class AufträgePageListEntryViewModel : Raldero.Components.UI.ViewModelBase
    {
        internal AuftraegePageViewModel Parent;
        public Auftraege DbEntry { get; set; }
        /// <summary>
        /// Returns the value of the first non-deleted reference number of the given kind, or null
        /// when there is none; Referenznummern has to be set before this is read.
        /// </summary>
        public string this[int ArtID] => (from r in Referenznummern where r.ArtID == ArtID && r.TechDaten.Geloescht == false select r.Wert).FirstOrDefault();


        public IEnumerable<Priletra.life.data.EntityClasses.Referenznummern> Referenznummern;
        public Dictionary<int, string> FilterFelderWerte;
        public object get_FilterFeld(int FeldId)
        {
            // s stays null when no values dictionary is set or the field has no entry in it.
            string s = null;
            FilterFelderWerte?.TryGetValue(FeldId, out s);
            var c = Parent?.Merkmale?.FirstOrDefault(x => x.ID == FeldId);
            // With a matching column, the raw text is converted; if that gives null, the column's
            // default display text is used, then its converted default value. Without a column the
            // raw text is returned unchanged.
            return c != null ? (c.Convert(s) ?? c.StandardWertDisplayText ?? c.Convert(c.StandardWert)) : s;
        }

        /// <summary>
        /// Same lookup as the indexer, callable as a method with the kind ID.
        /// </summary>
        public string get_RefNr(         int artId)      => (from r in Referenznummern where r.ArtID == artId       && r.TechDaten.Geloescht == false select r.Wert).FirstOrDefault();



        public string Debitoren
        {
            get
            {
                if (DbEntry != null)
                {
                    string result = string.Empty;
                    var list = DbEntry.Debitoren.ToList();
                    foreach (AuftraegeDebitoren debi in list)
                    {
                        result += debi.Debitor.Anzeigename;
                        // The separator goes after every name except the last, e.g. debtors A and
                        // B give "A,\r\nB"; no debtors give an empty string.
                        if (debi != list.Last())
                            result += ",\r\n";
                    }
                    return result;
                }
                else
                    return string.Empty;
            }
        }

        public string EmawNummern
        {
            get
            {
                if (DbEntry != null)
                {
                    string result = string.Empty;
                    var list = DbEntry.EmawNummern.ToList();
                    foreach (AuftraegeEmawNummern mn in list)
                    {
                        // Each item shows the measure number and branch number joined by a slash,
                        // separated the same way as Debitoren.
                        result += mn.Massnahme.Massnahmenummer + "/" + mn.VerfahrenszweigNummer;
                        if (mn != list.Last())
                            result += ",\r\n";
                    }
                    return result;
                }
                else
                    return string.Empty;
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                if (DbEntry == null)
                    return null;
                else
                    return DbEntry.TechDaten;
            }
        }

        public double? TnZahlMin
        {
            get { return DbEntry?.AnzahlTnMin; }
        }

        public double? TnZahlMax
        {
            get { return DbEntry?.AnzahlTnMax; }
        }

        private double? _TnZahlAkt;
        public double? TnZahlAkt
        {
            get
            {
                // Until a count has arrived, each read returns null and starts a count query; the
                // setter later raises the change so the binding reads the number.
                if (_TnZahlAkt == null)
                    GetAktTnZahlAsync();
                return _TnZahlAkt;
            }
            set
            {
                _TnZahlAkt = value;
                Changed(nameof(TnZahlAkt));
            }
        }

        private double? _TnZahlGesamt;
        public double? TnZahlGesamt
        {
            get
            {
                if (_TnZahlGesamt == null)
                    GetGesamtTnZahlAsync();
                return _TnZahlGesamt;
            }
            set
            {
                _TnZahlGesamt = value;
                Changed(nameof(TnZahlGesamt));
            }
        }


        private async void GetGesamtTnZahlAsync()
        {
            // DbEntry must be set here, or this line throws.
            int AuftragID = DbEntry.ID;
            // Each count uses its own data context, disposed when the block ends.
            await using (var db = ConnectionManager.NewDataContext("GetGesamtTnZahlAsync"))
            {
                // Counts history rows of this entry that are not deleted, belong to a non-deleted
                // participant and are not in Zurückgewiesen status.
                var ID = await db.Teilnahmeverlauf
                                 .CountAsync(x => x.AuftragID.HasValue && x.AuftragID.Value == AuftragID &&
                                                  x.TechDaten.Geloescht == false &&
                                                  x.Teilnehmer.TechDaten.Geloescht == false &&
                                                  x.Status != (int)Raldero.Types.Enums.Teilnahmestatus.Zurückgewiesen);
                // The count goes through the property setter so the change notification reaches
                // the view.
                TnZahlGesamt = ID;
            }
        }
        private async void GetAktTnZahlAsync()
        {
            int AuftragID = DbEntry.ID;
            await using (var db = ConnectionManager.NewDataContext("GetAktTnZahlAsync"))
            {
                // Same filters as the total count, except that only rows in Aktiv status are
                // counted.
                var ID = await db.Teilnahmeverlauf
                                 .CountAsync(x => x.AuftragID.HasValue &&
                                                  x.AuftragID.Value == AuftragID &&
                                                  x.TechDaten.Geloescht == false &&
                                                  x.Teilnehmer.TechDaten.Geloescht == false &&
                                                  x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv);
                TnZahlAkt = ID;
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
