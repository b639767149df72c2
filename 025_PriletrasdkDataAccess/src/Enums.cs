namespace Priletra.sdk.DataAccess
{
    public enum RessourcenZuweisungStatus
    {
        Vorgemerkt = 0,
        Reserviert = 1,
        Gebucht = 2,
        Storniert = 3,
        Abgerechnet = 4
    }

    public enum RessourcenZuweisungQuelleArten
    {
        Mitgliedschaften
    }

    public enum Intervall
    {
        Einmal,
        Monat,
        Quartal,
        Halbjahr,
        Jahr
    }

    public enum BerichtshefteintragStatus
    {
        Neu = 0,
        KorrekturErforderlich = 1,
        KorrekturErfolgt = 2,
        Akzeptiert = 3,
        AkzeptiertAbgeschlossen = 4
    }

    public enum BerichtsheftZeitraumEinheit
    {
        Minuten = 0,
        Stunden = 1,
        UE = 2
    }

    /// <summary>
    /// Attendance type of a report book entry; the service sends it as a number.
    /// </summary>
    public enum AwStatus
    {
    }
}
