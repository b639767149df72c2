/*
 * Print-context payload for a batch edit: the rows, the edited property, a reason and a design
 * flag.
 */
using Priletra.life.Managers.Data.Abstractions;
using Raldero.Components.ValueEdit;

namespace Priletra.life.Managers.Data.Application.PrintContextPayloads;

public record TeilnahmeBatchEditPayload(IEnumerable<DataManagerRowEntry> Items, EditableProperty Property, string Reason, bool IsDesign = false) : IPrintContextCreatorPayload;
