/*
 * Subclasses the DevExpress breadcrumb control and points its default style key at this subclass,
 * so WPF looks up a theme style keyed by this type instead of the base's.
 */
using DevExpress.Xpf.Controls;

using System.Windows;


namespace Raldero.Components.Miscellaneous
{
    public class BreadcrumbControl : DevExpress.Xpf.Controls.BreadcrumbControl
    {
        static BreadcrumbControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadcrumbControl), new FrameworkPropertyMetadata(typeof(BreadcrumbControl)));
        }
        public BreadcrumbControl()
        {

        }
    }
}
