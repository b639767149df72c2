/*
 * Print-context payload carrying a set of ids, a reason and a design flag.
 */
using Priletra.life.Managers.Data.Abstractions;

namespace Priletra.life.Managers.Data.Application.PrintContextPayloads;

public record IdsPayload(HashSet<int> Ids, string Reason, bool IsDesign = false) : IPrintContextCreatorPayload;
