/*
 * A plain data holder with one date and four text properties, and no behaviour of its own.
 */
using Priletra.life.Dokumentationsverwaltung.Controller;
using System;

namespace Priletra.life.Content.Doku.Berichte
{
    class PrintModel
    {
        public DateTime Datum { get; set; }

        public string Art { get; set; }

        public string Bezeichnung { get; set; }

        public string Status { get; set; }

        public string Bemerkungen { get; set; }

    }
}
