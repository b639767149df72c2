/*
 * Specific entry kinds with values 0 and 1, then a jump to 20 through 28.
 */
namespace Raldero.Enums
{
    public enum SpecificEntryType
    {
        MaßnahmeplanungTn = 0,

        Feinziele = 1,

        Zielvereinbarungen = 20,
        Agreement = 21,
        Feinziel = 22,
        Fine = 23,
        LuvPlan = 24,
        MP = 25,
        Planung = 26,
        Task = 27,
        Zielvereinbarung = 28
    }
}
