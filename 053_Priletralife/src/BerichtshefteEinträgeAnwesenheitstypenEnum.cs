namespace Priletra.life
{
    /// <summary>
    /// Where a report-book entry's trainee was on that day (the entry's stored attendance kind),
    /// in the order the report book's pick list shows them after the plain Anwesend.
    /// </summary>
    public enum BerichtshefteEinträgeAnwesenheitstypenEnum
    {
        Anwesend,
        AnwesendBetrieb,
        AnwesendBerufsschule,
        AnwesendÜAU,
        AnwesendSonstige,
        AbwesenheitKrank,
        AbwesenheitSonstige,
        Ferien
    }
}
