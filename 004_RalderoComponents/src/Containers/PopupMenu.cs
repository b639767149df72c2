/*
 * Extends the DevExpress popup menu so that ClosePopup raises PopupMenuClosed, with the menu as
 * sender, before the base close runs.
 */
using DevExpress.Xpf.Bars;
using System;

namespace Raldero.Components.Containers
{    
    public class PopupMenu : DevExpress.Xpf.Bars.PopupMenu
    {
        public delegate void PopupMenuClosedEventHandler(System.Object Sender);
        
        public event PopupMenuClosedEventHandler PopupMenuClosed;

        public override void ClosePopup()
        {            
            PopupMenuClosed?.Invoke(this);
            base.ClosePopup();
        }
    }
}
