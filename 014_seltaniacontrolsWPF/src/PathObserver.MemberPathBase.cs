/*
 * Supplies the shared machinery for the nodes of an observer's member-path chain. Each node keeps
 * its owning observer and the NextMember that receives its result, and subscribes to the owner's
 * start/stop event. Nodes that track their input remember it in LastValue. When that input raises
 * CollectionChanged, the owner is found in a static map shared by all nodes, so one handler per
 * collection calls CheckValue on each registered observer. Dispose unhooks the node and then
 * disposes the rest of the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected abstract class MemberPathBase : IDisposable
        {
            /// <summary>
            /// Maps each collection to its observers. An observer appears once per registering
            /// node. The handler is attached with the first entry and detached when the list
            /// empties.
            /// </summary>
            private static readonly Dictionary<INotifyCollectionChanged, List<PathObserver>> ListenCollectionDict = new Dictionary<INotifyCollectionChanged, List<PathObserver>>(new IsObjectComparer<INotifyCollectionChanged>());
            #region IDisposable Support
            private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.
            protected PathObserver Parent;
            public MemberPathBase NextMember;

            protected object IsListeningSyncObject = new object();
            /// <summary>
            /// Starts true, so nodes register listeners from their first evaluation until
            /// StopListenToChanges.
            /// </summary>
            protected bool IsListening = true;
            private bool HasListenToCollection;
            private object _LastValue;

            protected MemberPathBase(PathObserver Parent, MemberPathBase NextMember)
            {
                this.Parent = Parent;
                this.NextMember = NextMember;
                Parent.ListenToChanges += ListenChanged;
            }

            /// <summary>
            /// Acts only on a real change of state, so repeated start or stop calls do not register
            /// twice. Stopping keeps LastValue, so starting again can re-register on it.
            /// </summary>
            protected virtual void ListenChanged(bool Listen) {
                lock (IsListeningSyncObject) {
                    if (IsListening != Listen) {
                        IsListening = Listen;
                        if (Listen) {
                            if (!HasListenToCollection && LastValue is INotifyCollectionChanged)
                                AddCollectionListener((INotifyCollectionChanged)LastValue);
                        }
                        else {
                            if (HasListenToCollection)
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                        }
                    }
                }
            }

            internal object? LastValue { get => _LastValue; private set => _LastValue = value; }
            /// <summary>
            /// Called by tracking nodes on source evaluations; while stopped, LastValue is left
            /// unchanged. A value that differs both by reference and by Equals moves the
            /// registration from the old value to the new one.
            /// </summary>
            protected void ListenToCollection(object Value) {
                lock (IsListeningSyncObject) {
                    if (IsListening && LastValue != Value) {
                        if (LastValue == null || !LastValue.Equals(Value)) {
                            if (HasListenToCollection)
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                            if (Value != null && (Value is INotifyCollectionChanged))
                                AddCollectionListener((INotifyCollectionChanged)Value);
                            LastValue = Value;
                        }
                    }
                }
            }
            /// <summary>
            /// Locks the node first and the shared map second, the same order as
            /// RemoveCollectionListener.
            /// </summary>
            private void AddCollectionListener(INotifyCollectionChanged Value) {
                lock (IsListeningSyncObject) {
                    HasListenToCollection = true;
                    lock (ListenCollectionDict) {
                        if (!ListenCollectionDict.ContainsKey(Value)) {
                            ListenCollectionDict.Add(Value, new List<PathObserver>());
                            Value.CollectionChanged += CollectionChanged;
                        }
                        ListenCollectionDict[Value].Add(Parent);
                    }
                }
            }
            private void RemoveCollectionListener(INotifyCollectionChanged Value) {
                lock (IsListeningSyncObject) {
                    HasListenToCollection = false;
                    lock (ListenCollectionDict) {
                        // List.Remove drops a single occurrence, matching one earlier add by this
                        // node.
                        ListenCollectionDict[Value].Remove(Parent);
                        if (!ListenCollectionDict[Value].Any()) {
                            ListenCollectionDict.Remove(Value);
                            Value.CollectionChanged -= CollectionChanged;
                        }
                    }
                }
            }

            /// <summary>
            /// Takes a distinct snapshot under the lock and calls CheckValue outside it, so
            /// CheckValue can add or remove registrations while the loop runs.
            /// </summary>
            private static void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
                IEnumerable<PathObserver> Changesender = [];
                lock (ListenCollectionDict) {
                     Changesender = ListenCollectionDict[(INotifyCollectionChanged)sender].Distinct().ToArray();
                }
                foreach (var i in Changesender) {
                    i.CheckValue();
                }
            }

            /// <summary>
            /// Value is the previous node's result, Scoop binds lambda variables to their current
            /// values, and IsSource tells tracking nodes to record LastValue and register
            /// listeners.
            /// </summary>
            internal abstract object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter);

            public virtual void SubDispose() { }

            /// <summary>
            /// Order: leave the owner's event, drop the collection registration, let SubDispose
            /// release subclass children, then dispose the rest of the chain.
            /// </summary>
            protected virtual void Dispose(bool disposing) {
                if (!disposedValue) {
                    if (disposing) {
                        Parent.ListenToChanges -= ListenChanged;
                        lock (IsListeningSyncObject) {
                            if (HasListenToCollection)
                                RemoveCollectionListener((INotifyCollectionChanged)LastValue);
                        }
                        SubDispose();
                        if (NextMember != null)
                            NextMember.Dispose();
                    }
                    IsListeningSyncObject = null;
                    NextMember = null;
                    Parent = null;
                }
                disposedValue = true;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
    }
}
