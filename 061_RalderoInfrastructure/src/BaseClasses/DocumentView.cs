/*
 * Declares DocumentView, a ViewBase-derived view with its own default style key and an action menu
 * that is linked back to the view whenever it is assigned.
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
using Raldero.Infrastructure.Views;

namespace Raldero.Infrastructure.BaseClasses
{
    [Obsolete("NICHT VERWENDEN! Ist nicht fertig!")]
    public class DocumentView : ViewBase
    {
        #region Fields
        private AvailableActionMenu _ActionMenu;
        #endregion
        #region Constructors

        static DocumentView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentView), new FrameworkPropertyMetadata(typeof(DocumentView)));
        }

        public DocumentView()
        {
            // _KeepAlive is inherited from ViewBase. It becomes false for a RootDocumentView or
            // any subclass of it, and true for every other DocumentView.
            _KeepAlive = !(this is RootDocumentView);
        }
        #endregion

        #region Properties
        public AvailableActionMenu ActionMenu { get => _ActionMenu;
            // The value must not be null, because the setter writes ParentView through it. From
            // then on the menu refers back to this view.
            set { _ActionMenu = value; _ActionMenu.ParentView = this; }
        }
        #endregion
    }
}
