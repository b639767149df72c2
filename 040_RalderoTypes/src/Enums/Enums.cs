using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;


namespace Raldero.Types.Enums
{
    /// <summary>
    /// Windows system error codes, each member named and numbered as in the Windows error table.
    /// The underlying type is uint because Windows reports these codes as unsigned 32-bit values.
    /// Converting a signed int needs an explicit cast, and in an unchecked context a negative int
    /// wraps: -1 becomes 4294967295, which is no member here. The numbering has gaps, so casting a
    /// code that is not listed still works but gives an unnamed value: (ErrorCodes)7 is not defined
    /// by Enum.IsDefined and its ToString() returns "7". Unlike the other enums in this file, these
    /// members carry no Description, Display or EnumIcon attribute, so only the member name is
    /// available as text. Changing a number breaks the match with the codes Windows returns and
    /// with any value already stored as a number. Renaming a member changes what ToString() and
    /// Enum.Parse produce.
    /// </summary>
    public enum ErrorCodes : uint
    {
        /// <summary>
        /// Zero is also the default value of this enum, so a field that was never assigned reads as
        /// Success rather than as an error.
        /// </summary>
        Success = 0,
        ERROR_INVALID_FUNCTION = 1,
        ERROR_FILE_NOT_FOUND = 2,
        ERROR_PATH_NOT_FOUND = 3,
        ERROR_TOO_MANY_OPEN_FILES = 4,
        ERROR_ACCESS_DENIED = 5,
        /// <summary>
        /// The next member skips 7, so a raw 7 gets no name when cast.
        /// </summary>
        ERROR_INVALID_HANDLE = 6,
        /// <summary>
        /// Both 8 and 14 (ERROR_OUTOFMEMORY) mean memory ran out, so a check for low memory has to
        /// test both values.
        /// </summary>
        ERROR_NOT_ENOUGH_MEMORY = 8,
        ERROR_INVALID_ACCESS = 12,
        ERROR_INVALID_DATA = 13,
        ERROR_OUTOFMEMORY = 14,
        ERROR_CURRENT_DIRECTORY = 16,
        /// <summary>
        /// 18 marks the end of a file search, not a failure. ERROR_NO_MORE_ITEMS (259) plays the
        /// same role when other lists are enumerated.
        /// </summary>
        ERROR_NO_MORE_FILES = 18,
        ERROR_WRITE_PROTECT = 19,
        ERROR_NOT_READY = 21,
        ERROR_BAD_COMMAND = 22,
        ERROR_SEEK = 25,
        ERROR_SECTOR_NOT_FOUND = 27,
        ERROR_WRITE_FAULT = 29,
        ERROR_READ_FAULT = 30,
        ERROR_GEN_FAILURE = 31,
        /// <summary>
        /// 32 and 33 both mean another handle is using the file or a byte range in it. Retrying
        /// later can succeed, unlike ERROR_ACCESS_DENIED (5).
        /// </summary>
        ERROR_SHARING_VIOLATION = 32,
        ERROR_LOCK_VIOLATION = 33,
        ERROR_SHARING_BUFFER_EXCEEDED = 36,
        /// <summary>
        /// 38 reports that a read reached the end of the file. When reading in a loop it ends the
        /// read rather than signalling a fault.
        /// </summary>
        ERROR_HANDLE_EOF = 38,
        /// <summary>
        /// 39 and ERROR_DISK_FULL (112) are two separate codes for a full disk, so a check for a
        /// full disk has to test both.
        /// </summary>
        ERROR_HANDLE_DISK_FULL = 39,
        ERROR_NOT_SUPPORTED = 50,
        ERROR_DEV_NOT_EXIST = 55,
        ERROR_ADAP_HDW_ERR = 57,
        ERROR_BAD_NET_RESP = 58,
        ERROR_UNEXP_NET_ERR = 59,
        /// <summary>
        /// 80 and ERROR_ALREADY_EXISTS (183) both mean the target already exists. Which one comes
        /// back depends on the call, so a check for an existing target has to test both.
        /// </summary>
        ERROR_FILE_EXISTS = 80,
        ERROR_CANNOT_MAKE = 82,
        ERROR_OUT_OF_STRUCTURES = 84,
        ERROR_ALREADY_ASSIGNED = 85,
        ERROR_INVALID_PASSWORD = 86,
        ERROR_INVALID_PARAMETER = 87,
        ERROR_NET_WRITE_FAULT = 88,
        ERROR_DRIVE_LOCKED = 108,
        ERROR_BROKEN_PIPE = 109,
        ERROR_OPEN_FAILED = 110,
        ERROR_BUFFER_OVERFLOW = 111,
        ERROR_DISK_FULL = 112,
        ERROR_NO_MORE_SEARCH_HANDLES = 113,
        ERROR_INVALID_TARGET_HANDLE = 114,
        ERROR_INVALID_CATEGORY = 117,
        ERROR_INVALID_VERIFY_SWITCH = 118,
        ERROR_BAD_DRIVER_LEVEL = 119,
        ERROR_CALL_NOT_IMPLEMENTED = 120,
        /// <summary>
        /// 122 and ERROR_MORE_DATA (234) mean the supplied buffer was too small. The call can be
        /// repeated with a larger buffer and may then succeed.
        /// </summary>
        ERROR_INSUFFICIENT_BUFFER = 122,
        ERROR_INVALID_NAME = 123,
        ERROR_NO_VOLUME_LABEL = 125,
        ERROR_NEGATIVE_SEEK = 131,
        ERROR_SEEK_ON_DEVICE = 132,
        ERROR_DIR_NOT_ROOT = 144,
        ERROR_DIR_NOT_EMPTY = 145,
        ERROR_PATH_BUSY = 148,
        ERROR_LABEL_TOO_LONG = 154,
        ERROR_SIGNAL_REFUSED = 156,
        ERROR_DISCARDED = 157,
        ERROR_NOT_LOCKED = 158,
        ERROR_BAD_ARGUMENTS = 160,
        ERROR_BAD_PATHNAME = 161,
        ERROR_LOCK_FAILED = 167,
        ERROR_BUSY = 170,
        ERROR_ALREADY_EXISTS = 183,
        ERROR_INVALID_FLAG_NUMBER = 186,
        /// <summary>
        /// 206 is spelled EXCED, as in the Windows error table. Correcting the spelling would
        /// change the text that ToString() and Enum.Parse use for this code.
        /// </summary>
        ERROR_FILENAME_EXCED_RANGE = 206,
        ERROR_META_EXPANSION_TOO_LONG = 208,
        ERROR_LOCKED = 212,
        ERROR_FILE_CHECKED_OUT = 220,
        ERROR_CHECKOUT_REQUIRED = 221,
        ERROR_BAD_FILE_TYPE = 222,
        ERROR_FILE_TOO_LARGE = 223,
        ERROR_FORMS_AUTH_REQUIRED = 224,
        ERROR_PIPE_LOCAL = 229,
        ERROR_BAD_PIPE = 230,
        ERROR_PIPE_BUSY = 231,
        ERROR_NO_DATA = 232,
        ERROR_PIPE_NOT_CONNECTED = 233,
        ERROR_MORE_DATA = 234,
        ERROR_VC_DISCONNECTED = 240,
        ERROR_INVALID_EA_NAME = 254,
        ERROR_EA_LIST_INCONSISTENT = 255,
        /// <summary>
        /// 258 has no ERROR_ prefix because it is a wait timeout rather than a failed operation. It
        /// still uses the same numbering as the error codes around it.
        /// </summary>
        WAIT_TIMEOUT = 258,
        ERROR_NO_MORE_ITEMS = 259,
        ERROR_CANNOT_COPY = 266,
        ERROR_DIRECTORY = 267,
        ERROR_EAS_DIDNT_FIT = 275,
        ERROR_EA_FILE_CORRUPT = 276,
        ERROR_EA_TABLE_FULL = 277,
        ERROR_INVALID_EA_HANDLE = 278,
        ERROR_EAS_NOT_SUPPORTED = 282,
        ERROR_DISK_TOO_FRAGMENTED = 302,
        /// <summary>
        /// Codes above 303 have no member here, so a cast yields an unnamed value whose ToString()
        /// is just the number.
        /// </summary>
        ERROR_DELETE_PENDING = 303,
        CBFS_ERROR_ACCESS_DENIED = ERROR_ACCESS_DENIED,
        CBFS_ERROR_ALREADY_EXISTS = ERROR_ALREADY_EXISTS,
        CBFS_ERROR_CANNOT_MAKE = ERROR_CANNOT_MAKE,
        CBFS_ERROR_FILENAME_NOT_FOUND = ERROR_FILE_NOT_FOUND,
        CBFS_ERROR_PATH_NOT_FOUND = ERROR_PATH_NOT_FOUND,
        CBFS_ERROR_SUCCESS = Success

    }

    /// <summary>
    /// Fortschrittsziele
    /// </summary>
    public enum FeinzielStatus
    {
        /// <summary>
        /// Ausstehend
        /// </summary>
        [Description("Ausstehend")]
        [Display(ShortName = "N", Name = "Ausstehend")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark")]
        None = 0,
        /// <summary>
        /// Ziel erfüllt
        /// </summary>
        [Description("Ziel erfüllt")]
        [Display(ShortName = "E", Name = "Ziel erfüllt")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Erfüllt = 1,
        /// <summary>
        /// Ziel teilweise erfüllt
        /// </summary>
        [Description("Ziel teilweise erfüllt")]
        [Display(ShortName = "P", Name = "Ziel teilweise erfüllt")]
        [EnumIcon("button-on-off-orange-small")]
        TeilweiseErfüllt = 2,
        /// <summary>
        /// Ziel nicht erfüllt
        /// </summary>
        [Description("Ziel nicht erfüllt")]
        [Display(ShortName = "X", Name = "Ziel nicht erfüllt")]
        [EnumIcon("button-cancel-small")]
        NichtErfüllt = 3,
        /// <summary>
        /// Ziel hinfällig
        /// </summary>
        [Description("Ziel hinfällig")]
        [Display(ShortName = "A", Name = "Ziel hinfällig")]
        [EnumIcon("button-remove-gray-small")]
        Hinfällig = 4,
        Abgebrochen = 5
    }

    /// <summary>
    /// Kategorien für Adressen-Suchfilter
    /// </summary>
    public enum FilterKategorieArten
    {
        /// <summary>
        /// Kooperationsbetriebe
        /// </summary>
        [Description("Kooperationsbetriebe")]
        Kooperationsbetriebe = 1,
        /// <summary>
        /// Schulen
        /// </summary>
        [Description("Schulen und Berufsschulen")]
        Schulen = 2,
        /// <summary>
        /// Krankenkassen
        /// </summary>
        [Description("Krankenkassen")]
        Krankenkassen = 3,
        /// <summary>
        /// Kostenträger
        /// </summary>
        [Description("Kostenträger/Bedarfsträger")]
        Kostenträger = 4,
        /// <summary>
        /// Versorgungsämter
        /// </summary>
        [Description("Versorgungsämter")]
        Versorgungsämter = 5,
        /// <summary>
        /// Gerichte
        /// </summary>
        [Description("Gerichte")]
        Gerichte = 6,
        /// <summary>
        /// Personen/Institutionen
        /// </summary>
        [Description("Personen/Institutionen")]
        PersonenInstitutionen = 7,
        /// <summary>
        /// Ärzte/med. Einrichtungen
        /// </summary>
        [Description("Ärzte und medizinische Einrichtungen")]
        Ärzte = 8,
        /// <summary>
        /// Rentenanstalten
        /// </summary>
        [Description("Rentenanstalten")]
        Rentenanstalten = 9,
        /// <summary>
        /// Finanzämter
        /// </summary>
        [Description("Finanzämter")]
        Finanzämter = 10,
        /// <summary>
        /// IHK/HWK
        /// </summary>
        [Description("IHK/HWK")]
        Kammern = 11,
        /// <summary>
        /// Sonstige
        /// </summary>
        [Description("Sonstige Adressen")]
        Sonstige = 12,
        Adressbuch = 13,
        Einstufungssysteme = 14,
        Flexspezifisches = 15,
        GesetzLiches = 16,
        Kampagnen = 17,
        KeineListe = 18,
        KrankenkassenInternExtern = 19,
        Lieferanten = 20,
        Sachbearbeiter = 21,
        UnternehmensProfile = 22,
        WirtschaftLiches = 23,
        ZustaendigkeitenNichtAPBA = 24
    }

    /// <summary>
    /// Filtermodi für Fallmanagement-Maßnahmen
    /// </summary>
    public enum FilterModeFl
    {
        /// <summary>
        /// Ihre Zuständigkeiten
        /// </summary>
        [Description("Ihre Zuständigkeiten")]
        Zustaendigkeiten = 1,
        /// <summary>
        /// Alle Fälle
        /// </summary>
        [Description("Alle Fälle")]
        Alle = 2,
        /// <summary>
        /// Nach Maßnahme
        /// </summary>
        [Description("Standort/Auftrag")]
        Massnahme = 3,
        /// <summary>
        /// Gelöschte Fälle
        /// </summary>
        [Description("Gelöschte Fälle")]
        Del = 100,
        // The filter panel's names of the members above (the stored number is the suffix).
        Abwesend_100 = Del,
        Alle_02 = Alle,
        MeineFälle_01 = Zustaendigkeiten,
        MeineMassnahmen_03 = Massnahme
    }

    /// <summary>
    /// Filtermodi für Mitarbeiter
    /// </summary>
    public enum FilterModeMA
    {
        /// <summary>
        /// Alle Mitarbeiter
        /// </summary>
        [Description("Alle Mitarbeiter")]
        Alle = 2,
        /// <summary>
        /// Standort (aktuell)
        /// </summary>
        [Description("Standort (aktuell)")]
        Standort = 3,
        /// <summary>
        /// Gelöschte Mitarbeiter
        /// </summary>
        [Description("Gelöschte Mitarbeiter")]
        Del = 100
    }

    /// <summary>
    /// Filtermodi für Mitglieder
    /// </summary>
    public enum FilterModeMG
    {
        /// <summary>
        /// Alle erfassten Personen
        /// </summary>
        [Description("Alle erfassten Personen")]
        Alle = 2,
        /// <summary>
        /// nach Standorte
        /// </summary>
        [Description("Nach Standort")]
        Standort = 3,
        /// <summary>
        /// Alle Mitglieder (aktiv + passiv + ...)
        /// </summary>
        [Description("Alle Mitglieder")]
        AlleAlle = 200,
        /// <summary>
        /// Aktive Mitglieder
        /// </summary>
        [Description("Aktive Mitglieder")]
        AlleAktiv = 201,
        /// <summary>
        /// Passive Mitglieder
        /// </summary>
        [Description("Passive Mitglieder")]
        AllePassiv = 202,
        /// <summary>
        /// Ehrenmitglieder
        /// </summary>
        [Description("Ehrenmitglieder")]
        AlleEhren = 203,
        /// <summary>
        /// Fördermitglieder
        /// </summary>
        [Description("Fördermitglieder")]
        AlleFörder = 204,
        /// <summary>
        /// Gelöschte Mitglieder
        /// </summary>
        [Description("Gelöschte Mitglieder")]
        Del = 100,
        AdressdatenReg = 205,
        Mitgliedsdaten = 206,
        ReinMitgliedsdaten = 207,
        TL_ALLE_MitgliedschaftMG = 208,
        TL_FUEHRER_STATUS_MG = 209,
        TL_MITGLIED_STATUS_MG = 210,
        TL_PATE_STATUS_MG = 211,
        TL_PFLEGEELTERN_STATUS_MG = 212
    }

    /// <summary>
    /// Filtermodi für Teilnehmer
    /// </summary>
    public enum FilterModeTn
    {
        /// <summary>
        /// Ihre Zuständigkeiten
        /// </summary>
        [Description("Ihre Zuständigkeiten")]
        Zustaendigkeiten = 1,
        /// <summary>
        /// Alle Teilnehmer
        /// </summary>
        [Description("Alle Teilnehmer")]
        AlleTN = 2,
        /// <summary>
        /// Nach Maßnahme
        /// </summary>
        [Description("Standort/Auftrag")]
        Massnahme = 3,
        /// <summary>
        /// Nach Ausbildungsberuf
        /// </summary>
        [Description("Ausbildungsberuf")]
        Ausbildungsberuf = 4,
        /// <summary>
        /// Nach Rechtskreis
        /// </summary>
        [Description("Rechtskreis")]
        Rechtskreis = 5,
        /// <summary>
        /// Nach Migrationshintergrund
        /// </summary>
        [Description("Migrationshintergrund")]
        Migrationshintergrund = 6,
        /// <summary>
        /// Reha-Teilnehmer
        /// </summary>
        [Description("Reha-Teilnehmer")]
        Reha = 7,
        /// <summary>
        /// Gelöschte Teilnehmer
        /// </summary>
        [Description("Gelöschte Teilnehmer")]
        Del = 100,
        // The filter panel's names of the members above (the stored number is the suffix).
        Abwesend_100 = Del,
        Alle_02 = AlleTN,
        MeineMassnahmen_03 = Massnahme,
        MeineTeilnehmer_01 = Zustaendigkeiten,
        NachAusbildungsberuf_04 = Ausbildungsberuf,
        NachMigrationshintergrund_06 = Migrationshintergrund,
        NachRechtskreis_05 = Rechtskreis,
        NachReha_07 = Reha
    }

    /// <summary>
    /// Datentypen der Benutzerdefinierten Felder.
    /// </summary>
    public enum FilterfeldDatentyp
    {
        /// <summary>
        /// Text
        /// </summary>
        [Description("Text")]
        Text = 1,
        /// <summary>
        /// Kontrollkästchen (Boolean)
        /// </summary>
        [Description("Kontrollkästchen (Ja/Nein)")]
        Bool = 2,
        /// <summary>
        /// Ganzzahl
        /// </summary>
        [Description("Ganzzahl")]
        Ganzzahl = 3,
        /// <summary>
        /// Zahl
        /// </summary>
        [Description("Dezimalzahl")]
        Zahl = 4,
        /// <summary>
        /// Datum
        /// </summary>
        [Description("Datum")]
        Datum = 5,
        /// <summary>
        /// Zeit
        /// </summary>
        [Description("Uhrzeit")]
        Zeit = 6,
        /// <summary>
        /// Datum und Zeit
        /// </summary>
        [Description("Datum und Uhrzeit")]
        DatumZeit = 7,
        /// <summary>
        /// Datumszeitraum
        /// </summary>
        [Description("Zeitraum (Datum)")]
        DatumRange = 8,
        /// <summary>
        /// Zeitraum
        /// </summary>
        [Description("Zeitraum (Uhrzeiten)")]
        ZeitRange = 9,
        /// <summary>
        /// Zeitraum (Datum und Zeit)
        /// </summary>
        [Description("Zeitraum (Uhrzeiten mit Datum)")]
        ZeitDatumRange = 10,
        /// <summary>
        /// Datumsbereich
        /// </summary>
        [Description("Zeitraum (Datum und Uhrzeit)")]
        DatumZeitRange = 11,
        /// <summary>
        /// Kennwort
        /// </summary>
        [Description("Kennwort")]
        Passwort = 12,
        /// <summary>
        /// Tokens
        /// </summary>
        [Description("Schlagworte")]
        Tokens = 13,
        Boolean = 14,
        Boolean_Ja = 15,
        BoolPicker = 16,
        Checkbox2 = 17,
        Date = 18,
        DatePicker = 19,
        DatePickerZeitraum = 20,
        DatePickerZeitZeitraum = 21,
        DateRange = 22,
        DateTime = 23,
        DateTimePicker = 24,
        DateTimePickerZeitraum = 25,
        DateTimeRange = 26,
        Datum_Uhrzeit = 27,
        Datumsbereich = 28,
        DatumStatisch = 29,
        DatumUndUhrzeit = 30,
        DatumUndZeitraum = 31,
        Datumzeit = 32,
        Datumzeitbereich = 33,
        DatumZeitStatisch = 34,
        DatumZeitVariabel = 35,
        Decimal = 36,
        Dezimale_Zahl = 37,
        DoublePicker = 38,
        Enum = 39,
        Fließkommazahl = 40,
        Ganze_Zahl = 41,
        Integer = 42,
        IntPicker = 43,
        Klassifizierung = 44,
        Kommazahl = 45,
        Memo = 46,
        Multiple = 47,
        OneDate = 48,
        OneTimeRangeDate = 49,
        Password = 50,
        PasswortText = 51,
        Rich_Text = 52,
        Standard = 53,
        String = 54,
        Textliste = 55,
        Time = 56,
        TimeDateRange = 57,
        TimePicker = 58,
        TimePickerZeitraum = 59,
        TimeRange = 60,
        Token = 61,
        Uhrzeit = 62,
        Uhrzeitraum = 63,
        UhrzeitStatisch = 64,
        UhrzeitUndZeitraum = 65,
        Umschalter = 66,
        Verschachtelte_Auswahl = 67,
        Zeitintervall = 68,
        ZeitIntervall = 69,
        Zeitintervall_Datetime = 70,
        Zeitintervall_Time = 71,
        Zeitintervall_Time_Date = 72,
        Zeitpunkt = 73,
        Zeitraum = 74
    }

    /// <summary>
    /// Gibt an welcher Datentyp hinter einem Link steht.
    /// </summary>
    public enum FilterfeldDatentypLink
    {
        /// <summary>
        /// Nicht verlinkt
        /// </summary>
        [Description("Eigene")]
        None = 0,
        /// <summary>
        /// Sprachen (Kenntnis)
        /// </summary>
        [Description("Sprachen")]
        Sprache = 1,
        /// <summary>
        /// Sportarten (Kenntnis)
        /// </summary>
        [Description("Sportarten")]
        Sport = 2,
        /// <summary>
        /// Nationalitäten
        /// </summary>
        [Description("Nationalitäten")]
        Nationalität = 3,
        /// <summary>
        /// Länder
        /// </summary>
        [Description("Länder")]
        Land = 4,
        /// <summary>
        /// Fachverbände
        /// </summary>
        [Description("Fachverbände")]
        Fachverbände = 5,
        /// <summary>
        /// Berufsfelder
        /// </summary>
        [Description("Berufsfelder")]
        Berufsfeld = 6,
        /// <summary>
        /// Ausbildungen
        /// </summary>
        [Description("Ausbildungen")]
        Ausbildung = 100,
        /// <summary>
        /// Berufe
        /// </summary>
        [Description("Berufe")]
        Beruf = 101,
        /// <summary>
        /// Weiterbildungen
        /// </summary>
        [Description("Weiterbildungen")]
        Weiterbildung = 102,
        /// <summary>
        /// Kontakte
        /// </summary>
        [Description("Kontakte")]
        Kontakt = 103,
        /// <summary>
        /// Anschriften
        /// </summary>
        [Description("Anschriften")]
        Anschrift = 104,
        /// <summary>
        /// Ansprechpartner
        /// </summary>
        [Description("Ansprechpartner")]
        Ansprechpartner = 105,
        Adresse = 106,
        AdresseFirmaPicker = 107,
        Ansprechpartnerfirma = 108,
        Branchen = 109,
        Fachverband = 110,
        FirmaPicker = 111,
        Keine = 112,
        LinkFirmen = 113,
        LinkFirmenAbteilungen = 114,
        LinkPersonen = 115,
        PersonFirmaPicker = 116,
        Sportart = 117,
        Sprachen = 118,
        Staaten = 119,
        Staatsangehörigkeit = 120,
        Standort = 121,
        Tätigkeit = 122
    }
    /// <summary>
    /// Status für Formulare - Eintragungen.
    /// </summary>
    public enum FormularStatus
    {
        /// <summary>
        /// angelegt
        /// </summary>
        [Description("angelegt")]
        [Display(ShortName = "angelegt", Name = "angelegt")]
        [EnumIcon("button-add-yellow-small", IconToolTip = "Neues Formular/Dokument wurde gespeichert.")]
        Erstellt = 0,
        /// <summary>
        /// abgeschickt
        /// </summary>
        [Description("an Auftraggeber übermittelt")]
        [Display(ShortName = "übermittelt", Name = "an Auftraggeber übermittelt")]
        [EnumIcon("mail-help-small", IconToolTip = "Das Formular/Dokument wurde an den Auftraggeber übermittelt.")]
        Gesendet = 1,
    }

    /// <summary>
    /// Artenr von Auswahllisten in den Formularen.
    /// </summary>
    public enum FormularEnum
    {
        /// <summary>
        /// UserDefinied.
        /// </summary>
        [Display(Name = "Benutzerdefinierte Druckdefinition")]
        UserDefinied = 0,
        /// <summary>
        /// F.5.1: Stand 19.10.2012
        /// </summary>
        [Display(Name = "F.5.1 - Stand 19.10.2012")]
        F51_20121019 = 1,
        /// <summary>
        /// BAMF 630.016: Stand 10-2017, 22.10.2017
        /// </summary>
        [Display(Name = "BAMF 630.016")]
        BAMF_630_016 = 2,
        /// <summary>
        /// BAMF 630.010: Stand 12-2017, 31.12.2017
        /// </summary>
        [Display(Name = "BAMF 630.010")]
        BAMF_630_010 = 3,
        /// <summary>
        /// BAMF 630.007: Staand 12-2017, 31.12.2017
        /// </summary>
        [Display(Name = "BAMF 630.007")]
        BAMF_630_007 = 4,
        /// <summary>
        /// BAMF 630.027; Stand 03-2013, 28.03.2013
        /// </summary>
        [Display(Name = "BAMF 630.027")]
        BAMF_630_027 = 5,
        /// <summary>
        /// BAMF 630.032; Stand 03-2013, 28.03.2013
        /// </summary>
        [Display(Name = "BAMF 630.032")]
        BAMF_630_032 = 6,
        /// <summary>
        /// BAMF 630.030; Stand 02-2017, 07.02.2017
        /// </summary>
        [Display(Name = "BAMF 630.030")]
        BAMF_630_030 = 7,
        /// <summary>
        /// BAMF Spaetaussiedler
        /// </summary>
        [Display(Name = "BAMF Spätaussiedler")]
        Spaetaussiedler = 8,
        /// <summary>
        /// Kombi mandanten SEPA (für ELAN)
        /// </summary>
        [Display(Name = "Kombimandant SEPA")]
        KombimandantSepa = 9,
        /// <summary>
        /// Zwischenbericht (AGH)
        /// </summary>
        [Display(Name = "AGH-Zwischenbericht")]
        AghZwischenbericht = 10,
        /// <summary>
        /// Ergebnisbericht (AGH)
        /// </summary>
        [Display(Name = "AGH-Ergebnisbericht")]
        AghErgebnisbericht = 11,
        /// <summary>
        /// 630.013: Stand 05.05.2019, 28.05.2019
        /// </summary>
        [Display(Name = "BAMF 630.013")]
        BAMF_630_013 = 12,
        /// <summary>
        /// 630.029: Stand 08.05.2018, 23.05.2018
        /// </summary>
        [Display(Name = "BAMF 630.029")]
        BAMF_630_029 = 13,
        /// <summary>
        /// 630.049: Stand 22.07.2019, 24.07.2019
        /// </summary>
        [Display(Name = "BAMF 630.049")]
        BAMF_630_049 = 14,
        /// <summary>
        /// 630.061: Stand 21.01.2020
        /// </summary>
        [Display(Name = "BAMF 630.061")]
        BAMF_630_061 = 15,
        /// <summary>
        /// F.5.2: Stand 19.10.2012
        /// </summary>
        [Display(Name = "F.5.2")]
        F52 = 16,
        /// <summary>
        /// F12: Stand 19.10.2012
        /// </summary>
        [Display(Name = "F.12")]
        F12 = 18,
        /// <summary>
        /// Spät-Aussiedler-Verzeichnis (630.014)
        /// </summary>
        [Display(Name = "BAMF 630.014")]
        BAMF_630_014 = 19,
        /// <summary>
        /// A.1 (Teilnehmendenliste)
        /// </summary>
        [Display(Name = "F.20.1")]
        F201 = 20,
        /// <summary>
        /// F.5.1: Stand 03.01.2019
        /// </summary>
        [Display(Name = "F.5.1 - Stand 03.01.2019")]
        F51_20190103 = 21,
        /// <summary>
        /// F.4 - Stand 01.07.2019
        /// </summary>
        [Display(Name = "F.4 - Stand 01.07.2019")]
        F4 = 22,
        /// <summary>
        /// F.5.1 - Stand 19.09.2019
        /// </summary>
        [Display(Name = "F.5.1 - Stand 19.09.2019")]
        F51_20190919 = 23,
        /// <summary>
        /// F.5.2 - Stand 19.09.2019
        /// </summary>
        [Display(Name = "F.5.2 - Stand 19.09.2019")]
        F52_20190919 = 24,
        /// <summary>
        /// F.12 - Stand 07.02.2019
        /// </summary>
        [Display(Name = "F.12 - Stand 07.02.2019")]
        F12_20190207 = 25,
        /// <summary>
        /// F.5.1 - Stand 28.04.2021 SGB III
        /// </summary>
        [Display(Name = "F.5.1 (SGB III) - Stand 28.04.2021")]
        F51_SGBIII_20210428 = 26,
        /// <summary>
        /// F.5.1 - Stand 28.04.2021 SGB II
        /// </summary>
        [Display(Name = "F.5.1 (SGB II) - Stand 28.04.2021")]
        F51_SGBII_20210428 = 27,
        /// <summary>
        /// F.5.2 - Stand 28.04.2021 SGB III
        /// </summary>
        [Display(Name = "F.5.2 (SGB III) - Stand 28.04.2021")]
        F52_SGBIII_20210428 = 28,
        /// <summary>
        /// F.5.2 - Stand 28.04.2021 SGB II
        /// </summary>
        [Display(Name = "F.5.2 (SGB II) - Stand 28.04.2021")]
        F52_SGBII_20210428 = 29,
        /// <summary>
        /// F.5.1 - Stand 25.03.2024 SGB II
        /// </summary>
        [Display(Name = "F.5.1 (SGB II) - Stand 25.03.2024")]
        F51_SGBII_20240325 = 31,
        /// <summary>
        /// F.5.2 - Stand 25.03.2024 SGB II
        /// </summary>
        [Display(Name = "F.5.2 (SGB II) - Stand 25.03.2024")]
        F52_SGBII_20240325 = 33,
        /// <summary>
        /// BAMF 630.029r
        /// </summary>
        [Display(Name = "BAMF 630.029r")]
        BAMF_630_029r = 34,
        /// <summary>
        /// BAMF 630.007u : Stand 1.1.2019; Stand  EINBAU: 08.02.2019
        /// </summary>
        [Display(Name = "BAMF 630.007u")]
        BAMF_630_007u = 35,
        _7031_DafuerNein = 36,
        _7031DafuerNein2 = 37,
        _7041DafuerNein = 38,
        _7043KontraPlus3EGZAkz = 39,
        _7045FAV = 40,
        _7046DafuerAlgebla = 41,
        _7047Ausweisung = 42,
        _7048NEG2CSMassnahmeverh = 43,
        _7050DafuerKontraPLUS = 44,
        _7051Einbuergerung = 45,
        _7054NEG2CSBewerberWS = 46,
        _7057Step2WorkAEPT = 47,
        _7063KontraPLUS2 = 48,
        _7067BerichtKOASelbststaendigkeit = 49,
        _7067KOASelbststaendigkeitAbschlussbericht = 50,
        _7067NEG2CSNichtGruen = 51,
        _7069NEG2CSNichtGruen1 = 52,
        _7100Alpbescheinigung = 53,
        _7103Bescheinigung = 54,
        _7104ZeitraumFzG = 55,
        _7107Teilnahmebescheinigung = 56,
        _7116Kinderbetreuung = 57,
        _7119Entfernung = 58,
        _7120Orientierungskurs = 59,
        _7121Entfernungspauschale = 60,
        _7126ASA4EGZ = 61,
        _7127ASA4EGZ = 62,
        _7129Testbescheinigung = 63,
        _7131Coachinggruppen4EGZ = 64,
        Abschlussprotokoll_Eingangsstatusanalyse_SBS = 65,
        Abschlussprotokoll_Erstgespräch = 66,
        AgentFragebogen = 67,
        Anmeldebescheinigung = 68,
        Anmeldung_IntKurs = 69,
        Anmeldung_Leistung = 70,
        Anwesenheitsliste_Anerkennung = 71,
        Anwesenheitsliste_Konversion = 72,
        Anwesenheitsliste_Massnahmebericht = 73,
        Anwesenheitsliste_Neutral = 74,
        Anwesenheitsliste_Teilzeit = 75,
        Arbeitgeberfragenkatalog2 = 76,
        Arbeitgeberkurzvorstellung = 77,
        Beratungsergebnisbogen = 78,
        EGV_Entwurf = 79,
        EGV_SBS = 80,
        Einladung_Orientierungskurs = 81,
        Einlagedatei = 82,
        Erstgespräch = 83,
        Gesprächsvorbereitungshilfekarte = 84,
        Hko_Antrag = 85,
        Nachweis_Konversion = 86,
        Nachweis_Leistung = 87,
        Nachweis_Leistung_Pa = 88,
        Nachweis_Neutral = 89,
        Nachweis_Neutral_Det = 90,
        Nachweis_Niederschwellig = 91,
        Nachweis_Partizipation = 92,
        Nachweis_Stadtteilmütter = 93,
        Nachweis_Teilzeit = 94,
        Potenzialbogen = 95,
        Protokoll_Vermittlungsgespräch = 96,
        Protokollnotizen_Beratungsgespräch = 97,
        SBS_Meldung = 98,
        TeilAghBericht = 99,
        TeilAghNachweis = 100,
        Teilbericht_Partizipation = 101,
        Teilnahmeliste_Stadtteilmütter = 102,
        Teilnehmerbericht = 103,
        Teilnehmerbericht_KvT = 104,
        Teilnehmerbericht_Teilzeit = 105,
        Tnliste_Massnahmebericht = 106,
        Tnliste_Neutral = 107,
        Tnliste_Teilzeit = 108,
        ULR_Liste = 109,
        Unternehmensprofil = 110,
        Wgz = 111
    }

    /// <summary>
    /// Anlagearten für Fristen.
    /// </summary>
    public enum FristAnlagearten
    {
        /// <summary>
        /// Manuell angelegt
        /// </summary>
        [Display2("manuell", "Die Frist wurde manuell von einem Benutzer angelegt.")]
        Manual = 0,
        /// <summary>
        /// Manuell angelegt im Stapel
        /// </summary>
        [Display2("manueller Stapel", "Die Frist wurde manuell von einem Benutzer über eine Stapelfunktion angelegt.")]
        ManualStack = 1,
        /// <summary>
        /// Automatisch angelegt.
        /// </summary>
        [Display2("automatisch", "Die Frist wurde automatisch angelegt.")]
        Auto = 2,
        /// <summary>
        /// Automatisch über Fristenregel angelegt.
        /// </summary>
        [Display2("Regel", "Die Frist wurde automatisch über eine definierte Fristenregel angelegt.")]
        AutoRule = 3,
        Benutzer = 4
    }

    /// <summary>
    /// Fristen - Eingangsarten.
    /// </summary>
    public enum FristDokumentEingangsarten
    {
        /// <summary>
        /// kein Eingang
        /// </summary>
        [Display2("kein Eingang", "Die Frist bezieht sich nicht auf einen Dateneingang.")]
        kein = 0,
        /// <summary>
        /// Postalischer Eingang
        /// </summary>
        [Display2("schriftlich - Brief", "Die Frist bezieht sich auf postalischem Eingang.")]
        Brief = 1,
        /// <summary>
        /// E-Mail-Eingang
        /// </summary>
        [Display2("schriftlich - E-Mail", "Die Frist bezieht sich auf eine eingegangene E-Mail.")]
        EMail = 2,
        /// <summary>
        /// Fax-Eingang
        /// </summary>
        [Display2("schriftlich - Fax", "Die Frist bezieht sich auf ein eingegangenes Fax.")]
        Fax = 3,
        /// <summary>
        /// Schriftlicher Eingang
        /// </summary>
        [Display2("schriftlich", "Die Frist bezieht sich auf ein auf anderem Wege eingegangenes Schriftstück.")]
        Schriftlich = 5,
        /// <summary>
        /// Fernmündlicher Eingang
        /// </summary>
        [Display2("fernmündlich", "Die Frist bezieht sich auf einen eingegangenen Telefonanruf oder eine andere Art der mündlichen Kommunikation.")]
        Fernmündlich = 4,
        /// <summary>
        /// Persönlicher Eingang
        /// </summary>
        [Display2("persönlich", "Die Frist bezieht sich auf persönliches Gespräch.")]
        Persönlich = 6,
        /// <summary>
        /// EMAW-Eingang (BA)
        /// </summary>
        [Display2("Schnittstelle - EMAW (BA)", "Die Frist bezieht sich auf eine eingegangene EMAW-Nachricht.")]
        EMAW = 20,
        /// <summary>
        /// InGe-Eingang (BAMF)
        /// </summary>
        [Display2("Schnittstelle - InGe (BAMF)", "Die Frist bezieht sich auf eine InGe-Transaktion (BAMF).")]
        InGe = 40,
        /// <summary>
        /// BerD-Eingang (BAMF)
        /// </summary>
        [Display2("Schnittstelle - BerD (BAMF)", "Die Frist bezieht sich auf eine BerD-Transaktion (BAMF).")]
        BerD = 50
    }

    /// <summary>
    /// Fristen - Dokumentarten.
    /// </summary>
    public enum FristDokumentarten
    {
        /// <summary>
        /// kein Dokument
        /// </summary>
        [Display2("kein Dokument", "Die Frist bezieht sich nicht auf ein Dokument.")]
        kein = 0,
        /// <summary>
        /// Dokumentenbibliothek
        /// </summary>
        [Display2("Bibliothek", "Die Frist bezieht sich auf ein Dokument in der Dokumentenbibliothek.")]
        Bibliothek = 1,
        /// <summary>
        /// EMAW-Nachricht (BA)
        /// </summary>
        [Display2("EMAW-Nachricht", "Die Frist bezieht sich auf eine EMAW-Nachricht von der BA.")]
        EmawNachricht = 20,
        /// <summary>
        /// InGe-Nachricht (BAMF)
        /// </summary>
        [Display2("InGe-Nachricht", "Die Frist bezieht sich auf Transaktion im Rahmen der InGe-Schnittstelle für Integrationskurse und Sprachtests des BAMF.")]
        IngeTransaktion = 40,
        /// <summary>
        /// BerD-Nachricht (BAMF)
        /// </summary>
        [Display2("BerD-Nachricht", "Die Frist bezieht sich auf Transaktion im Rahmen der BerD-Schnittstelle für Berufssprachkurse des BAMF.")]
        BerdTransaktion = 50,
        Nein = 51
    }

    /// <summary>
    /// Status für Fristen.
    /// </summary>
    public enum FristStatus
    {
        /// <summary>
        /// Offen
        /// </summary>
        [Display2("Offen", "Die Frist wurde angelegt und bisher nicht bearbeitet.", Order = 1)]
        [EnumIcon("symbol-question-mark-small", IconBrushRessourceKey = "QlGrayDark")]
        offen = 0,
        /// <summary>
        /// Bearbeitung
        /// </summary>
        [Display2("Bearbeitung", "Die Frist wird gerade bearbeitet.", Order = 2)]
        [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlBlueDark")]
        Bearbeitung = 10,
        /// <summary>
        /// Erledigt
        /// </summary>
        [Display2("Erledigt", "Die Frist wurde bearbeitet und ist beendet.", Order = 3)]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        erledigt = 50,
        /// <summary>
        /// Storniert
        /// </summary>
        [Display2("Storniert", "Die Frist wurde storniert und wird daher nicht bearbeitet.", Order = 4)]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlGrayDark")]
        storniert = 99,
        Offen = 100
    }

    /// <summary>
    /// Entitäten, die Ausgangsentität für Fristen-Regeln sind.
    /// </summary>
    public enum FristenReferenceEntity
    {
        /// <summary>
        /// Mandant
        /// </summary>
        [Display2("Mandant", ShortName = "Mdt")]
        Mandant = 0,
        /// <summary>
        /// Projekt
        /// </summary>
        [Display2("Projekt/Auftrag", ShortName = "Pro")]
        Projekt = 1,
        /// <summary>
        /// Teilnahme
        /// </summary>
        [Display2("Teilnahme", ShortName = "Tn")]
        Teilnahme = 2,
        /// <summary>
        /// Mitgliedschaft
        /// </summary>
        [Display2("Mitgliedschaft", ShortName = "Mg")]
        Mitgliedschaft = 3,
        /// <summary>
        /// Person
        /// </summary>
        [Display2("Person", ShortName = "Ps")]
        Person = 4,
        /// <summary>
        /// Kontakt für Firmen/Organisationen
        /// </summary>
        [Display2("Kontakt", ShortName = "Kr")]
        Kontakt = 5,
        // the short names the deadline page uses for the same entities
        Client = Mandant,
        Kt = Kontakt,
        Mg = Mitgliedschaft,
        Project = Projekt,
        Pt = Person,
        Tn = Teilnahme
    }

    /// <summary>
    /// Entitäten, die sich auf Eingänge beziehen können.
    /// </summary>
    public enum FristenSubReferenceEntity
    {
        /// <summary>
        /// Doku-Eintrag
        /// </summary>
        [Display2("Doku-Eintrag", "Ein Eintrag im Doku-Log.", ShortName = "Doku")]
        DokuEintrag = 0,
        /// <summary>
        /// Feinziele/Ziele
        /// </summary>
        [Display2("Feinziel", "Ein Eintrag in den Feinzielen.", ShortName = "Fz")]
        Feinziel = 1,
        /// <summary>
        /// Planungsschritt
        /// </summary>
        [Display2("Planungsschritt", "Ein Eintrag in der Ablaufplanung.", ShortName = "Pls")]
        Planungsschritt = 2,
        /// <summary>
        /// Baustein
        /// </summary>
        [Display2("Baustein", "Ein Eintrag in Bausteinen / Abschnitten.", ShortName = "Bst")]
        Baustein = 3,
        /// <summary>
        /// Tätigkeit
        /// </summary>
        [Display2("Tätigkeit", "Ein Eintrag in den praktischen Tätigkeiten.", ShortName = "PT")]
        Tätigkeit = 4,
        /// <summary>
        /// Bericht
        /// </summary>
        [Display2("Bericht", "Ein Eintrag in den Berichten.", ShortName = "B")]
        Bericht = 5,
        /// <summary>
        /// Zielvereinbarung
        /// </summary>
        [Display2("Zielvereinbarung", "Ein Eintrag in Ziele und Kompetenzen (Zielvereinbarung / Beurteilung).", ShortName = "Zv")]
        ZieleKompetenzen = 6,
        Bausteine = 7,
        Berichte = 8,
        Einträge = 9,
        Feinziele = 10,
        Planung = 11,
        Taetigkeiten = 12,
        Ziele = 13,
        Zielvereinbarung = 14
    }

    /// <summary>
    /// Regelstati
    /// </summary>
    [Flags]
    public enum FristenregelStatus
    {
        /// <summary>
        /// Kein Status
        /// </summary>
        [EnumExclude]
        None = 0,
        /// <summary>
        /// In Bearbeitung und noch nicht zur Verwendung freigegeben
        /// </summary>
        [Display(Name = "Entwurf", ShortName = "Entwurf", Description = "Diese Regel ist wird bearbeitet und kann nicht verwendet werden.", Order = 1)]
        [EnumIcon("tool-pencil-small")]
        Entwurf = 1,
        /// <summary>
        /// Normal
        /// </summary>
        [Display(Name = "Bereit", ShortName = "bereit", Description = "Diese Regel ist fertig konfiguriert und kann verwendet werden.", Order = 10)]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Normal = 2,
        /// <summary>
        /// Für Benutzer nicht nutzbar
        /// </summary>
        [Display(Name = "für Benutzer gesperrt", ShortName = "gesperrt", Description = "Diese Vorlage darf nur von Administratoren verwendet werden.\nVerwenden Sie diese Einstellung, während Sie die Vorlage bearbeiten.", Order = 20)]
        [EnumIcon("symbol-forbidden-small")]
        Gesperrt = 4,
        /// <summary>
        /// Obsolet
        /// </summary>
        [Display(Name = "veraltete Regel", ShortName = "veraltet", Description = "Diese Regel darf nicht mehr verwendet werden, weil sie veraltet ist.", Order = 21)]
        [EnumIcon("symbol-cancel-small")]
        Obsolet = 8,
        neu = 16
    }

    /// <summary>
    /// Zuordnungstypen für Fristenregeln
    /// </summary>
    [Flags]
    public enum FristenregelZuordnungTypen
    {
        /// <summary>
        /// Alle Typen sind zugeordnet
        /// </summary>
        [Display2("Alle", "Gibt an, dass alle Typen gemeint sind.")]
        [EnumExclude]
        Alle = 0,
        /// <summary>
        /// Projekt/Auftrag/Maßnahme
        /// </summary>
        [Display2("Projekt", "Ein Projekt, Auftrag, Maßnahme oder ähnliches.")]
        [EnumIcon("")]
        Projekt = 1,
        /// <summary>
        /// Mandant
        /// </summary>
        [Display2("Mandant", "Ein Mandant.")]
        Mandant = 2,
        /// <summary>
        /// Teilnahme am Projekt
        /// </summary>
        [Display2("Teilnahme", "Eine Teilnahme.")]
        Teilnahme = 4,
        /// <summary>
        /// Gruppe
        /// </summary>
        [Display2("Gruppe", "Eine Gruppe.")]
        Gruppe = 8
    }

    /// <summary>
    /// Aufgabe Gründe - Funktonären
    /// </summary>
    public enum FunktionenAufgabegründe
    {
        /// <summary>
        /// Reguläre Beendigung
        /// </summary>
        [Display2("Reguläre Beendigung")]
        [Description("Reguläre Beendigung")]
        Regulär = 0,
        /// <summary>
        /// Vorzeitige Beendigung
        /// </summary>
        [Display2("Vorzeitige Beendigung")]
        [Description("Vorzeitige Beendigung")]
        Vorzeitig = 1,
        /// <summary>
        /// Pflichtverletzung
        /// </summary>
        [Display2("Pflichtverletzung")]
        [Description("Pflichtverletzung")]
        Pflichtverletzung = 2,
        /// <summary>
        /// Aufgabe
        /// </summary>
        [Display2("Aufgabe der Tätigkeit")]
        [Description("Aufgabe der Tätigkeit")]
        Aufgabe = 3,
        /// <summary>
        /// Sonstiges
        /// </summary>
        [Display2("Sonstiges")]
        [Description("Sonstiges")]
        Sonstiges = 20
    }

    /// <summary>
    /// Einstiegsgründe - Funktionäre
    /// </summary>
    public enum FunktionenEinstiegsgründe
    {
        /// <summary>
        /// Wahl durch Mitglieder
        /// </summary>
        [Display2("Wahl durch Mitglieder")]
        [Description("Wahl durch Mitglieder")]
        Wahl = 0,
        /// <summary>
        /// Antritt der Nachfolge
        /// </summary>
        [Display2("Antritt der Nachfolge")]
        [Description("Antritt der Nachfolge")]
        Nachfolge = 1,
        /// <summary>
        /// Beschluss durch Vorstand
        /// </summary>
        [Display2("Beschluss durch Vorstand")]
        [Description("Beschluss durch Vorstand")]
        Vorstand = 2,
        /// <summary>
        /// Sonstiges
        /// </summary>
        [Display2("Sonstiges")]
        [Description("Sonstiges")]
        Sonstiges = 20
    }

    /// <summary>
    /// Förderarten für den Bund
    /// </summary>
    public enum FörderartenBund
    {
        /// <summary>
        /// Aufstiegs-BAföG (AFBG)
        /// </summary>
        [Description("Aufstiegs-BAföG (AFBG)")]
        AufstiegsBafoeg = 1,
        /// <summary>
        /// Bildungsgutschein
        /// </summary>
        [Description("Bildungsgutschein")]
        Bildungsgutschein = 2,
        /// <summary>
        /// Aufstiegsstipendium bei der Stiftung Begabtenförderung berufliche Bildung (SBB)
        /// </summary>
        [Description("Aufstiegsstipendium bei der Stiftung Begabtenförderung berufliche Bildung (SBB)")]
        AufstiegsstipendiumSBB = 4,
        /// <summary>
        /// Weiterbildungsstipendium bei der SBB
        /// </summary>
        [Description("Weiterbildungsstipendium bei der Stiftung Begabtenförderung berufliche Bildung (SBB)")]
        WeiterbildungsstipendiumSBB = 5,
        /// <summary>
        /// Förderung beruflicher Weiterbildung in der Binnenschifffahrt
        /// </summary>
        [Description("Förderung beruflicher Weiterbildung in der Binnenschifffahrt")]
        Binnenschifffahrt = 6,
        /// <summary>
        /// Förderung von Weiterbildung im Güterkraftverkehr
        /// </summary>
        [Description("Förderung von Weiterbildung im Güterkraftverkehr")]
        Gueterkraftverkehr = 7,
        /// <summary>
        /// Qualifizierungsgeld
        /// </summary>
        [Description("Qualifizierungsgeld zur Förderung der beruflichen Weiterbildung Beschäftigter")]
        Qualifizierungsgeld = 8,
        /// <summary>
        /// Transfergesellschaften
        /// </summary>
        [Description("Förderung beruflicher Weiterbildung für Beschäftigte in Transfergesellschaften")]
        Transfergesellschaften = 9,
        /// <summary>
        /// KOMPASS
        /// </summary>
        [Description("KOMPASS – Förderung der beruflichen Weiterbildung von Solo-Selbstständigen")]
        Kompass = 10,
        /// <summary>
        /// Zuschuss Qualifizierung beschäftigter
        /// </summary>
        [Description("Zuschuss bei der Qualifizierung Beschäftigter")]
        ZuschussQualifizierungBeschaeftigter = 11,
        /// <summary>
        /// Arbeitslosengeld bei Weiterbildung
        /// </summary>
        [Description("Arbeitslosengeld bei beruflicher Weiterbildung")]
        ArbeitslosengeldWeiterbildung = 12,
        /// <summary>
        /// Menschen mit gesundheitlicher Einschränkung
        /// </summary>
        [Description("Förderung von Menschen mit gesundheitlicher Beeinträchtigung")]
        GesundheitlicheBeeintraechtigung = 13,
    }
}
