/*
 * Turns a participant profile entity and its related rows into a read-only object for printing.
 * The constructor copies the profile's scalar values. It wraps each row of the four related
 * sequences in its own print model. The course history is handed through without a wrapper. After
 * construction no property can be reassigned.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    public class TeilnehmerprofilPrintModel
    {
        public TeilnehmerprofilPrintModel(Teilnehmerprofil dbItem,
            IEnumerable<TeilnehmerprofilBerufsorte> dbOrte,
            IEnumerable<TeilnehmerprofilBerufswuensche> dbWuensche,
            IEnumerable<TeilnehmerprofilEigenschaften> dbEigenschaften,
            IEnumerable<TeilnehmerprofilKenntnisse> dbKenntnisse,
            Teilnahmeverlauf teilnahmeverlauf)
        {
            // dbItem must not be null, because this first access would throw a
            // NullReferenceException before any property is set.
            this.NachfrageTyp = dbItem.NachfrageTyp;
            this.Bildungsabschluss = dbItem.Bildungsabschluss;
            this.Eintrittstermin = dbItem.Eintrittstermin;
            this.Entfernung = dbItem.Entfernung;
            this.Fuehrerschein = dbItem.Fuehrerschein;
            this.Fahrzeug = dbItem.Fahrzeug;
            this.EveLiegtVor = dbItem.EveLiegtVor;
            this.EveBelehrungDatum = dbItem.EveBelehrungDatum;
            this.EveBelehrung = dbItem.EveBelehrung;
            this.AnBAGesendet = dbItem.AnBAGesendet;

            // These Select projections are deferred, so nothing is converted here. Each
            // enumeration of a property runs over the source sequence again and builds new print
            // models. The sequences passed in must therefore still be readable when the print
            // reads them, and a null sequence throws at once.
            this.Berufsorte = dbOrte.Select(x => new BerufsortPrintModel(x));
            this.Berufswuensche = dbWuensche.Select(x => new BerufswunschPrintModel(x));
            this.Eigenschaften = dbEigenschaften.Select(x => new EigenschaftPrintModel(x));
            this.Kenntnisse = dbKenntnisse.Select(x => new KenntnisPrintModel(x));

            this.Teilnahmeverlauf = teilnahmeverlauf;
        }

        public string NachfrageTyp { get; }
        public bool AnBAGesendet { get; }
        public string Bildungsabschluss { get; }
        public DateTime? Eintrittstermin { get; }
        public int? Entfernung { get; }
        public bool Fuehrerschein { get; }
        public bool Fahrzeug { get; }
        public bool EveLiegtVor { get; }
        public DateTime? EveBelehrungDatum { get; }
        public string EveBelehrung { get; }

        public IEnumerable<BerufsortPrintModel> Berufsorte { get; }
        public IEnumerable<BerufswunschPrintModel> Berufswuensche { get; }
        public IEnumerable<EigenschaftPrintModel> Eigenschaften { get; }
        public IEnumerable<KenntnisPrintModel> Kenntnisse { get; }
        public Teilnahmeverlauf Teilnahmeverlauf { get; }
    }
}
