// Stand-in for DevExpress.Xpf (DXSerializer, StoreLayoutMode; GridMenuType), not served here.
// Plain and compile-only: routed events and attached properties that the parts hook into.
using System.Windows;

namespace DevExpress.Xpf.Core.Serialization
{
    public enum StoreLayoutMode { None, All, UI, Visual }

    public static class DXSerializer
    {
        public static readonly RoutedEvent AllowPropertyEvent = Register("AllowProperty", typeof(AllowPropertyEventHandler));
        public static readonly RoutedEvent BeforeLoadLayoutEvent = Register("BeforeLoadLayout", typeof(BeforeLoadLayoutEventHandler));
        public static readonly RoutedEvent CustomGetSerializablePropertiesEvent = Register("CustomGetSerializableProperties", typeof(CustomGetSerializablePropertiesEventHandler));
        public static readonly RoutedEvent DeserializePropertyEvent = Register("DeserializeProperty", typeof(XtraPropertyInfoEventHandler));
        public static readonly RoutedEvent EndDeserializingEvent = Register("EndDeserializing", typeof(EndDeserializingEventHandler));
        public static readonly RoutedEvent LayoutUpgradeEvent = Register("LayoutUpgrade", typeof(LayoutUpgradeEventHandler));

        public static readonly DependencyProperty LayoutVersionProperty =
            DependencyProperty.RegisterAttached("LayoutVersion", typeof(string), typeof(DXSerializer));
        public static readonly DependencyProperty StoreLayoutModeProperty =
            DependencyProperty.RegisterAttached("StoreLayoutMode", typeof(StoreLayoutMode), typeof(DXSerializer), new PropertyMetadata(StoreLayoutMode.UI));

        public static string GetLayoutVersion(DependencyObject obj) => (string)obj.GetValue(LayoutVersionProperty);
        public static void SetLayoutVersion(DependencyObject obj, string value) => obj.SetValue(LayoutVersionProperty, value);
        public static StoreLayoutMode GetStoreLayoutMode(DependencyObject obj) => (StoreLayoutMode)obj.GetValue(StoreLayoutModeProperty);
        public static void SetStoreLayoutMode(DependencyObject obj, StoreLayoutMode value) => obj.SetValue(StoreLayoutModeProperty, value);

        private static RoutedEvent Register(string name, System.Type handlerType) =>
            EventManager.RegisterRoutedEvent(name, RoutingStrategy.Direct, handlerType, typeof(DXSerializer));
    }
}

namespace DevExpress.Xpf.Grid
{
    public enum GridMenuType { Column, RowCell, GroupPanel, TotalSummary, FixedTotalSummary, GroupSummary, Band }
}
