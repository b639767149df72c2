using DevExpress.Utils;

namespace Priletra.life.Content.Auftrag.InGe.Models;

/// <summary>
/// Reasons a test report cannot be sent before contact with the service.
/// </summary>
internal enum TestMeldenDataCheckErrors
{
    DeBeVdataMissing = 0,         // Das Mandantenprofil Referenznr-Debeverein wurde nicht gefunden
    UserdataIncomplete = 1,       // Die Benutzerangaben (Name, Nr., Vorname) sind unvollständig
    WrongPassword = 2,            // Die Passwortangaben stimmen nicht überein
    TrägerkennungMissing = 3,     // Die Trägerkennung fehlt
    AuftragsnrMissing = 4        // Die Vergabenr fehlt
}
