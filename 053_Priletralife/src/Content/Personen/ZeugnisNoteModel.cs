/*
 * Holds one subject grade from a named certificate together with its issue date. All values are
 * fixed at construction.
 */
using System;

namespace Priletra.life.Content.Personen
{
    internal class ZeugnisNoteModel
    {
        public ZeugnisNoteModel(string zeugnisName, string fachbezeichnung, double notenwert, DateTime? ausstellungsdatum)
        {
            this.Zeugnis = zeugnisName;
            this.Fach = fachbezeichnung;
            this.Note = notenwert;
            this.Datum = ausstellungsdatum;
        }

        public string Zeugnis { get; }
        public string Fach { get; }
        public double Note { get; }
        public DateTime? Datum { get; }
    }
}
