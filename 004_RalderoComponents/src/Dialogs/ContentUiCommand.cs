/*
 * A dialog command that carries arbitrary content and an optional template for showing it, in
 * place of a plain caption.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using System.Windows;
using DevExpress.Xpf.Core.Native;
using Priletra.life.Resources;
using Priletra.life.Infrastructure;
using Ql.Events;
using DevExpress.Mvvm.Native;
using Raldero.Components.Commands;
using System.Collections.Concurrent;
using DevExpress.Xpf.Editors;
using Raldero.Types;
using DevExpress.Mvvm.DataAnnotations;
using System.CodeDom.Compiler;
using Priletra.life.Types;
using Priletra;


namespace Raldero.Components.Dialogs
{
    public class ContentUiCommand : UICommand
    {
        public ContentUiCommand() : base()
        {
            // Using this command leaves the hosting dialog window open.
            AllowCloseWindow = false;
        }
        /// <summary>
        /// Both are plain auto-properties without change notification, so later changes are not
        /// announced to bindings.
        /// </summary>
        public DataTemplate ContentTemplate { get; set; }
        public object Content { get; set; }
    }
}
