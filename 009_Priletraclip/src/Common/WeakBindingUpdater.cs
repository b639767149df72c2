/*
 * Holds weak references to binding expressions so that a derived class can refresh the bindings
 * that are still alive without keeping any of them alive. AddRef queues an entry and prunes
 * collected ones about once a minute, while UpdateBindings prunes and also refreshes each live
 * target. Both go through PurgeRefs, and UpdateTarget moves each refresh onto the target's
 * dispatcher thread.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Data;

namespace Priletra.clip.Common
{
    public abstract class WeakBindingUpdater
    {
        private const int MinutesToPurgeWeakReferences = 1;
        private ConcurrentQueue<WeakReference<BindingExpressionBase>>? _List;

        private ConcurrentQueue<WeakReference<BindingExpressionBase>> List => _List ??= [];

        private DateTime NextPurgeTime = DateTime.Now.AddMinutes(MinutesToPurgeWeakReferences);


        ~WeakBindingUpdater()
        {
            while (_List?.TryDequeue(out _) == true) { }
        }


        internal void AddRef(WeakReference<BindingExpressionBase> weakReference)
        {
            List.Enqueue(weakReference);
            if (NextPurgeTime < DateTime.Now)
            {

                NextPurgeTime = DateTime.Now.AddMinutes(MinutesToPurgeWeakReferences);
                PurgeRefs();
            }
        }

        protected void UpdateBindings()
        {
            PurgeRefs(true);
        }

        protected void PurgeRefs(bool shouldUpdateTarget = false)
        {
            WeakReference<BindingExpressionBase>? firstElement = null;
            // Live entries go back to the tail and dead ones are dropped. Meeting the first
            // re-queued entry again means one full pass is done, so it is re-queued and the loop
            // ends. Example: A live, B dead, C live leaves C, A. With no live entry the queue just
            // drains.
            while (List.TryDequeue(out var weakReference))
            {
                if (ReferenceEquals(firstElement, weakReference))
                {
                    List.Enqueue(weakReference);
                    break;
                }


                if (weakReference.TryGetTarget(out var bindingExpression))
                {
                    {
                        if (bindingExpression is not null)
                        {
                            firstElement ??= weakReference;
                            List.Enqueue(weakReference);
                            if (shouldUpdateTarget)
                            {
                                UpdateTarget(bindingExpression);
                            }
                        }
                    }
                }
            }
            return;
        }

        private void UpdateTarget(BindingExpressionBase bindingExpression)
        {
            if (bindingExpression is null)
                return;

            Action<BindingExpressionBase> updateAction = UpdateTarget;
            // Off the dispatcher thread, the method queues itself at Background priority and then
            // takes the else branch there.
            if (bindingExpression.Target.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                // Dispatcher Thread
                _ = bindingExpression.Target.Dispatcher.BeginInvoke(updateAction, System.Windows.Threading.DispatcherPriority.Background, bindingExpression);
            }
            else
            {
                // Same Thread
                bindingExpression.UpdateTarget();
            }
        }
    }
}
