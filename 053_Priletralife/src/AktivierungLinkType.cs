/*
 * Holds one activation number for editing, together with its database registrations. Scalar
 * properties raise a notification from their setters, while ID, VertragsNr and VertragsKunde are
 * plain fields. The registrations live in InternalDbRegs and are exposed through DbRegs as a fresh
 * filtered copy. UpdateRegs, Add and Remove each announce DbRegs so bound views read it again.
 */
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class AktivierungLinkType : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public int ID;

        string _Aktivierungsnummer;
        public string Aktivierungsnummer
        {
            get => _Aktivierungsnummer;
            set
            {
                _Aktivierungsnummer = value;
                Changed("Aktivierungsnummer");
            }
        }

        public string _AktivierungsSec;
        public string AktivierungsSec
        {
            get => _AktivierungsSec;
            set
            {
                _AktivierungsSec = value;
                Changed("AktivierungsSec");
            }
        }

        string _Bemerkungen;
        public string Bemerkungen
        {
            get => _Bemerkungen;
            set
            {
                _Bemerkungen = value;
                Changed("Bemerkungen");
            }
        }


        bool _Sperre;
        public bool Sperre
        {
            get => _Sperre;
            set
            {
                _Sperre = value;
                Changed("Sperre");
            }
        }


        ZeitraumType _Aktivierungszeitraum;
        public ZeitraumType Aktivierungszeitraum
        {
            get => _Aktivierungszeitraum;
            set
            {
                _Aktivierungszeitraum = value;
                Changed("Aktivierungszeitraum");
            }
        }

        public int? VertragsNr;
        public string VertragsKunde;
        /// <summary>
        /// Number plus customer in parentheses, e.g. VertragsNr 17 with customer Kunde gives "17
        /// (Kunde)"; empty when no contract number is set.
        /// </summary>
        public string VertragsInfo
        {
            get
            {
                if (VertragsNr == null)
                    return string.Empty;

                return $"{VertragsNr}" + " (" + VertragsKunde + ")";
            }
        }


        public List<PriletraAktivierungsnummernDbReg> InternalDbRegs = new List<PriletraAktivierungsnummernDbReg>();
        string FilterReg;
        /// <summary>
        /// Only stores the filter text; the filtering runs in the DbRegs getter on the next read.
        /// </summary>
        internal void UpdateRegs(string SearchReg)
        {
            FilterReg = SearchReg;
            Changed("DbRegs");
        }

        public void UpdateValues(PriletraAktivierungsnummern Entry)
        {
            Aktivierungsnummer = Entry.Aktivierungsnummer;
            AktivierungsSec = Entry.AktivierungsSec;
            Sperre = Entry.Sperre;
            Bemerkungen = Entry.Bemerkungen;
            Aktivierungszeitraum = new ZeitraumType();
            Aktivierungszeitraum = Entry.Aktivierungszeitraum;

            VertragsNr = Entry.VertragsNr;

            using (var db = ConnectionManager.NewDataContext())
            {
                // Single needs exactly one contract with this number and version and throws on
                // none or several. Without a contract number the name is empty.
                VertragsKunde = Entry.VertragsNr != null ? db.Verträge.Where(x => x.VertragsNr == Entry.VertragsNr &&
                                                                                  x.Version == Entry.VertragVersion)
                                                                      .Select(x => x.Kunde.Anzeigename)
                                                                      .Single() : "";
            }

            // VertragsInfo depends on the plain fields set above, so it needs its own
            // notification.
            Changed("VertragsInfo");
        }

        public List<PriletraAktivierungsnummernDbReg> DbRegs
        {
            get
            {
                // A null or empty filter returns a copy of all registrations.
                if (string.IsNullOrEmpty(FilterReg))
                    return InternalDbRegs.ToList();

                // A filter that parses as an integer also matches KundenNr exactly; "-1" parses
                // but counts as no number because -1 marks that case.
                var SearchKdNr = -1;
                if (!int.TryParse(FilterReg, out SearchKdNr))
                    SearchKdNr = -1;


                // Name matching is a case-insensitive substring test, e.g. filter "12" matches
                // KundenNr 12 and any Bezeichnung or Anzeigename containing "12".
                return InternalDbRegs
                       .Where(x => x.Bezeichnung.ToLower().Contains(FilterReg.ToLower()) |
                                   x.Anzeigename.ToLower().Contains(FilterReg.ToLower()) |
                                  (SearchKdNr != -1 ? x.KundenNr == SearchKdNr : false))
                      .ToList();
            }
        }

        public void Add(PriletraAktivierungsnummernDbReg Entry)
        {
            InternalDbRegs.Add(Entry);
            Changed("DbRegs");
        }

        public void Remove(PriletraAktivierungsnummernDbReg Entry)
        {
            InternalDbRegs.Remove(Entry);
            Changed("DbRegs");
        }
    }
}
