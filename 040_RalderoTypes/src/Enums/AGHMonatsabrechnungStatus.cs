/*
 * Lists the states of a monthly settlement (Monatsabrechnung) as an enum with explicit numbers.
 * Members 0 to 11 carry a Display2 attribute with a short German label followed by a longer German
 * sentence; members 12 to 25 carry none. The declaration order is not the numeric order, so the
 * explicit values, not the positions, identify each state.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum AGHMonatsabrechnungStatus
    {
        [Display2("schreibgeschützt", "Monatsabrechnung kann nicht geändert werden")]
        IsReadonly = 10,

        [Display2("bearbeitbar", "Monatsabrechnung kann geändert werden")]
        IsWritable = 11,

        [Display2("ohne Beanstandung", "Monatsabrechnung wurde ohne Beanstandung akzeptiert")]
        OhneBeanstandung = 7,

        [Display2("Auszahlung", "Auszahlungsinformation erhalten - Abrechnung abgeschlossen")]
        Auszahlung = 8,

        [Display2("Erstaufforderung", "Monatsabrechnung wurde von der gE angefordert (Erstaufforderung)")]
        Angefordert = 0,

        [Display2("Angelegt", "Monatsabrechnung wurde erstellt")]
        Angelegt = 1,

        [Display2("Gesendet", "Monatsabrechnung wurde an die gE übermittelt")]
        Gesendet = 2,

        [Display2("Beanstandet", "Monatsabrechnung wurde von der gE beanstandet")]
        Beanstandet = 3,

        [Display2("Korrigiert", "Korrektur der Monatsabrechnung wurde angelegt")]
        Korrigiert = 4,

        [Display2("Erinnerung", "Monatsabrechnung wurde von gE angefordert (Erinnerung)")]
        AngefordertErinnerung = 5,

        [Display2("Nachmeldung", "Monatsabrechnung wurde von BA angefordert (Nachmeldung)")]
        AngefordertNachmeldung = 6,
        /// <summary>
        /// From here the values run from 12 to 25 in steps of one, and these members have no
        /// Display2 label or description text; the number 9 belongs to no member.
        /// </summary>
        AkzeptiertUnbeanstandetErstattet = 12,
        Alle_abgerechnet = 13,
        AlleTnAbgeschlossen = 14,
        AutomatischKorrigiert = 15,
        Beauftragt = 16,
        Erledigt = 17,
        ErstattungserzeugendAkzeptiert = 18,
        Erstellt = 19,
        GEvorbereitet = 20,
        In = 21,
        InTeilnehmerbearbeitung = 22,
        Offene_TN_abzurechnen = 23,
        ZurKorrekturFreigegeben = 24,
        Zurueckgewiesen = 25

    }
}
