using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Raldero.Components.Dialogs
{
    /// <summary>
    /// Chooses which part of the error dialog is shown.
    /// </summary>
    public enum ErrorDialogViewModes
    {
        MainView,
        DetailView,
        ReportView
    }

    /// <summary>
    /// The dialog button enum
    /// </summary>
    public enum DlgButtons
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        IgnoreCancel,
        RetryCancel,
        IgnoreRetryCancel,
        IgnoreRetry
    }


    public enum DialogIcons
    {
        Information,
        Question,
        Warning,
        Ok,
        Delete,
        ErrorMsg,
        SecurityOk,
        SecurityWarning,
        SecurityError,
        SecurityUnknown
    }

    /// <summary>
    /// None is 0 and therefore the value of an unassigned result; Custom1 to Custom3 are
    /// placeholders for extra buttons.
    /// </summary>
    public enum DialogResult
    {
        None,
        Ok,
        Yes,
        No,
        Cancel,
        Ignore,
        Retry,
        Close,
        Custom1,
        Custom2,
        Custom3,
    }

    public enum MsgButtons
    {
        Ok,
        OkCancel,
        IgnoreCancel,
        YesNo,
        YesNoCancel,
        AcceptDecline,
        RetryIgnore,
        RetryCancel,
        RetryIgnoreCancel,
        AcceptDeclineIgnore,
        // the spelling 036's and 053's callers use
        OK = Ok,
        // 048: buttons labelled only by MsgCustomButtons, answering Button1/Button2
        Custom = AcceptDeclineIgnore + 1,
        // the spellings 053's callers use; "Abbrechen" is both abort and cancel
        OKCancel = OkCancel,
        AbortRetryIgnore = RetryIgnoreCancel,
        IgnoreCancelRetry = RetryIgnoreCancel,
        RetryCancelIgnore = RetryIgnoreCancel,
        CancelRetry = RetryCancel,
    }


    public enum MsgIcons
    {
        Information,
        Question,
        Warning,
        Ok,
        Delete,
        ErrorMsg,
        SecurityOk,
        SecurityWarning,
        SecurityError,
        // the name 036's and 053's callers use
        Error = ErrorMsg,
        // the names 053's callers use
        Exclamation = Warning,
        Warnung = Warning,
        Info = Information,
        Frage = Question,
        Success = Ok,
        Stop = ErrorMsg,
        Fehler = ErrorMsg,
        Critical = ErrorMsg,
        PowerError = ErrorMsg,
        // 053: a message without an icon (an empty template in Msg.xaml)
        None = SecurityError + 1,
    }

    /// <summary>
    /// MsgDefault is 0 and so the default of an unset result.
    /// </summary>
    public enum MsgResult
    {
        MsgDefault,
        Ok,
        Cancel,
        Ignore,
        Yes,
        No,
        Accept,
        Decline,
        Retry,
        // the name 036's callers use for "no default button"
        None = MsgDefault,
        // the names 053's callers use; the abort button is the "Abbrechen" (cancel) one
        OK = Ok,
        Abort = Cancel,
        Abbrechen = Cancel,
        Wiederholen = Retry,
        // the answers of MsgButtons.Custom (048)
        Button1 = Retry + 1,
        Button2
    }

    /// <summary>
    /// Implemented by dialogs that offer copying their content; the command is nullable and may be
    /// left unset.
    /// </summary>
    public interface IDialogSupportsClipboard
        {
            RelayCommand<object>? CopyToClipboardCommand { get; set; }

            void CopyToClipboard();
        }

        public interface IDialogSupportsPrinting
        {
            RelayCommand<object>? PrintCommand { get; set; }

            void Print();
        }

        /// <summary>
        /// Flag values can be combined; ILS_NORMAL is 0 and adds nothing when OR-ed.
        /// </summary>
        [Flags]
        public enum ImageListDrawStateConstants
        {
            /// <summary>
            /// Icon drawn normally.
            /// </summary>
            ILS_NORMAL = 0x00,

            /// <summary>
            /// Glowing icon that is a little bigger than normal. It appears as if shining from within.
            /// </summary>
            ILS_GLOW = 0x01,

            /// <summary>
            /// Icon drawn with a solid shadow.
            /// </summary>
            ILS_SHADOW = 0x02,
            ILS_SATURATE = 0x04,
            ILS_ALPHA = 0x08
        }


        /// <summary>
        /// Values 0 to 2 are implicit; jumbo is pinned to 4, so 3 is deliberately absent.
        /// </summary>
        public enum SysImageListSize
        {
            largeIcons,
            smallIcons,
            extraLargeIcons,
            jumbo = 4
        }

        /// <summary>
        /// Bits can be combined, for example Selected | AddOverlays gives 0x00010020.
        /// </summary>
        [Flags]
        public enum ShellIconStateConstants
        {
            ShellIconStateNormal = 0x0,
            ShellIconStateLinkOverlay = 0x8000, // Overlays with link icon
            ShellIconStateSelected = 0x00010000, // Adds highlight to icon
            ShellIconStateOpen = 0x00000002, // Gets open icon (meaningless for most objects)
            ShellIconAddOverlays = 0x00000020 // Adds overlays if registered
        }

    }
