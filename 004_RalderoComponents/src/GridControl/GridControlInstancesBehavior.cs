/*
 * Keeps one shared registry of every GridControl that has this behavior attached, so static
 * methods can reach all live grids at once. Attaching adds the grid and detaching removes it. The
 * static methods walk the registry and forward summary refreshes or data-update brackets to each
 * grid. All access to the list goes through a single lock, so registration and broadcasts do not
 * interleave; BeginDataUpdate and EndDataUpdate are expected to be called as a pair.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Raldero.Components.GridControl
{
    public class GridControlInstancesBehavior : Behavior<DevExpress.Xpf.Grid.GridControl>
    {
        /// <summary>
        /// Shared by every behavior instance in the process; a grid attached twice appears twice
        /// and gets each broadcast twice.
        /// </summary>
        static readonly List<DevExpress.Xpf.Grid.GridControl> Instances = [];
        static readonly Lock InstanceSync = new();

        DevExpress.Xpf.Grid.GridControl Grid => AssociatedObject;

        protected override void OnAttached()
        {
            // The lock is held only for the list change; base.OnAttached runs after it is
            // released.
            using (var scope = InstanceSync.EnterScope())
            {
                Instances.Add(Grid);

            }
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            using (var scope = InstanceSync.EnterScope())
            {
                // List.Remove drops only the first matching entry and returns false, discarded
                // here, if the grid was never added.
                _ = Instances.Remove(Grid);
            }
        }

        public static void UpdateGroupSummaries()
        {
            using (var scope = InstanceSync.EnterScope())
            {
                foreach (var instance in Instances)
                {
                    instance.UpdateGroupSummary();

                }
            }
        }

        public static void UpdateTotalSummary()
        {
            using (InstanceSync.EnterScope())
            {
                foreach (var instance in Instances)
                {
                    instance.UpdateTotalSummary();
                }
            }
        }

        public static void UpdateNodeSummary()
        {
            using (InstanceSync.EnterScope())
            {
                // Only grids whose View is a TreeListView have node summaries, so plain table
                // views are skipped.
                foreach (var node in Instances.Where(x => x.View is TreeListView view).Select(x => (TreeListView)x.View)) 
                {
                    node.UpdateNodeSummary();
                }
            }
        }

        public static void UpdateAll()
        {

            // Each call takes the lock on its own, so a grid can be attached or detached between
            // the three passes.
            UpdateGroupSummaries();
            UpdateNodeSummary();
            UpdateTotalSummary();
        }

        public static void BeginDataUpdate()
        {
            using (InstanceSync.EnterScope())
            {
                foreach (var instance in Instances)
                {
                    instance.BeginDataUpdate();
                }
            }
        }

        public static void EndDataUpdate()
        {
            using (InstanceSync.EnterScope())
            {
                foreach (var instance in Instances)
                {
                    instance.EndDataUpdate();
                }
            }
        }
    }
}
