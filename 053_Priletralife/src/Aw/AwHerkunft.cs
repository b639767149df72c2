/*
 * Enumerates where an attendance record can come from. Through its AwHerkunft attribute, each
 * member carries a display description and an array of AwAutoKeys. User is the only member whose
 * key array is empty.
 */
namespace Priletra.life.Aw;

public enum AwHerkunft
{
    [AwHerkunft(Description = "Benutzer", Keys = new AwAutoKeys[] { })]
    User = 0,
    [AwHerkunft(Description = "AU - Bescheinigungen", Keys = new AwAutoKeys[] { AwAutoKeys.AWID })]
    AUBescheinigung = 1,
    [AwHerkunft(Description = "Unterrichte", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.FZM })]
    Unterrichte = 2,
    [AwHerkunft(Description = "Tätigkeiten", Keys = new AwAutoKeys[] { AwAutoKeys.AWID })]
    Tätigkeit = 3,
    [AwHerkunft(Description = "Urlaubsplanung", Keys = new AwAutoKeys[] { AwAutoKeys.AWID })]
    Urlaubsplanung = 4,
    [AwHerkunft(Description = "Zeiterfassung", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.AW2ID, AwAutoKeys.AWM, AwAutoKeys.FZM })]
    Zeiterfassung = 5,
    [AwHerkunft(Description = "Zeiterfassung-ASES", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.AWM })]
    ZeiterfassungASES = 6,
    [AwHerkunft(Description = "Zeiterfassung-AIDA", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.AWM, AwAutoKeys.FZM })]
    ZeiterfassungAIDA = 7,
    [AwHerkunft(Description = "Dokumentation", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.AW2ID })]
    EinträgeBase = 8,

    /// <summary>
    /// The two Blockfunktion values are single high bits: bit 29 (536870912) and bit 30
    /// (1073741824). They lie far above the sequential values 0 to 8, so they cannot collide with
    /// them. BlockfunktionPL lists PLID and PLM where the other sources list AWID and AWM.
    /// </summary>
    [AwHerkunft(Description = "Blockfunktion (Anwesenheit)", Keys = new AwAutoKeys[] { AwAutoKeys.AWID, AwAutoKeys.AWM, AwAutoKeys.FZM, AwAutoKeys.BM, AwAutoKeys.AH })]
    BlockfunktionAW = 0x20000000,
    [AwHerkunft(Description = "Blockfunktion (Planung)", Keys = new AwAutoKeys[] { AwAutoKeys.PLID, AwAutoKeys.PLM, AwAutoKeys.BM })]
    BlockfunktionPL = 0x40000000,
}
