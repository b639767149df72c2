/*
 * Defines the enums used in settlement (Abrechnung): a library kind, meal-allowance calculation
 * types, a per-participant settlement status held as bit flags, and a processing type. The status
 * enum is the central piece. Every member except None is a separate power of two in a long, so one
 * value can record several events at once. Its first thirteen members also carry a Display name, a
 * short code and an EnumIcon. The other enums are plain lists with explicit numbers.
 */
using Raldero.Types.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum AbrechnungsBibliotheksarten
    {
        Ressourcenarten = 1,
    }

    /// <summary>
    /// The numbers jump from 1 to 100, 110 and 120 for the members tied to a year in their
    /// description, and members 121 to 128 follow without any Description.
    /// </summary>
    public enum AbrechnungsartenVerpflegung
    {
        [System.ComponentModel.Description("Tagespauschale für Verpflegungskosten")]
        Tagespauschale = 1,

        [System.ComponentModel.Description("Allgemeingültige Verpflegungspauschale für Dienstreisen im Inland (ab 2013)")]
        Verpflegungsmehraufwand2013 = 100,

        [System.ComponentModel.Description("Allgemeingültige Verpflegungspauschale für Dienstreisen im Inland (ab 2014)")]
        Verpflegungsmehraufwand2014 = 110,

        [System.ComponentModel.Description("Allgemeingültige Verpflegungspauschale für Dienstreisen im Inland (ab 2020)")]
        Verpflegungsmehraufwand2020 = 120,
        Einfach = 121,
        MehrTagige = 122,
        Pauschal = 123,
        PauschalDreigeteiltMitTageA = 124,
        PauschalDreigeteiltMitTageD1 = 125,
        PauschalDreigeteiltMitTageD2 = 126,
        TagesRyhthmus = 127,
        Zweifach = 128
    }

    /// <summary>
    /// Each flag occupies its own bit, so states combine with | and are tested with &amp;. For
    /// example, Gesendet | Beanstandung is 8 + 16 = 24, and 24 &amp; Beanstandung is non-zero. None
    /// is 0, which is also the value of an empty combination. The backing type is long because the
    /// later members pass the 32-bit range.
    /// </summary>
    [Flags()]
    public enum AghAbrechnungTnStatus : long
    {
        /// <summary>
        /// ShortName gives a compact code such as U, while EnumIcon adds an icon key, its tooltip
        /// text and a brush resource key for the colour.
        /// </summary>
        [Display(Name = "Status unbekannt", ShortName = "U")]
        [EnumIcon("button-help-small", IconToolTip = "Status unbekannt", IconBrushRessourceKey = "AghAbrNeuBrush")]
        None = 0,

        [Display(Name = "Erstaufforderung zur Abrechnung", ShortName = "E")]
        [EnumIcon("button-add-small", IconToolTip = "Erstaufforderung zur Abrechnung", IconBrushRessourceKey = "QlGreenDark")]
        Erstaufforderung = 1,

        [Display(Name = "Nachmeldung zur Abrechnung", ShortName = "N")]
        [EnumIcon("button-add-small", IconToolTip = "Nachmeldung zur Abrechnung", IconBrushRessourceKey = "QlYellowDark")]
        Nachmeldung = 2,

        [Display(Name = "Erinnerung an die Abrechnung", ShortName = "E!")]
        [EnumIcon("button-add-small", IconToolTip = "Erinnerung an die Abrechnung", IconBrushRessourceKey = "QlRedDark")]
        Erinnerung = 4, 

        [Display(Name = "Abrechnung zur Erstaufforderung gesendet", ShortName = "G")]
        [EnumIcon("mail-small", IconToolTip = "Abrechnung zur Erstaufforderung gesendet", IconBrushRessourceKey = "AghAbrGesendetBrush")]
        Gesendet = 8,

        [Display(Name = "Die Abrechnung wurde beanstandet", ShortName = "B")]
        [EnumIcon("button-error-small", IconToolTip = "Die Abrechnung wurde beanstandet", IconBrushRessourceKey = "AghAbrIgnoreBrush")]
        Beanstandung = 16,

        [Display(Name = "Korrektur zur Beanstandung gesendet", ShortName = "K")]
        [EnumIcon("mail-error-small", IconToolTip = "Korrektur zur Beanstandung gesendet", IconBrushRessourceKey = "AghAbrKorrekturBrush")]
        Korrektur = 32,

        [Display(Name = "Die Abrechnung wurde akzeptiert", ShortName = "OB")]
        [EnumIcon("mail-ok-small", IconToolTip = "Die Abrechnung wurde akzeptiert", IconBrushRessourceKey = "AghAbrAuszahlungBrush")]
        OhneBeanstandung = 64,

        [Display(Name = "Die Auszahlungsbestätigung wurde übermittelt", ShortName = "A")]
        [EnumIcon("button-ok-small", IconToolTip = "Die Auszahlungsbestätigung wurde übermittelt", IconBrushRessourceKey = "QlGreenDark")]
        Auszahlung = 128,

        [Display(Name = "Der Tn wurde von der Abrechnung ausgenommen", ShortName = "I")]
        [EnumIcon("button-remove-small", IconToolTip = "Der Tn wurde von der Abrechnung ausgenommen", IconBrushRessourceKey = "AghAbrIgnoreBrush")]
        Ignorieren = 256,

        [Display(Name = "Auszahlung an Tn angewiesen", ShortName = "AA")]
        [EnumIcon("money-euro-filled-small", IconToolTip = "Auszahlung an Tn angewiesen", IconBrushRessourceKey = "AghAbrAuszahlungAuftragBrush")]
        AuszahlungTnAuftrag = 512,

        [Display(Name = "Auszahlung an Tn durchgeführt", ShortName = "AD")]
        [EnumIcon("money-euro-filled-green-small", IconToolTip = "Auszahlung an Tn durchgeführt", IconBrushRessourceKey = "AghAbrAuszahlungBrush")]
        AuszahlungTnErledigt = 1024,

        [Display(Name = "Tn wurde aus EMAW gelöscht", ShortName = "L")]
        [EnumIcon("symbol-cancel-small", IconToolTip = "Tn wurde aus EMAW gelöscht, bevor die Abrechnung korrekt gesendet wurde.", IconBrushRessourceKey = "QlRedDark")]
        Gelöscht = 2048,
        /// <summary>
        /// From Abgebrochen on, the flags keep doubling up to 2^38 (Tn_Ignoriert) and carry no
        /// Display or EnumIcon, so they have no ShortName or icon of their own.
        /// </summary>
        Abgebrochen = 4096,
        Abgelehnt = 8192,
        Abgerechnet = 16384,
        Abgeschlossen = 32768,
        AblehnungMsg = 65536,
        Abrechnung_Beanstandet = 131072,
        Abrechnung_Gesendet = 262144,
        Abrechnung_Korrigiert = 524288,
        Abrechnung_OK = 1048576,
        Ausgeschieden = 2097152,
        Auszahlung_Auftrag = 4194304,
        Auszahlung_Erledigt = 8388608,
        Auszahlungsbestätigung_Erhalten = 16777216,
        Beanstandet = 33554432,
        Bezahlung = 67108864,
        GeprüftMitWerternAusReport = 134217728,
        Ignoriert = 268435456,
        KeinRuecklauf_nicht_bezahlt = 536870912,
        Komplett_nicht_bezahlt = 1073741824,
        /// <summary>
        /// Members from here on need the long backing type: 2147483648 is 2^31, one beyond the
        /// largest signed 32-bit int, 2147483647.
        /// </summary>
        Komplett_nicht_bezahlt_Absagegrund_stock_risiko = 2147483648,
        Komplett_nicht_bezahlt_AGH_Vertrag_im_Zeitraum_beendet = 4294967296,
        Korrekt = 8589934592,
        Meldung_Erinnerung = 17179869184,
        Meldung_Erstanzeige = 34359738368,
        Ruecklauf_bezahlt = 68719476736,
        Tn_Ausgeschlossen = 137438953472,
        Tn_Ignoriert = 274877906944
    }

    /// <summary>
    /// Has a single member, InvoiceGenerated = 0, with ShortName R, so it is also the default value
    /// of an unset field of this type.
    /// </summary>
    public enum AghVerarbeitungstyp {

        [Display2(ShortName = "R", Name = "Rechnung", Description = "Rechnungserstellung aus der Abrechnung")]
        InvoiceGenerated = 0,

    }

}
