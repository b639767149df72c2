/*
 * Adds to the DevExpress UICommand an optional CloseDialogCondition that DialogWindow.CloseCore
 * checks before closing, and places every button built by the argument constructors docked right
 * with right alignment.
 */
using DevExpress.Mvvm;
using System.Windows.Input;

namespace seltania.controlsWPF
{
    public class UICommand : DevExpress.Mvvm.UICommand
    {
        public UICommand() { }

        /// <summary>
        /// Passes true for the flag after Tag. A call with six arguments binds here rather than to
        /// the next overload, so a condition is set only when given as the seventh argument.
        /// </summary>
        public UICommand(
            object   Id,
            object   Caption,
            ICommand Command,
            bool     IsDefault,
            bool     IsCancel,
            object   Tag = null) : base(
                                        Id,
                                        Caption,
                                        Command,
                                        IsDefault,
                                        IsCancel,
                                        Tag,
                                        true,
                                        System.Windows.Controls.Dock.Right,
                                        DialogButtonAlignment.Right) { }

        public UICommand(
            object                  Id,
            object                  Caption,
            ICommand                Command,
            bool                    IsDefault,
            bool                    IsCancel,
            object                  Tag,
            CloseDialogConditionDelegate CloseDialogCondition = null) : base(Id, Caption, Command, IsDefault, IsCancel, Tag, true, System.Windows.Controls.Dock.Right, DialogButtonAlignment.Right) => this.CloseDialogCondition = CloseDialogCondition;

        /// <summary>
        /// Returns true to let the dialog close for the given command, false to keep it open.
        /// </summary>
        public delegate bool CloseDialogConditionDelegate(UICommand DrivenCommand);

        public CloseDialogConditionDelegate CloseDialogCondition { get; set; }
    }
}
