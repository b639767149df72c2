using System;
using System.Reflection;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// WPF allows one metadata override per type and property; this removes the override of a
    /// type so OverrideMetadata can set it again.
    /// </summary>
    public static class DependencyPropertyHelper2
    {
        public static void UnOverrideMetadata(DependencyProperty property, Type forType)
        {
            // DependencyProperty keeps the overrides in the struct field _metadataMap (key: DependencyObjectType.Id);
            // setting a key to UnsetValue removes it. The struct is changed boxed and written back.
            var mapField = typeof(DependencyProperty).GetField("_metadataMap", BindingFlags.NonPublic | BindingFlags.Instance);
            var map = mapField?.GetValue(property);
            var indexer = map?.GetType().GetProperty("Item", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (map == null || indexer == null)
                return;
            lock (property)
            {
                indexer.SetValue(map, DependencyProperty.UnsetValue, new object[] { DependencyObjectType.FromSystemType(forType).Id });
                mapField!.SetValue(property, map);
            }
        }
    }
}
