/*
 * Lets code that knows an element type only at run time build a typed list: the factory creates
 * the generic subclass for that type, and items go in and come out as plain objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Priletra.life.Navigation
{
    public abstract class AnnonymList
    {
        public abstract IEnumerable GetEnumerable();
        public abstract void Add(object item);

        public static AnnonymList CreateAnnonymList(Type t)
        {
            return (AnnonymList)Activator.CreateInstance(typeof(AnnonymList<>).MakeGenericType(t));
        }
    }

    public class AnnonymList<T> : AnnonymList
    {
        private readonly List<T> list = new List<T>();

        public override void Add(object item)
        {
            // For an enum element type, strings are parsed by member name or numeric text; any
            // other item is cast directly, so a mismatched type throws.
            if (item is string && typeof(T).IsEnum)
            {
                list.Add((T)Enum.Parse(typeof(T), item?.ToString()));
                return;
            }

            list.Add((T)item);
        }

        public override IEnumerable GetEnumerable()
        {
            return list;
        }
    }
}
