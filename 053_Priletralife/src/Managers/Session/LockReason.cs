using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Managers.Session;

// Enumeration der möglichen Gründe für einen gesperrten Zustand
public enum LockReason
{
    // Benutzer hat die Sitzung beendet
    [Display(
        Name = "Abgemeldet",
        GroupName = "Abgemeldet",
        Description = ""
    )]
    UserInitiated,

    // Die Anzahl der zulässigen Benutzer wurde überschritten
    [Display(
        Name = "Anzahl lizenzierter Benutzer überschritten.",
        GroupName = "Unzureichende Lizenzen",
        Description = "Es sind mehr Benutzer an diesem Datenbestand angemeldet, als Lizenzen verfügbar.<br/><br/>Ihrem Datenbestand sind derzeit {0} Benutzerlizenzen zugeordnet.<br/>Sie werden jetzt abgemeldet."
    )]
    NumberLicensedUserExceeded,

    // Mehrfachanmeldung
    // Der Parameter in der Description bitte umbedingt beibehalten, da hier der betroffene
    // Benutzername eingefügt wird.
    [Display(
        Name = "Mehrfachanmeldung",
        GroupName = "Mehrfachanmeldung",
        Description = "Priletra.life hat festgestellt, dass der Benutzer \"{0}\" an mehr als einer Arbeitsstation angemeldet ist.<br/><br/>Jeder Benutzer darf aus Gründen der Datenintegrität nur an einer Station gleichzeitig mit dieser Software arbeiten.<br/>Sie werden jetzt abgemeldet."
    )]
    MultipleLogins,

    // Der Benutzer hat die Sitzung durch Inaktivität nach dem Timeout beendet
    [Display(
        Name = "Sitzung abgelaufen",
        GroupName = "Sitzung abgelaufen",
        Description = "Ihre Sitzung ist abgemeldet, da Priletra.life sich nicht mehr beim Server gemeldet hat.<br/>Dies kann beispielsweise passieren, wenn Ihr Gerät im Energiesparmodus ist oder die Internetverbindung für längere Zeit unterbrochen war.<br/><br/>Sie werden jetzt abgemeldet und können sich erneut anmelden."
    )]
    Timeout,

    // Priletra.life wurde herunterfahren
    [Display(
        Name = "Priletra.life heruntergefahrten",
        GroupName = "Abgemeldet",
        Description = ""
    )]
    Shutdown
}
