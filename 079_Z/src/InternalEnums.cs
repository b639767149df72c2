/*
 * Declares internal enums, including a [Flags] MappingOption whose members are single bits.
 */
using System;

internal enum ActionKind
{
    Slot0 = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
    Slot4 = 4,
    Slot5 = 5,
    Slot6 = 6,
    Slot7 = 7,
    Slot8 = 8,
    Slot9 = 9
}

internal enum FlagKind
{
    Default = 0
}

internal enum PathSegmentKind
{
    Full = 0,
    Partial = 1,
    Sparse = 2,
    Empty = 3
}

internal enum Polarity
{
    Negative = 0,
    Positive = 1
}

[Flags]
internal enum MappingOption
{
    /// <summary>
    /// Being zero, Option0 means no bits set, so HasFlag(Option0) is true for any value.
    /// </summary>
    Option0 = 0,
    Option1 = 1,
    Option2 = 2,
    Option3 = 4,
    Option4 = 8,
    Option5 = 16,
    Option6 = 32,
    Option7 = 64
}
