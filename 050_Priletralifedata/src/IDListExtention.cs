/*
 * Wraps sequences of Int32, Int64, String or Guid keys in an IDList, tagging each with the
 * matching IDType so later readers know the type behind the boxed, untyped values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.data
{
    public static class IDListExtention
    {
        public static LoadClassBase.IDList ToIDList(this IEnumerable<Int32> Liste)
        {
            // OfType<Object> boxes values lazily, so the source is enumerated again each time
            // Liste is read.
            return new LoadClassBase.IDList { Basistype = LoadClassBase.IDType.Int, Liste = Liste.OfType<Object>() };
        }
        public static LoadClassBase.IDList ToIDList(this IEnumerable<Int64> Liste)
        {
            return new LoadClassBase.IDList { Basistype = LoadClassBase.IDType.Long, Liste = Liste.OfType<Object>() };
        }
        public static LoadClassBase.IDList ToIDList(this IEnumerable<String> Liste)
        {
            // OfType skips null strings, so Liste can hold fewer items than the source.
            return new LoadClassBase.IDList { Basistype = LoadClassBase.IDType.String, Liste = Liste.OfType<Object>() };
        }
        public static LoadClassBase.IDList ToIDList(this IEnumerable<Guid> Liste)
        {
            return new LoadClassBase.IDList { Basistype = LoadClassBase.IDType.Guid, Liste = Liste.OfType<Object>() };
        }
    }
}
