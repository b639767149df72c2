/*
 * Protocol print models that hold a read-only list of top-level entries, either plain items or
 * PrintModelEntryWith items with children. Create runs the supplied factory once and stores the
 * returned array as Entries.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life.Managers.Data.Models.PrintModels;

public class ProtocolModel
{
    public static ProtocolModel<TFirstModel, TChildren> Create<TFirstModel, TChildren>(Func<PrintModelEntryWith<TFirstModel, TChildren>[]> create)
    {
        return new ProtocolModel<TFirstModel, TChildren>()
        {
            Entries = create(),
        };
    }
}

public class ProtocolModel<TFirstModel>
{
    public IReadOnlyList<TFirstModel> Entries { get; init; }
}

public class ProtocolModel<TFirstModel, TChildren>
{
    public IReadOnlyList<PrintModelEntryWith<TFirstModel, TChildren>> Entries { get; init; }
}
