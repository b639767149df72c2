// Stand-in for DevExpress WPF 23.2, DevExpress.Xpf.Utils.DependencyPropertyManager (not served
// here): registers dependency properties through WPF's own DependencyProperty.
using System.Windows;

namespace DevExpress.Xpf.Utils
{
    public static partial class DependencyPropertyManager
    {
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType) =>
            DependencyProperty.Register(name, propertyType, ownerType);
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
            DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback) =>
            DependencyProperty.Register(name, propertyType, ownerType, typeMetadata, validateValueCallback);
        public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
            DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, typeMetadata);
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata) =>
            DependencyProperty.RegisterAttached(name, propertyType, ownerType, defaultMetadata);
        public static DependencyPropertyKey RegisterAttachedReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata) =>
            DependencyProperty.RegisterAttachedReadOnly(name, propertyType, ownerType, defaultMetadata);
    }
}
