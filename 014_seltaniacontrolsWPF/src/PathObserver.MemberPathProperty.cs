/*
 * Reads a property, including indexed ones, from the input object and tracks it for change
 * notification. A static map shared by all property nodes goes from each INotifyPropertyChanged
 * object to property names to observers, with one PropChanged handler per object. On a matching
 * change the observers' cached values are invalidated and CheckValue is called. Collection
 * tracking and LastValue are shared with the base classes, and ListenChanged extends start/stop
 * handling to the property registration.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathProperty : MemberPathMember
        {
            /// <summary>
            /// Indexer arguments, e.g. the index of a get_Item call, each a separate chain; null or
            /// empty for a plain property.
            /// </summary>
            private IEnumerable<MemberPathBase> Parameters;
            /// <summary>
            /// Object to property name to observers. An observer may appear once per registering
            /// node, and empty levels are removed so the handler is detached with the last entry.
            /// </summary>
            private static readonly Dictionary<INotifyPropertyChanged, Dictionary<string, List<PathObserver>>> ListenPropertyDict = new Dictionary<INotifyPropertyChanged, Dictionary<string, List<PathObserver>>>(new IsObjectComparer<INotifyPropertyChanged>());
            /// <summary>
            /// True while this node holds a registration for LastValue under its property name.
            /// </summary>
            protected bool HasListenToProperty;
            internal MemberPathProperty(PathObserver Parent, MemberPathBase NextMember, PropertyInfo Property, MemberPathBase? Parameter = null, IEnumerable<MemberPathBase> Parameters = null) : base(Parent, NextMember, Property, Parameter) {
                this.Parameters = Parameters;
            }

            private PropertyInfo PropertyInfo => (PropertyInfo)this.Member;

            /// <summary>
            /// The input is tracked before the null check, so a null input drops the registration
            /// on the previous object.
            /// </summary>
            internal override object GetValueIntern(object? Value, Dictionary<MemberPathVariable, object?> Scoop, bool IsSource, object? Parameter) {
                if (IsSource)
                    this.ListenToProperty(Value, PropertyInfo);
                if (Value == null)
                    return null;
                object? Result;

                // With indexer arguments, each argument chain runs on the input object and lambda
                // arguments become delegates, so list[2] reads Item with the argument 2.
                if (Parameters == null || !Parameters.Any())
                    Result = ((PropertyInfo)this.Member).GetValue(Value, null);
                else
                    Result = ((PropertyInfo)this.Member).GetValue(Value, Parameters.Select(x => { return x is MemberPathLambda ? ((MemberPathLambda)x).GetFunction(Scoop, IsSource, Parameter) : x.GetValueIntern(Value, Scoop, IsSource, Parameter); }).ToArray());
                if (this.Parameter != null) {
                    // An array index from the Parameter chain selects one element, giving null for
                    // an index past the end.
                    Result = ((IEnumerable)Result).ToIEnumerable<object>().ElementAtOrDefault((int)this.Parameter.GetValueIntern(Value, Scoop, IsSource, Parameter));
                }
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(Result, Scoop, IsSource, Parameter);
                return Result;
            }

            /// <summary>
            /// The state test comes before the base call because the base sets IsListening to
            /// Listen. The lock is reentrant, so taking it again in the base does not block.
            /// </summary>
            protected override void ListenChanged(bool Listen) {
                lock (IsListeningSyncObject) {
                    if (IsListening != Listen) {
                        base.ListenChanged(Listen);
                        if (Listen) {
                            if (!HasListenToProperty && LastValue is INotifyPropertyChanged)
                                AddPropertyListener((INotifyPropertyChanged)LastValue);
                        }
                        else {
                            if (HasListenToProperty)
                                RemovePropertyListener((INotifyPropertyChanged)LastValue);
                        }
                    }
                }
            }

            /// <summary>
            /// Skips an input equal to LastValue. Otherwise it removes the old property
            /// registration and lets ListenToCollection swap the collection registration and set
            /// LastValue.
            /// </summary>
            protected void ListenToProperty(object Value, PropertyInfo Prop) {
                lock (IsListeningSyncObject) {
                    if (IsListening && LastValue != Value) {
                        if (LastValue == null || !LastValue.Equals(Value)) {
                            if (HasListenToProperty)
                                RemovePropertyListener((INotifyPropertyChanged)LastValue);
                            ListenToCollection(Value);
                            // Registers only a notifying input whose runtime type has an instance
                            // property with this node's name, so a notifying object without that
                            // property is not registered.
                            if (Value != null && Value is INotifyPropertyChanged && Value.GetType().GetProperty(Prop.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) != null)
                                AddPropertyListener((INotifyPropertyChanged)Value);
                        }
                    }
                }
            }
            /// <summary>
            /// Attaches PropChanged once per object and adds the owner under this property's name
            /// on each call.
            /// </summary>
            private void AddPropertyListener(INotifyPropertyChanged Value) {
                lock (IsListeningSyncObject) {
                    HasListenToProperty = true;
                    lock (ListenPropertyDict) {
                        if (!ListenPropertyDict.ContainsKey(Value)) {
                            ListenPropertyDict.Add(Value, new Dictionary<string, List<PathObserver>>());
                            Value.PropertyChanged += PropChanged;
                        }
                        if (!ListenPropertyDict[Value].ContainsKey(PropertyInfo.Name))
                            ListenPropertyDict[Value].Add(PropertyInfo.Name, new List<PathObserver>());
                        ListenPropertyDict[Value][PropertyInfo.Name].Add(Parent);
                    }
                }
            }
            /// <summary>
            /// Removes one occurrence, prunes the name entry, and detaches the handler once the
            /// object has no names left.
            /// </summary>
            private void RemovePropertyListener(INotifyPropertyChanged Value) {
                lock (IsListeningSyncObject) {
                    HasListenToProperty = false;
                    lock (ListenPropertyDict) {
                        ListenPropertyDict[Value][PropertyInfo.Name].Remove(Parent);
                        if (!ListenPropertyDict[Value][PropertyInfo.Name].Any())
                            ListenPropertyDict[Value].Remove(PropertyInfo.Name);
                        if (!ListenPropertyDict[Value].Any()) {
                            ListenPropertyDict.Remove(Value);
                            Value.PropertyChanged -= PropChanged;
                        }
                    }
                }
            }

            /// <summary>
            /// A null or empty property name means all properties changed, so every observer
            /// registered on the sender is notified. An unregistered name notifies none.
            /// </summary>
            private static void PropChanged(object sender, PropertyChangedEventArgs e) {
                IEnumerable<PathObserver> Changesender = [];

                lock (ListenPropertyDict) {
                    if (string.IsNullOrEmpty(e.PropertyName))
                        Changesender = ListenPropertyDict[(INotifyPropertyChanged)sender].Values.SelectMany(x => x).ToArray();
                    else if (ListenPropertyDict[(INotifyPropertyChanged)sender].ContainsKey(e.PropertyName))
                        Changesender = ListenPropertyDict[(INotifyPropertyChanged)sender][e.PropertyName].ToArray();
                }
                    // A copy taken under the lock is iterated outside the lock, so other threads
                    // may still modify the list.
                    foreach (var i in Changesender.Distinct().ToArray()) {
                        // Clearing _LastValueSet makes a caching GetValue fall back to GetRawValue
                        // until the flag is set again.
                        i._LastValueSet = false;
                        i.CheckValue();
                    }
            }

            public override string ToString() => Member.Name +
                (Parameters == null || !Parameters.Any() ? Parameter == null ? "" : $"({Parameter.ToString()})" :
                $"({Parameters.Select(x => x.ToString()).Aggregate((x, y) => x + "," + y)})") + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            /// <summary>
            /// Indexer argument chains are disposed and the property registration removed before
            /// MemberPathMember releases the index chain.
            /// </summary>
            public override void SubDispose() {
                if (this.Parameters != null) {
                    foreach (var i in Parameters) i.Dispose();
                    Parameters = null;
                }

                lock (IsListeningSyncObject) {
                    if (HasListenToProperty)
                        RemovePropertyListener((INotifyPropertyChanged)LastValue);
                }
                base.SubDispose();
            }
        }
    }
}
