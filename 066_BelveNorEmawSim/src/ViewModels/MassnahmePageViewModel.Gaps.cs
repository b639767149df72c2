using System;
using System.Linq;

namespace BelveNor.EmawSim.ViewModels
{
    public partial class MassnahmePageViewModel
    {
        /// <summary>The selection of the first item that matches, or null (default) when none does.</summary>
        private static R FirstSelectedOrDefault<T, R>(T[] items, Func<T, bool> where, Func<T, R> select)
            => items.Where(where).Select(select).FirstOrDefault();
    }
}
