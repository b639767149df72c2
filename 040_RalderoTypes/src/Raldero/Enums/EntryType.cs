/*
 * Entry kinds numbered 0 to 16 without gaps. The first three take the implicit values 0, 1 and 2,
 * so Anwesenheiten = 3 continues the sequence.
 */
namespace Raldero.Enums
{
    public enum EntryType
    {
        EntryBaseDerived = 0,
        EintraegeBaseDerived,
        ZieleKompetenzen,
        Anwesenheiten = 3,
        Eintrag = 4,
        Feinziel = 5,
        Geplanter_Unterricht = 6,
        LUV = 7,
        Massnahmeplanung = 8,
        MP = 9,
        None = 10,
        PraktikumTätigkeit = 11,
        SingleEntry = 12,
        Teilnahmeverlauf = 13,
        Unterricht = 14,
        Zielvereinbarung = 15,
        ZV = 16
    }
}
