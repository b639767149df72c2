/*
 * Carries a participant and its active registration together as one immutable record.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Gruppenzuordnung.Models;

public record GruppenzuordnungViewParams(AutoLoadPerson TnData, Teilnahmeverlauf ActiveRegistration);
