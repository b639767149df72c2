/*
 * Groups several BuchungslistPosten into one list row that presents itself as a single posting.
 * Most scalar properties are taken from the first shown child entry, while dates, IDs, sequence
 * numbers, the selection state and the total are aggregated across all shown children. Add
 * subscribes to each child's PropertyChanged and re-raises the group's derived properties, so
 * bound views refresh. Setters of the copied properties discard their value, so the group can only
 * be changed through its children.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Priletra.life.Resources;
    using Raldero.Types.Enums;

    public class BuchungslistPostenGroup : BuchungslistPosten
    {
        /// <summary>
        /// Clear sets this to null and Add recreates it, so every reader goes through Einzelposten,
        /// which handles the null case.
        /// </summary>
        private List<BuchungslistPosten> _Einzelposten = new List<BuchungslistPosten>();

        /// <summary>
        /// Only children whose Show is true count; hidden entries drop out of every aggregate
        /// below. The Where query is lazy, so each access re-filters the current list.
        /// </summary>
        public override IEnumerable<BuchungslistPosten> Einzelposten
        {
            get 
            {
                return _Einzelposten == null ? Enumerable.Empty<BuchungslistPosten>() : _Einzelposten.Where(e => e.Show);
            }
        }

        /// <summary>
        /// Reads the first shown entry, on the assumption that grouped entries share their
        /// quantity; an assigned value is discarded.
        /// </summary>
        public override decimal Anzahl
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Anzahl : 0;
            }
            set
            {
            }
        }

        public override Buchungsart Buchungsart
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Buchungsart : Buchungsart.Unknown;
            }
            set
            {
            }
        }

        public override Buchungsstatus Status
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Status : Buchungsstatus.Unknown;
            }
            set
            {
            }
        }

        /// <summary>
        /// Multiplies the first entry's amount and quantity by the number of shown entries, e.g.
        /// Betrag 10, Anzahl 2 and three entries give 60.
        /// </summary>
        public override decimal Gesamt
        {
            get
            {
                return Betrag * Anzahl * Buchungen;
            }
        }

        /// <summary>
        /// Counts shown entries only; the result feeds Gesamt.
        /// </summary>
        public override decimal Buchungen
        {
            get
            {
                return Einzelposten.Count();
            }
        }

        /// <summary>
        /// With no shown entries, the resource text Strings.TopError is returned instead of a name.
        /// </summary>
        public override string Bezeichnung
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Bezeichnung : Strings.TopError;
            }
            set
            {
            }
        }

        public override int Debitor
        {
            get
            {
                // -1 marks an empty group, since no child supplies a debtor.
                return Einzelposten.Any() ? Einzelposten.First().Debitor : -1;
            }
            set
            {
            }
        }

        public override string Leistungsart
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Leistungsart : Strings.TopError;
            }
            set
            {
            }
        }

        public override decimal Betrag
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().Betrag : 0;
            }
            set
            {
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                // An empty group reports read-only, so no edits are offered on it.
                return Einzelposten.Any() ? Einzelposten.First().IsReadOnly : true;
            }
            set
            {
            }
        }

        public override bool IstRemove
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().IstRemove : false;
            }
            set
            {
            }
        }

        public override bool IstKorrektur
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().IstKorrektur : false;
            }
            set
            {
            }
        }

        public override bool IstKorrekturFest
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().IstKorrekturFest : false;
            }
            set
            {
            }
        }

        public override string LfNrStr 
        { 
            get
            {
                // Entries without a number are left out before the text is formatted.
                var liste = Einzelposten.Where(p => p.LfNr.HasValue);
                if (!liste.Any())
                {
                    return null;
                }
                // One or two numbers are joined in ascending order, e.g. "4, 7"; Substring(2)
                // strips the leading ", " added before the first item.
                if (liste.Count() < 3)
                {
                    string text = "";
                    foreach (var item in liste.OrderBy(p => p.LfNr))
                    {
                        text += ", " + item.LfNrStr;
                    }
                    return text.Substring(2);
                }
                // Three or more numbers collapse to lowest-highest, e.g. "4-9", even if there are
                // gaps in between.
                var range = liste.OrderBy(p => p.LfNr);
                return range.First().LfNrStr + "-" + range.Last().LfNrStr;
            }
        }

        public override int? LfNr
        {
            get
            {
                // Nullable ordering puts null before any value, so one shown entry without LfNr
                // makes this null; an empty group also yields null.
                return Einzelposten.OrderBy(p=>p.LfNr).Select(p=>p.LfNr).FirstOrDefault();
            }
            set
            {
            }
        }

        public override string BezugNrStr
        {
            get
            {
                // Same formatting as LfNrStr, applied to BezugNr.
                var liste = Einzelposten.Where(p => p.BezugNr.HasValue);
                if (!liste.Any())
                {
                    return null;
                }
                if (liste.Count() < 3)
                {
                    string text = "";
                    foreach (var item in liste.OrderBy(p => p.BezugNr))
                    {
                        text += ", " + item.BezugNrStr;
                    }
                    return text.Substring(2);
                }
                var range = liste.OrderBy(p => p.BezugNr);
                return range.First().BezugNrStr + "-" + range.Last().BezugNrStr;
            }
        }

        public override string SH
        {
            get
            {
                return Einzelposten.Any() ? Einzelposten.First().SH : Strings.TopError;
            }
            set
            {
            }
        }

        public void Clear()
        {
            _Einzelposten.Clear();
            _Einzelposten = null;
        }

        /// <summary>
        /// The list is recreated here if Clear has set it to null.
        /// </summary>
        public void Add(BuchungslistPosten Entry)
        {
            if(_Einzelposten == null)
            {
                _Einzelposten = new List<BuchungslistPosten>();
            }
            _Einzelposten.Add(Entry);
		    // Child changes are forwarded unchanged through PropertyHasChanged, so a listener on
		    // the group also sees them.
		    Entry.PropertyChanged += EntryChanged;
            // A new entry can shift every aggregate, so each derived property is announced again,
            // including the date strings that depend on DatumVon and DatumBis.
            Changed(nameof(Einzelposten));
            Changed(nameof(Anzahl));
            Changed(nameof(LfNrStr));
            Changed(nameof(BezugNrStr));
            Changed(nameof(Gesamt));
            Changed(nameof(DatumVon));
            Changed(nameof(DatumBis));
            Changed(nameof(DatumVonString));
            Changed(nameof(DatumBisString));
        }

        private void EntryChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyHasChanged(e);
        }

        public override string DatumVonString
        {
            get
            {
                // A range that is a single day, including an empty group where both dates are
                // today, gives null so no separate from-date is shown.
                if(DatumVon == DatumBis)
                {
                    return null;
                }
                // Formatted with the fixed pattern dd.MM.yyyy, e.g. 05.03.2024.
                return DatumVon.ToString("dd.MM.yyyy");
            }
        }

        public override string DatumBisString
        {
            get
            {
                // Mirrors DatumVonString so both strings are null together.
                if (DatumVon == DatumBis)
                {
                    return null;
                }
                return DatumBis.ToString("dd.MM.yyyy");
            }
        }

        public override DateTime DatumVon 
        { 
            get 
            {
                // Earliest DatumVon of the shown entries; without entries today's date is
                // returned.
                DateTime? von = null;
                foreach (var einzel in Einzelposten)
                {
                    if (von == null || einzel.DatumVon < von)
                    {
                        von = einzel.DatumVon;
                    }
                }
                return von == null ? DateTime.Now.Date : (DateTime)von; 
            }
        }
        public override DateTime DatumBis 
        { 
            get 
            {
                // Latest DatumBis of the shown entries; without entries today's date is returned.
                DateTime? bis = null;
                foreach (var einzel in Einzelposten)
                {
                    if (bis == null || einzel.DatumBis > bis)
                    {
                        bis = einzel.DatumBis;
                    }
                }
                return bis == null ? DateTime.Now.Date : (DateTime)bis; 
            }
        }

        public int? VonID
        {
            get
            {
                // Smallest ID of the shown entries, or null when none is shown.
                int? Nr = null;
                foreach (var einzel in Einzelposten)
                {
                    if (Nr == null || einzel.ID < Nr)
                    {
                        Nr = einzel.ID;
                    }
                }
                return Nr;
            }
        }

        public int? BisID
        {
            get
            {
                // Largest ID of the shown entries, or null when none is shown.
                int? Nr = null;
                foreach (var einzel in Einzelposten)
                {
                    if (Nr == null || einzel.ID > Nr)
                    {
                        Nr = einzel.ID;
                    }
                }
                return Nr;
            }
        }

        public override bool? Choosen
        {
            get
            {
                // Entries whose Choosen is null are ignored. Once both flags are false the result
                // is mixed and the loop stops early.
                bool alleja = true;
                bool allenein = true;
                foreach (var einzel in Einzelposten)
                {
                    if (einzel.Choosen != null)
                    {
                        if(einzel.Choosen == true)
                        {
                            allenein = false;
                            if (!alleja)
                            {
                                break;
                            }
                        }
                        else
                        {
                            alleja = false;
                            if (!allenein)
                            {
                                break;
                            }
                        }
                    }
                }
                // All true gives true, all false gives false, mixed gives null. An empty group, or
                // one whose entries are all null, returns true because alleja is never cleared.
                if (alleja) return true;
                if (allenein) return false;
                return null;
            }
            set
            {
                foreach (var einzel in Einzelposten)
                {
                    // Both null and false clear every child, so assigning the mixed state
                    // deselects the whole group.
                    einzel.Choosen = value == true ? true : false;
                }
            }
        }

        /// <summary>
        /// The group is visible only while at least one of its children is shown.
        /// </summary>
        public override bool Show
        {
              get
            {
                return Einzelposten.Any();
            }
        }
    }
}
