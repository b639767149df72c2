/*
 * Supplies the reference date, birthday, period, type and referenced object for resolving
 * placeholders. Only ReferenceDate and ReferenceType always have a value.
 */
using Raldero.Tokens;

namespace Priletra.life.Content.Allgemein.TokenizerControls;

public interface ISupportsTokenizerReference
{
    DateTime ReferenceDate { get; set; }
    DateTime? ReferenceBirthday { get; set; }
    DateTime? ReferencePeriodBegin { get; set; }
    DateTime? ReferencePeriodEnd { get; set; }
    ReferenceType ReferenceType { get; set; }
    object? ReferenceId { get; set; }
}
