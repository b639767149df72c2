/*
 * Declares PanelView, a ViewBase-derived view with two string dependency properties, both null by
 * default. HeaderBarContainerControlName holds a control name, and its change callback does
 * nothing. TabCaption forwards each change to the instance event TabCaptionChanged, so code
 * holding a PanelView can subscribe to caption changes directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking;

using Raldero.Infrastructure.ActionMenu;
using DevExpress.Xpf.Docking.VisualElements;
using static DevExpress.Xpf.Docking.LayoutPanel;
using Raldero.Infrastructure.Core;
using DevExpress.Xpf.Core.Serialization.Registrator;
using System.Windows.Threading;
using DevExpress.Xpf.Core.DataSources;
using DevExpress.Xpf.Core.Serialization.FrameworkElements;
using DevExpress.Xpf.Core.Serialization.Exceptions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Bars.Native;

namespace Raldero.Infrastructure.BaseClasses
{
    [Obsolete("NICHT VERWENDEN! Ist nicht fertig!")]
    public class PanelView : ViewBase
    {
        #region Dependency properties

        /// <summary>
        /// Signature of TabCaptionChanged. The sender is the PanelView whose caption changed, and
        /// the args carry the old and new caption.
        /// </summary>
        public delegate void TabCaptionChangedEventHandler(object sender,
            DependencyPropertyChangedEventArgs e);

        public static readonly DependencyProperty HeaderBarContainerControlNameProperty;

        public static readonly DependencyProperty TabCaptionProperty;
        #endregion
        #region Fields
        #endregion
        #region Constructors

        static PanelView()
        {
            HeaderBarContainerControlNameProperty =
                DependencyProperty.Register("HeaderBarContainerControlName",
                    typeof(string), typeof(PanelView),
                    new PropertyMetadata(null, OnHeaderBarContainerControlNameChanged));
            // Because of the change callback, WPF calls OnTabCaptionChanged only when the
            // effective value actually differs, not when the same caption is set again.
            TabCaptionProperty =
                DependencyProperty.Register("TabCaption",
                    typeof(string), typeof(PanelView),
                    new PropertyMetadata(null, OnTabCaptionChanged));
            // Without this the view would keep the style key inherited from ViewBase.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelView), new FrameworkPropertyMetadata(typeof(PanelView)));
        }
        #endregion

        #region Properties
        /// <summary>
        ///     Speichert den Namen des Kontrollelements, in dem dieser View platziert ist (Für die Verwaltung durch
        ///     den PanelViewModel).
        ///     Kontrollelement: Uri oder Gittername oder Tabcontrolname ...
        /// </summary>
        public string HeaderBarContainerControlName
        {
            get { return (string)GetValue(HeaderBarContainerControlNameProperty); }
            set { SetValue(HeaderBarContainerControlNameProperty, value); }
        }
        public string TabCaption
        {
            get { return (string)GetValue(TabCaptionProperty); }
            set { SetValue(TabCaptionProperty, value); }
        }
        #endregion

        #region Methods
        private static void OnHeaderBarContainerControlNameChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }
        public event TabCaptionChangedEventHandler TabCaptionChanged;
        /// <summary>
        /// The callback is static because WPF metadata callbacks are static. d is the instance
        /// whose value changed, a PanelView or subclass since only this type registers the
        /// property, so the cast reaches its event. With no handler attached, nothing happens.
        /// </summary>
        private static void OnTabCaptionChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            (d as PanelView).TabCaptionChanged?.Invoke(d, e);
        }
        #endregion
    }
}
