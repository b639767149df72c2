/*
 * Holds one selectable lesson-content entry: an id, four text parts and a display label built from
 * them. The explicit constructor and Deconstruct use the same parameter order, so instances can be
 * built and taken apart positionally.
 */
namespace Priletra.life.Managers
{
    public record UnterrichteInhalteSelectionModel
    {
        public UnterrichteInhalteSelectionModel(
            int Id,
            string Abschnitt,
            string Abschnittsname,
            string Thema,
            string Methode)
        {
            this.Id = Id;
            this.Abschnitt = Abschnitt;
            this.Abschnittsname = Abschnittsname;
            this.Thema = Thema;
            this.Methode = Methode;
        }

        public int Id { get; init; } 
        public string Abschnitt { get; init; }
        public string Abschnittsname { get; init; }
        public string Thema { get; init; }
        public string Methode { get; init; }
        public string Bezeichnung 
        { 
            get 
            {
                // Uses a space only when both section parts are present, e.g. "2" and "Intro" give
                // "2 Intro", while null and "Intro" give "Intro". With both null it falls back to
                // Thema, then to "keine Angabe".
                return Abschnitt != null || Abschnittsname != null
                        ? Abschnitt + (Abschnitt == null || Abschnittsname == null ? "" : " ") + Abschnittsname
                        : Thema ?? "keine Angabe";
            } 
        }

        /// <summary>
        /// The out parameters follow the constructor's order, so "var (id, abschnitt, name, thema,
        /// methode) = model" works.
        /// </summary>
        public void Deconstruct(
            out int Id,
            out string Abschnitt,
            out string Abschnittsname,
            out string Thema,
            out string Methode)
        {
            Id = this.Id;
            Abschnitt = this.Abschnitt;
            Abschnittsname = this.Abschnittsname;
            Thema = this.Thema;
            Methode = this.Methode;
        }
    }
}
