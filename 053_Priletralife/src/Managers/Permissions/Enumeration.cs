/*
 * Holds two enums: ObjectTypen, spaced in steps of 10 from Page (0), and PermissionTypes, numbered
 * from Undefined (0).
 */
namespace Priletra.life.Managers.Permissions
{
    public enum ObjectTypen
    {
        Page = 0,
        Command = 10,
        Kontakt = 20,
        Teilnehmer = 30,
        Konten = 40,
        SchedulerResources = 50
    }
    public enum PermissionTypes
    {
        Undefined = 0,
        ClientAdmin = 1,
        GlobalAdmin = 2,
        PageIsReadOnly = 3,
    }
}
