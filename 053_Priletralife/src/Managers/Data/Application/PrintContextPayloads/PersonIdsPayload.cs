/*
 * Person-id print-context payloads: a base record with ids, reason and design flag, and two
 * derived records that pass these through to it.
 */
using Priletra.life.Managers.Data.Abstractions;

namespace Priletra.life.Managers.Data.Application.PrintContextPayloads;


public record PersonIdsPayload(HashSet<int> Ids, string Reason, bool IsDesign = false) : IPrintContextCreatorPayload { }

public record TeilnehmerIdsPayload(HashSet<int> Ids, string Reason, bool IsDesign = false) : PersonIdsPayload(Ids, Reason, IsDesign) { }

public record FreeEmawPersonsPayload(HashSet<int> Ids, string Reason, bool DeleteSend, bool IsDesign) : PersonIdsPayload(Ids, Reason, IsDesign)
{
    /// <summary>
    /// Replaces the compiler-generated positional property but is still initialised from the
    /// constructor argument.
    /// </summary>
    public bool DeleteSend { get; init; } = DeleteSend;
}
