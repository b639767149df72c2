/*
 * Makes the org-chart behaviour re-run its attach logic when its bound collection changes. A
 * metadata override hooks ItemsSource changes, and the handler moves the CollectionChanged
 * subscription from the old collection to the new one. Each collection change then calls
 * OnAttached again.
 */
using DevExpress.Xpf.Diagram;
using System.Collections.Specialized;
using System.Windows;

namespace Priletra.life
{
    public class StandardDiagramOrgChartBehavior : DiagramOrgChartBehavior
    {
        static StandardDiagramOrgChartBehavior()
        {
            ItemsSourceProperty.OverrideMetadata(typeof(StandardDiagramOrgChartBehavior),
                new FrameworkPropertyMetadata(null, (d, e) => ((StandardDiagramOrgChartBehavior)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        }

        void OnItemsSourceChanged(object oldValue, object newValue)
        {
            // Either value may be null or a collection that raises no change events; the as casts
            // then give null and that side is skipped.
            INotifyCollectionChanged oldCollection = oldValue as INotifyCollectionChanged;
            INotifyCollectionChanged newCollection = newValue as INotifyCollectionChanged;

            if (newCollection != null)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }

            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs the same way for every change action, whatever e holds.
            OnAttached();
        }
    }
}
