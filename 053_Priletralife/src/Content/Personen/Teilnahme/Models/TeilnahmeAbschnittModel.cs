/*
 * Builds a display model for one participation stage out of a TeilnahmeverlaufsStufen record, an
 * optional order and an optional order stage. The constructor copies the stage's fields, and every
 * other member is derived from them when read. Start and end dates prefer the real period over the
 * planned one, each end on its own, so the tooltips and ZeitraumText show which source was used.
 * The location text walks a fallback chain from the stage to the order, and looks up an address
 * name in MainModule.ActMandant when only an ID is known.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;

namespace Priletra.life.Content.Personen.Teilnahme.Models
{
    public class TeilnahmeAbschnittModel
    {
        public TeilnahmeAbschnittModel(
            TeilnahmeverlaufsStufen abschnitt,
            Auftraege? auftrag,
            AuftraegeStufen? auftragAbschnitt
        )
        {
            Auftrag = auftrag;
            AuftragAbschnitt = auftragAbschnitt;
            Id = abschnitt.ID;
            // The label falls back from the order stage's name to the stage's GrundKeineStufe and
            // then to "Teilnahme"; with no order stage and a null GrundKeineStufe, the label is
            // "Teilnahme".
            Bezeichnung = auftragAbschnitt?.Bezeichnung ?? abschnitt.GrundKeineStufe ?? "Teilnahme";
            TeilnahmeverlaufId = abschnitt.TeilnahmeverlaufID;
            RealerZeitraum = abschnitt.RealerZeitraum;
            GeplanterZeitraum = abschnitt.GeplanterZeitraum;
            Standort = abschnitt.Standort;
            IstExtern = abschnitt.IstExtern;
            StandortID = abschnitt.StandortID;
            // The stored numeric status is cast straight to the enum, so any value is accepted
            // without a range check.
            Status = (Teilnahmestatus)abschnitt.Status;
        }

        public Teilnahmestatus Status { get; set; }
        public string ToolTipEinstieg => RealerZeitraum.Von is null ? "Geplantes Einstiegsdatum" : "Tatsächliches Einstiegsdatum";
        public string ToolTipAusstieg => RealerZeitraum.Bis is null ? "Geplantes Ausstiegsdatum" : "Tatsächliches Ausstiegsdatum";

        /// <summary>
        /// Each end is chosen separately: a null real Von and a planned Von of 1 March give 1
        /// March, and ToolTipEinstieg then reads "Geplantes Einstiegsdatum".
        /// </summary>
        public DateTime? Einstieg => RealerZeitraum.Von ?? GeplanterZeitraum.Von;
        public DateTime? Ausstieg => RealerZeitraum.Bis ?? GeplanterZeitraum.Bis;

        /// <summary>
        /// There are four cases, depending on which ends are known: neither gives "keine
        /// Zeitraumangabe", only Ausstieg gives "bis zum" with the short date, and both give a
        /// range in short-date format.
        /// </summary>
        public string ZeitraumText =>
            Einstieg is null && Ausstieg is null ? "keine Zeitraumangabe" :
            Einstieg is null ? $"bis zum {Ausstieg:d}" :
            Ausstieg is null ? $"ab dem zum {Einstieg:d}" :
            $"{Einstieg:d} - {Ausstieg:d}";

        public bool ZeitraumWarn => Einstieg is null && Ausstieg is null;

        /// <summary>
        /// This is equivalent to Einstieg not being null, because Einstieg takes the same two
        /// sources.
        /// </summary>
        public bool HasEinstieg => RealerZeitraum.Von.HasValue || GeplanterZeitraum.Von.HasValue;
        public bool HasAusstieg => RealerZeitraum.Bis.HasValue || GeplanterZeitraum.Bis.HasValue;
        public bool IstExtern { get; set; }

        /// <summary>
        /// The checks run in this order: the external flag, the stage's location object, a lookup
        /// of the stage's StandortID, the order's location object, then a lookup of the order's
        /// StandortID, and the result is null when none applies. An ID with no matching address
        /// makes FirstOrDefault return null, and the text becomes "()".
        /// </summary>
        public string StandortText =>
            IstExtern ?
                $"(extern - abwesend)" :
            Standort is not null ?
                $"({Standort.Anzeigename})" :
            StandortID is not null ?
                $"({MainModule.ActMandant.Adressen.Where(x => x.ID == StandortID.Value).Select(x => x.Anzeigename).FirstOrDefault()})" :
            Auftrag?.Standort is not null ?
                $"({Auftrag.Standort.Anzeigename})" :
            Auftrag?.StandortID is not null ?
                $"({MainModule.ActMandant.Adressen.Where(x => x.ID == Auftrag.StandortID.Value).Select(x => x.Anzeigename).FirstOrDefault()})" :
                null;

        public FirmenAdressen? Standort { get; set; }
        public ZeitraumType GeplanterZeitraum { get; set; }
        public ZeitraumType RealerZeitraum { get; set; }
        public string Bezeichnung { get; set; }
        public int? StandortID { get; set; }
        public int Id { get; set; }
        public int TeilnahmeverlaufId { get; set; }
        public Auftraege? Auftrag { get; set; }
        public AuftraegeStufen? AuftragAbschnitt { get; set; }
    }
}
