/*
 * Bundles the participant, the active registration and two read-only flags, which the page hands
 * to its view model when loading.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Gruppenzuordnung.Models;

public record GruppenzuordnungPageParams(
    AutoLoadPerson TnData,
    Teilnahmeverlauf ActiveRegistration,
    bool ReadonlyTvStatus,
    bool IsReadOnly);
