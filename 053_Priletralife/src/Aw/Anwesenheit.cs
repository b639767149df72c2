/*
 * Holds five settable sequences: Tn entries, TnText entries, Legende entries and two lists of
 * string pairs. Each property starts as default! and so stays null until a caller assigns it.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.DB;
using Priletra.life.Types;

using System.Collections.Generic;

namespace Priletra.life.Aw
{
    public class Anwesenheit
    {
        public IEnumerable<Tn> Tn { get; set; } = default!;
        public IEnumerable<TnText> Texte { get; set; } = default!;
        public IEnumerable<Legende> Legende { get; set; } = default!;
        public IEnumerable<Raldero.Infrastructure.WritableTuple<string, string>> LegendeVerbleibsgruende { get; set; } = default!;
        public IEnumerable<Raldero.Infrastructure.WritableTuple<string, string>> LegendeBeendigungsgruende { get; set; } = default!;
    }
}
