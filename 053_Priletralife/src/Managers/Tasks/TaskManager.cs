/*
 * Exposes a local TaskManager that adds nothing to its base.
 */
namespace Priletra.life.Managers.Tasks
{
    /// <summary>
    /// The base needs full qualification because both classes share this name.
    /// </summary>
    public class TaskManager : Raldero.Infrastructure.Threading.TaskManager
    {

        public TaskManager() : base()
        {
        }
    }
}
