/*
 * Wraps a single item, optionally with child entries, for use in print models. The protected
 * constructors leave the static Create methods and subclasses as the only ways to build an
 * instance.
 */
using System;
using System.Collections.Generic;
using Priletra.life.Framework;


namespace Priletra.life.Managers.Data.Models.PrintModels;

public class PrintModelEntry<T> : IPrintModelMeta<T>
{
    protected PrintModelEntry()
    {
        
    }

    public T Item { get; init; }

    public static PrintModelEntry<T> Create(T item)
    {
        return new PrintModelEntry<T>()
        {
            Item = item ?? throw new ArgumentNullException(nameof(item)), 
        };
    }
}

public class PrintModelEntryWith<T, TEntries> : PrintModelEntry<T>, IPrintModelWithEntries<TEntries>
{
    protected PrintModelEntryWith()
    {
        
    }

    public IReadOnlyList<TEntries> Entries { get; init; }

    public static PrintModelEntryWith<T, TEntries> Create(T item, params TEntries[] entries)
    {
        return new PrintModelEntryWith<T, TEntries>()
        {
            Item = item,
            Entries = entries?.AsReadOnly() ?? [],
        };
    }
}
