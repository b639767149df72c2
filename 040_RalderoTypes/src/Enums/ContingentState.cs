/*
 * Receipt states of a contingent, kept as plain (non-flag) values that are compared for equality
 * rather than masked. The first ten members carry an EnumIcon with an icon key and a brush
 * resource key, plus a Display2 short and long name. They form three groups: local answers (0x00
 * to 0x04), answers from the Bedarfsträger (0x0B to 0x0D) and cancellations (0x1E, 0x1F). Values 5
 * to 10 and 14 to 29 are unassigned, and the members from 32 on have no attributes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Quittungsstatus
    /// </summary>
    public enum ContingentState
    {
        /// <summary>
        /// Pending is the zero value, so a default-initialized ContingentState field holds it.
        /// </summary>
        [EnumIcon("button-help-small", IconBrushRessourceKey = "QlGrayDark")]
        [Display2(ShortName="-", Name = "Ausstehend")]
        Pending = 0x00,                 // Ausstehend

        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        [Display2(ShortName = "OK", Name = "Akzeptiert")]
        LocalAccepted = 0x01,           // Akzeptiert

        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        [Display2(ShortName = "NOK", Name = "Abgelehnt oder gelöscht")]
        LocalDeclined = 0x02,           // Abgelehnt oder gelöscht

        /// <summary>
        /// LocalDeclinedProsposal shares the short name "NOK" with LocalDeclined and
        /// LocalDeclinedProsposalPending, so only the Name or the numeric value tells them apart.
        /// </summary>
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        [Display2(ShortName = "NOK", Name = "Abgelehnt mit Gegenvorschlag")]
        LocalDeclinedProsposal = 0x03,     // Abgelehnt mit Gegenvorschlag

        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlYellowDark")]
        [Display2(ShortName = "NOK", Name = "Abgelehnt mit Gegenvorschlag, Antwort ausstehend")]
        LocalDeclinedProsposalPending = 0x04,     // Abgelehnt mit Gegenvorschlag, Antwort ausstehend

        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        [Display2(ShortName = "BAOK", Name = "vom Bedarfsträger bestätigt")]
        RemoteAccepted = 0x0B,       // vom Bedarfsträger bestätigt

        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        [Display2(ShortName = "BANOK", Name = "vom Bedarfsträger abgelehnt")]
        RemoteDeclined = 0x0C,       // vom Bedarfsträger abgelehnt

        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlYellowDark")]
        [Display2(ShortName = "BAOKOK", Name = "vom Bedarfsträger bestätigt, Antwort ausstehend")]
        RemoteAcceptedLocalPending = 0x0D,

        /// <summary>
        /// Cancelled (0x1E = 30) and Replaced (0x1F = 31) both display the short name "CANCEL". The
        /// next member, Abgelehnt, follows directly at 32.
        /// </summary>
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        [Display2(ShortName = "CANCEL", Name = "storniert - gelöscht")]
        Cancelled = 0x1E,                  // storniert

        [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        [Display2(ShortName = "CANCEL", Name = "storniert - ersetzt")]
        Replaced = 0x1F,                     // storniert
        Abgelehnt = 32,
        Active = 33,
        ÄnderungInBearbeitung = 34,
        Cancellation = 35,
        CancellationByContractor = 36,
        CancellationByDefault = 37,
        Changes = 38,
        Checked = 39,
        Closed = 40,
        Deleted = 41,
        Dublette = 42,
        DurchSachverstand = 43,
        einlesen = 44,
        einverstanden = 45,
        EmawAbgelehnt = 46,
        EmawAnfrage = 47,
        EmawAnfrageEingegangen = 48,
        External = 49,
        fertig = 50,
        fertigundbestaetigt = 51,
        future = 52,
        InDataClearance = 53,
        Initial = 54,
        innerRegel = 55,
        Konflikt_mit_EMAW_Anfrage = 56,
        limit = 57,
        limitErr = 58,
        MassnahmeFaellt = 59,
        New = 60,
        NotYetSent = 61,
        offered = 62,
        Open = 63,
        Original = 64,
        Other = 65,
        PartlyRejection = 66,
        /// <summary>
        /// pending (67) is a separate member from Pending (0) because C# names are case-sensitive.
        /// A case-sensitive Enum.Parse of "pending" gives 67, while "Pending" gives 0.
        /// </summary>
        pending = 67,
        PendingAssignment = 68,
        PendingChange = 69,
        RejectedAsaFlex2024 = 70,
        Rejection = 71,
        ReplacedByNew = 72,
        SachverstandAbgelehnt = 73,
        Storniert = 74,
        StornoEmaw = 75,
        StornoEmawCheckErgebnis = 76,
        Technisch = 77,
        Transfers = 78,
        ÜberbuchtBGW = 79,
        ÜberbuchtLatenz = 80,
        ÜberbuchtUeb = 81,
        Unknown = 82,
        ZeitkontingentNichtMehrVorhanden = 83
    }
}
