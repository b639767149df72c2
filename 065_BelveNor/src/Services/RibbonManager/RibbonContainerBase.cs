/*
 * Base for named ribbon containers whose children are kept in an
 * ObservableCollectionNameDictionary and can be reached by name. The indexer getter creates a
 * missing child when the child type is itself a container. The setter names the value after its
 * key and then adds it or replaces the existing entry. The non-generic base exposes untyped
 * insertion and enumeration, and the ContentProperty attribute lets XAML content fill ItemList.
 */
using DevExpress.Xpf.Bars;
using BelveNor.Mvvm;
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection.Emit;
using BelveNor.HelperClasses;
using System.Windows.Markup;

namespace BelveNor.Services.RibbonManager;

[ContentProperty("ItemList")]
public abstract class RibbonContainerBase<TChild>(string Name) : RibbonContainerBase(Name)
{
#nullable enable
    /// <summary>
    /// The indexer casts this collection to ObservableCollectionNameDictionary, so the getter-only
    /// property must keep that type.
    /// </summary>
    public ObservableCollection<TChild> ItemList { get; } = new ObservableCollectionNameDictionary<TChild>();
#nullable disable
    public TChild this[string key]
    {
        get
        {
            var dict = (ObservableCollectionNameDictionary<TChild>)ItemList;
            // Only container child types are auto-created, through their constructor that takes a
            // name string. Example: page["Start"] on a RibbonPage creates and adds
            // RibbonGroup("Start").
            if (!dict.ContainsKey(key) && typeof(TChild).IsSubclassOf(typeof(RibbonContainerBase)))
                ItemList.Add((TChild)Activator.CreateInstance(typeof(TChild), key));
            return dict[key];
        }
        set
        {
            // Naming by type: a BarItem gets its Name, and its Content falls back to the key; a
            // FrameworkContentElement or a container gets only its Name. Any other value,
            // including null, throws.
            if (value is BarItem item)
            {
                item.Name = key;
                if (item.Content == null)
                    item.Content = key;
            }
            else if (value is FrameworkContentElement ele)
                ele.Name = key;
            else if (value is RibbonContainerBase ribbon)
                ribbon.Name = key;
            else
                throw new Exception("Unerwarteter Type in RibbonContainerBase");
            // An existing key is replaced in place; a new key is added.
            var dict = (ObservableCollectionNameDictionary<TChild>)ItemList;
            if (!dict.ContainsKey(key))
                ItemList.Add(value);
            else
                dict[key] = value;
        }
    }
        
    /// <summary>
    /// The cast throws InvalidCastException when the value is not a TChild.
    /// </summary>
    internal override void InsertObject(int index, object value)
        => ItemList.Insert(index, (TChild)value);
    
    internal override IEnumerable<object> GetItems()
        => ItemList.OfType<object>();
}

/// <summary>
/// Name is stored through ViewModelBase's GetValue/SetValue, like the other container properties.
/// </summary>
public abstract class RibbonContainerBase : ViewModelBase
{
    public string Name
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    protected RibbonContainerBase(string Name) => this.Name = Name;

    internal abstract void InsertObject(int index, object value);

    internal abstract IEnumerable<object> GetItems();
}
