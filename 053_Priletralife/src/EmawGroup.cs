/*
 * Models a node in the EMAW tree that holds child EmawObjects, which can be single events or
 * nested groups, in SubItems. Dates, child counts, the deletion flag and the event list are
 * recomputed from the children on every read, and nothing is cached. The optional Data record adds
 * its own date to the range; when Data is null, Massnahme and TnCoSachID fall back to the first
 * child. Visibility is the group's own ShowItems flag combined with that of every ancestor group.
 * GetFörderZeitraum searches the children's documents in the library for a funding period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using Priletra.life.Qls;

namespace Priletra.life
{
    public abstract class EmawGroup : EmawObject
    {
        public bool HasKunde
        {
            get { return false; }
        }

        public bool IsGroup
        {
            get { return true; }
        }

        public override string EreignisDatum
        {
            // Shows a single date when the oldest and newest fall on the same calendar day, and
            // otherwise a range such as "01.03.2021 - 05.03.2021", formatted by the current
            // culture.
            get { return OldestDate.Date == NewestDate.Date ? OldestDate.ToShortDateString() : OldestDate.ToShortDateString() + " - " + NewestDate.ToShortDateString(); }
        }

        public bool Unsigned
        {
            get { return false; }
        }

        public override int ChildCount
        {
            // Adds up each child's ChildCount, recursing through nested groups, so an empty group
            // gives 0.
            get { return SubItems.Sum(x => x.ChildCount); }
        }

        private Thickness _Margin = new Thickness(5, 3, 5, 3);

        public override bool GeloeschtTnOderAuftrag
        {
            get
            {
                // True only when there is at least one child and every child reports deleted; an
                // empty group gives false.
                return SubItems.Any()
                       && !SubItems.Any(x => !x.GeloeschtTnOderAuftrag);
            }
        }

        /// <summary>
        /// This list is public and mutable, and every aggregate below walks it again on each read.
        /// </summary>
        public List<EmawObject> SubItems = new List<EmawObject>();

        public override DateTime NewestDate
        {
            get
            {
                // Starts from Data's date, or MinValue without Data, and keeps the latest child
                // date. For example, with no Data and children at 2.3. and 5.3., the result is
                // 5.3.; with no Data and no children it stays MinValue.
                var Datum = Data == null ? DateTime.MinValue : Data.EreignisDatum;
                foreach (EmawObject e in SubItems.AsEnumerable())
                {
                    var data = e.NewestDate;
                    if (Datum < data)
                        Datum = data;
                }
                return Datum;
            }
        }

        public override DateTime OldestDate
        {
            get
            {
                // Mirrors NewestDate: it starts from MaxValue without Data and keeps the earliest
                // child date.
                var Datum = Data == null ? DateTime.MaxValue : Data.EreignisDatum;
                foreach (EmawObject e in SubItems.AsEnumerable())
                {
                    var data = e.OldestDate;
                    if (Datum > data)
                        Datum = data;
                }
                return Datum;
            }
        }

        public Thickness Margin
        {
            get { return _Margin; }
        }

        public double LeftMargin
        {
            // The setter adds 5 before storing the value, so setting LeftMargin to 10 and reading
            // it back gives 15.
            get { return _Margin.Left; }
            set
            {
                _Margin = new Thickness(value + 5, 3, 5, 3);
                // Margin is a new Thickness, so the change is reported under Margin, the property
                // that exposes it.
                Changed(nameof(Margin));
            }
        }

        private bool _ShowItems { get; set; }
        public override bool ShowItems
        {
            // The effective value is the group's own flag ANDed with every ancestor group's
            // ShowItems, recursively. A parent that is not an EmawGroup does not restrict it.
            get { return _ShowItems && (Group == null || !(Group is EmawGroup) || ((EmawGroup)Group).ShowItems); }
            set
            {
                _ShowItems = value;
                // Notifies the whole subtree, because a nested group's effective ShowItems depends
                // on this flag.
                SubChanged(nameof(ShowItems));
            }
        }

        /// <summary>
        /// Walks depth-first and notifies each child before the group itself.
        /// </summary>
        public void SubChanged(string Propertyname)
        {
            foreach (EmawObject e in SubItems)
            {
                if (e is EmawGroup)
                    ((EmawGroup)e).SubChanged(Propertyname);
                else
                    e.Changed(Propertyname);
            }
            Changed(Propertyname);
        }

        /// <summary>
        /// Searches in three passes: first events whose EreignisArt contains "anmeldungkontakt",
        /// ignoring case; then any containing "anmeldung"; then any event whose period has Von or
        /// Bis. The first two passes return the first readable document's period even when it is
        /// empty. Events whose file is not found are skipped, and an empty ZeitraumType is returned
        /// when no pass succeeds.
        /// </summary>
        public static ZeitraumType GetFörderZeitraum(IEnumerable<EmawEreignis> Ereignisse, OnlineDokumentenBibliothek library)
        {
            foreach (EmawEreignis e in Ereignisse)
            {
                if (e.Data.EreignisArt.ToLower().Contains("anmeldungkontakt"))
                {
                    OnlineDirectoryEntryFile f = library.GetFileByID(e.Data.DokumentID, false);
                    if (f != null)
                        using (var zstream = f.ToStream(true, true, true))
                            return emawUi.EmawData.CreateEmawData(zstream).GetFörderzeitraum();
                }
            }
            foreach (EmawEreignis e in Ereignisse)
            {
                if (e.Data.EreignisArt.ToLower().Contains("anmeldung"))
                {
                    OnlineDirectoryEntryFile f = library.GetFileByID(e.Data.DokumentID, false);
                    if (f != null)
                        using (var zstream = f.ToStream(true, true, true))
                            return emawUi.EmawData.CreateEmawData(zstream).GetFörderzeitraum();
                }
            }
            foreach (EmawEreignis e in Ereignisse)
            {
                OnlineDirectoryEntryFile f = library.GetFileByID(e.Data.DokumentID, false);
                if (f != null)
                    using (var zstream = f.ToStream(true, true, true))
                    {
                        ZeitraumType Plausibel = emawUi.EmawData.CreateEmawData(zstream).GetFörderzeitraum();
                        if (Plausibel.Von.HasValue || Plausibel.Bis.HasValue)
                            return Plausibel;
                    }
            }
            return new ZeitraumType();
        }

        public ZeitraumType GetFörderZeitraum(OnlineDokumentenBibliothek library)
        {
            // Direct event children are tried first. Only when their period is empty are the child
            // groups searched recursively, in order, and the first non-empty result is returned.
            var Result = GetFörderZeitraum(SubItems.OfType<EmawEreignis>().ToArray(), library);
            if (!Result.Von.HasValue && !Result.Bis.HasValue)
            {
                foreach (var e in SubItems.OfType<EmawGroup>().ToArray())
                {
                    var r = e.GetFörderZeitraum(library);
                    if (r.Von.HasValue || r.Bis.HasValue)
                        return r;
                }
                return new ZeitraumType();
            }
            return Result;

        }

        public override string Massnahme
        {
            get
            {
                if (Data == null)
                {
                    EmawObject e = SubItems.FirstOrDefault();
                    if (e == null)
                        return "";
                    return e.Massnahme;
                }
                // Builds "Maßnahme: " followed by MassnahmeNr and " VZ ", then the Verfahrenszweig
                // of a TRF built from TraegerNr.
                var f = new TRF(Data.TraegerNr);
                return "Maßnahme: " + Data.MassnahmeNr + " VZ " + f.Verfahrenszweig;
            }
        }

        public override string TnCoSachID
        {
            get
            {
                if (Data == null)
                {
                    EmawObject e = SubItems.FirstOrDefault();
                    if (e == null)
                        return "";
                    return e.TnCoSachID;
                }
                // When KundeCosachID is null this returns null, not the empty string used above.
                return Data.KundeCosachID?.ToString();
            }
        }

        public LoadEmawEreignis Data { get; set; }

        public override IEnumerable<EmawEreignis> GetEreignisse()
        {
            // Flattens the events of every descendant, recursing through nested groups.
            return SubItems
                    .SelectMany(x => x.GetEreignisse());
        }
    }
}
