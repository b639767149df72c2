/*
 * Carries the two read-only flags together with the active registration as one record.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Gruppenzuordnung.Models;

public record MerkmaleViewParams(bool ReadonlyTvStatus, bool IsReadOnly, Teilnahmeverlauf ActiveRegistration);
