/*
 * Two enums for appointment participants: a status with fixed stored values 0 to 3, and a
 * participant kind numbered by position from 0 to 8.
 */
namespace Priletra.life
{
    public enum AppointmentParticipantStatus
    {
        Pending = 0,
        Accepted = 1,
        Reserved = 2,
        Declined = 3,
    }
    public enum AppointmentParticipantTypes
    {
        Teilnehmer,
        Mitarbeiter,
        Mitglieder,
        Fälle,
        Kontakte,
        Praktikum,
        Feinziel,
        Dokumentation,
        VorgangWiedervorlage
    }
}
