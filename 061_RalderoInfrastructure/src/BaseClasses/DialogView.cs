/*
 * Declares DialogView, a concrete dialog control over the abstract DialogViewBase. It adds nothing
 * but its own default style key, so WPF applies a theme style defined for DialogView itself rather
 * than the one keyed to the base type.
 */
using Raldero.Infrastructure.Authorization;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.UI;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using DevExpress.Xpf.Ribbon.Customization;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Themes;
using DevExpress.Xpf.Bars.Themes;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.Layout.Themes;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Navigation;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.Helpers;
using Raldero.Infrastructure.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.HandleDecorator;
using DevExpress.Xpf.Core.ServerMode;
using DevExpress.Xpf.Grid.HierarchyPresenter;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Extensions;
using Raldero.Infrastructure.Logging;

namespace Raldero.Infrastructure.BaseClasses
{
    public class DialogView : DialogViewBase
    {
        #region Constructors
        static DialogView()
        {
            // This must run in the static constructor, before any instance exists. Without it
            // DialogView would keep DialogViewBase as its key, and only the base style would be
            // found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogView), new FrameworkPropertyMetadata(typeof(DialogView)));
        }

        public DialogView()
        {

        }
        #endregion

    }
}
