namespace Priletra.sdk.DataAccess.Models.Priletra.life.Types
{
    // The service sends these as numbers; only members the SDK names are listed.
    public enum GeschlechtType
    {
    }

    public enum UnterbringungsType
    {
    }

    public enum Teilnahmestatus
    {
        Aktiv = 0,
        Inaktiv = 1,
        Abgebrochen = 2,
        Beendet = 3,
        Wartet = 4
    }

    public enum GruppenZuordnungType
    {
    }

    public enum RefernznummernType
    {
    }

    public enum BankkontoNutzungsarten
    {
    }
}
