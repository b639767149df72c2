/*
 * Lets load event handlers add tasks they started to a shared public list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelveNor.Services.EventArgs;

public class LoadedEventArgs
{
    public List<Task> AsyncLoadingTasks = new List<Task>();
}
