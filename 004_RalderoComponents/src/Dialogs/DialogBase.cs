/*
 * Defines the values the dialog layer exchanges: error-dialog view modes, and button layouts,
 * icons and results for both the Dlg/Dialog enums and the Msg enums. It also defines two optional
 * copy and print capability interfaces and constants for shell image lists and icon states. The
 * Msg enums keep a small base of distinct values and map many further spellings onto them as
 * aliases, so each accepted name selects an existing layout, icon or answer. A choice travels as
 * its number, so aliases of one value cannot be told apart at run time.
 */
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
    /// The values are 0 to 2 in declaration order, so an unset field is MainView.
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
        /// <summary>
        /// The values run from 0 to 7 in this order, which differs from MsgButtons. YesNo is 2 here
        /// but 3 there, so the two enums must be mapped by name, not by an integer cast.
        /// </summary>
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
        /// <summary>
        /// The first nine names and values match MsgIcons, but value 9 differs: SecurityUnknown
        /// here, None there.
        /// </summary>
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

    public enum DialogResult
    {
        /// <summary>
        /// None (0) is the value of an unset DialogResult, and Custom1 to Custom3 are 8 to 10.
        /// </summary>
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
        /// <summary>
        /// The base layouts take 0 to 9 in order. Every later name is assigned one of them (or
        /// Custom or Custom1YesNo), so it shares that number and shows the same layout.
        /// </summary>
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
        /// <summary>
        /// Because aliases share a value, ToString or the debugger may show another name with the
        /// same number; AbortRetryIgnore can print as RetryIgnoreCancel. A switch can also list
        /// only one name per value.
        /// </summary>
        AbortRetryIgnore = RetryIgnoreCancel,
        IgnoreCancelRetry = RetryIgnoreCancel,
        RetryCancelIgnore = RetryIgnoreCancel,
        CancelRetry = RetryCancel,
        // further spellings 053's callers use (one Msg layout each; combined with | in some calls)
        AbbortIgnore = IgnoreCancel,
        Abbrechen = OkCancel,
        AbbrechenIgnorierenWiederholen = RetryIgnoreCancel,
        AbbrechenWiederholenIgnorieren = RetryIgnoreCancel,
        Abbrechen_Ignorieren_Wiederholen = RetryIgnoreCancel,
        Abort = OkCancel,
        AbortIgnore = IgnoreCancel,
        AbortIgnoreCancel = IgnoreCancel,
        AbortIgnoreRetry = RetryIgnoreCancel,
        AbortIgnoreRetryCancel = RetryIgnoreCancel,
        AbortIgnoreRetryHelp = RetryIgnoreCancel,
        AbortOk = OkCancel,
        AbortRepeatIgnore = RetryIgnoreCancel,
        AbortRetry = RetryCancel,
        AbortRetryCancel = RetryCancel,
        AbortTryIgnore = RetryIgnoreCancel,
        Abort_Retry = RetryCancel,
        Abort_Retry_Ignore = RetryIgnoreCancel,
        /// <summary>
        /// Custom is 10 (AcceptDeclineIgnore 9 plus 1), so every alias assigned Custom is 10 as
        /// well.
        /// </summary>
        Action1Action2 = Custom,
        BackupTryAgainCancel = RetryCancel,
        Button1 = Custom,
        Button1Button2 = Custom,
        Button2 = Custom,
        Button3 = Custom,
        ButtonAndDeny = Custom,
        ButtonHelp = Custom,
        Buttons1_1 = Custom,
        Cancel = OkCancel,
        CancelClose = OkCancel,
        CancelIgnoreRetry = RetryIgnoreCancel,
        CancelOK = OkCancel,
        CancelReload = OkCancel,
        CancelRetryIgnore = RetryIgnoreCancel,
        Cancel_Ignore = IgnoreCancel,
        Close = OkCancel,
        ComplexButtons = Custom,
        ConfirmCancelRetry = RetryCancel,
        Continue = Ok,
        ContinueAbortRetry = RetryCancel,
        ContinueCancel = OkCancel,
        Copy = Ok,
        Critical = Ok,
        Custom1 = Custom,
        Custom1Cancel = Custom,
        Custom1Custom2Cancel = Custom,
        Custom2 = Custom,
        CustomButtons1And2 = Custom,
        CustomButtonsYesNoCustom = Custom,
        CustomCancel = Custom,
        CustomDialog = Custom,
        CustomOptions = Custom,
        CustomWithCancelButton = Custom,
        CustomYesNoCancel = Custom,
        Custom_00 = Custom,
        Debug_RetryCancel = RetryCancel,
        ErrorCancel = OkCancel,
        ExceptionCancel = OkCancel,
        Ignore = IgnoreCancel,
        IgnoreAbortRepeat = RetryIgnoreCancel,
        IgnoreAbortRetry = RetryIgnoreCancel,
        IgnoreAndContinue = IgnoreCancel,
        IgnoreCancelSkip = IgnoreCancel,
        IgnoreOK = IgnoreCancel,
        IgnoreQuit = IgnoreCancel,
        IgnoreRetry = RetryIgnoreCancel,
        IgnoreRetryCancel = RetryIgnoreCancel,
        Ignore_Abbruch_Wiederholen = RetryIgnoreCancel,
        Ignore_Cancel_Retry = RetryIgnoreCancel,
        IgnorierenAbbrechenWiederholen = RetryIgnoreCancel,
        IgnorierenText = IgnoreCancel,
        JaNein = YesNo,
        MessageBoxOkCancel = OkCancel,
        MessageBoxYesNo = YesNo,
        MultipleButtons = Custom,
        No = YesNo,
        NoButton = Custom,
        NoCancel = YesNoCancel,
        NoYes = YesNo,
        OKAbb = OkCancel,
        OKAbbrechen = OkCancel,
        OKAbort = OkCancel,
        OKButtonRetry = Custom,
        OKCANCEL = OkCancel,
        OKCancelRetry = RetryCancel,
        OK_Cancel = OkCancel,
        OK_Cancel_Retry = RetryCancel,
        OK_NEW = Ok,
        OK_RETRY_Cancel = RetryCancel,
        OK_Wiederholen = RetryCancel,
        OK_YesNo = YesNo,
        OKandCancel = OkCancel,
        Ok2 = Ok,
        OkAbort = OkCancel,
        OkAnalyse = Ok,
        OkDetails = Ok,
        OkRetry = RetryCancel,
        Ok_Cancel = OkCancel,
        Others = Custom,
        RETRY = RetryCancel,
        Retry = RetryCancel,
        RetryAbort = RetryCancel,
        RetryCancelAbort = RetryCancel,
        RetryCancelDetails = RetryCancel,
        RetryCancelIgnor = RetryIgnoreCancel,
        RetryExit = RetryCancel,
        RetryHelpCancel = RetryCancel,
        RetryOK = RetryCancel,
        RetryStopCancel = RetryCancel,
        Retry_Abort = RetryCancel,
        Retry_Cancel = RetryCancel,
        Retry_Cancel_Ignore = RetryIgnoreCancel,
        Retry_Close = RetryCancel,
        // the error box with a report button (answering Report = Ok) and a close button
        ReportClose = OkCancel,
        Save = Ok,
        SaveIgnoreCancel = IgnoreCancel,
        SkipCancel = IgnoreCancel,
        StopCancel = OkCancel,
        UseCustomButtons = Custom,
        UserCustom = Custom,
        Wiederholen = RetryCancel,
        WiederholenAbbruch = RetryCancel,
        Wiederholen_Schließen = RetryCancel,
        YESNO = YesNo,
        Yes = YesNo,
        YesCancel = YesNoCancel,
        YesCancelRetry = YesNoCancel,
        YesNoCustom = Custom,
        YesNoDefaultNo = YesNo,
        YesNoDetails = YesNo,
        YesNoHelp = YesNo,
        Yes_No = YesNo,
        Yes_No_Cancel = YesNoCancel,
        abortRetryIgnore = RetryIgnoreCancel,
        abortretryignore = RetryIgnoreCancel,
        close = OkCancel,
        ignore_cancel_retry = RetryIgnoreCancel,
        ignorecancelretry = RetryIgnoreCancel,
        kJa = YesNo,
        kNein = YesNo,
        ok = Ok,
        retrycancel = RetryCancel,
        /// <summary>
        /// A member added without an initializer takes the previous member's value plus 1. After
        /// yesno (3) that would be 4, which is YesNoCancel, so new members need explicit values.
        /// </summary>
        yesno = YesNo,
        // 053's certificate question: a first custom button, then Yes and No, labelled by MsgCustomButtons
        Custom1YesNo = Custom + 1,
    }


    public enum MsgIcons
    {
        /// <summary>
        /// The base icons are 0 to 8 in this order, so an unset MsgIcons field is Information (0),
        /// not None.
        /// </summary>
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
        // further icon names 053's callers use, each shown as the nearest icon above
        AdministratorWarning = SecurityWarning,
        Alert = Warning,
        Asterisk = Information,
        Attention = Warning,
        Auftrag = Information,
        BigBrokenCable = ErrorMsg,
        Blocked = SecurityError,
        Check = Ok,
        Checked = Ok,
        Checkmark = Ok,
        Confirm = Question,
        CriticalError = ErrorMsg,
        Critical_Advanced = ErrorMsg,
        /// <summary>
        /// None is 9 (SecurityError 8 plus 1), so Custom, Icon, Image, NONE and Nothing all equal
        /// 9.
        /// </summary>
        Custom = None,
        DatabaseError = ErrorMsg,
        DbLocked = SecurityError,
        Dialog_Critical = ErrorMsg,
        Dialog_Error = ErrorMsg,
        Dialog_Question = Question,
        Dialog_Warning = Warning,
        ERROR = ErrorMsg,
        Email = Information,
        EmawSendUnauthorized = SecurityError,
        ErrorAndRetry = ErrorMsg,
        ErrorRed = ErrorMsg,
        ErrorRound = ErrorMsg,
        ErrorSmall = ErrorMsg,
        Erroricon = ErrorMsg,
        Exception = ErrorMsg,
        Exclam = Warning,
        ExclamationCircle = Warning,
        Failure = ErrorMsg,
        Fatal = ErrorMsg,
        FatalError = ErrorMsg,
        Forbidden = SecurityError,
        Hand = ErrorMsg,
        Help = Question,
        Hint = Information,
        Hinweis = Information,
        Hinweis2 = Information,
        Icon = None,
        Image = None,
        Info_32x32 = Information,
        Lock = SecurityError,
        LockSecured = SecurityOk,
        MessageQuestion = Question,
        MessageWarning = Warning,
        NONE = None,
        NoEntry = SecurityError,
        NoPermissions = SecurityError,
        NotOk = ErrorMsg,
        Nothing = None,
        OK = Ok,
        OSError = ErrorMsg,
        OkShield = SecurityOk,
        Problem = ErrorMsg,
        QUESTION = Question,
        Quest = Question,
        QuestionBlue = Question,
        QuestionBox = Question,
        QuestionGreen = Question,
        QuestionMark = Question,
        Questionmark = Question,
        Report = ErrorMsg,
        Reportable = ErrorMsg,
        Request = Question,
        Security = SecurityError,
        SecurityShield = SecurityError,
        Send = Information,
        ShareScreen = Information,
        Shield = SecurityError,
        ShieldError = SecurityError,
        Stopp = ErrorMsg,
        Succes = Ok,
        Synchronize = Information,
        System = Information,
        TMSStopRedXC = ErrorMsg,
        Technical = Information,
        Triangle = Warning,
        Warn = Warning,
        WarningOrange = Warning,
        WinLogo = Information,
        YesNo = Question,
        error = ErrorMsg,
        information = Information,
        kFrage = Question,
        question = Question,
        stop = ErrorMsg,
        warning = Warning,
    }

    public enum MsgResult
    {
        /// <summary>
        /// MsgDefault (0) is also the default value, so an unset result reads as MsgDefault and as
        /// each of its aliases, such as None, Default, Error and Warning.
        /// </summary>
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
        /// <summary>
        /// Button2 has no initializer, so it is Button1 plus 1: Retry is 8, Button1 is 9 and
        /// Button2 is 10. Button3 is defined as Button2 plus 1, which makes it 11.
        /// </summary>
        Button2,
        // the third custom button (MsgButtons.Custom with Button3Content) and further names 053's callers use
        Button3 = Button2 + 1,
        Abbort = Cancel,
        Action2 = Button2,
        Analyse = Button3,
        AnswerYes = Yes,
        Button1Result = Button1,
        Button2Result = Button2,
        CANCEL = Cancel,
        Close = Cancel,
        Continue = Ignore,
        Custom1 = Button1,
        Custom2 = Button2,
        Custom3 = Button3,
        Default = MsgDefault,
        DefaultButton2 = Button2,
        Details = Button3,
        DialogClosed = Cancel,
        Error = MsgDefault,
        Exit = Cancel,
        Help = Button3,
        IgnoreAndContinue = Ignore,
        IgnoreButton = Ignore,
        Ignorieren = Ignore,
        Ja = Yes,
        Keine = MsgDefault,
        NO = No,
        NONE = MsgDefault,
        Nein = No,
        OKAll = Ok,
        OkDefault = Ok,
        Option2 = Button2,
        Others = Button3,
        Quit = Cancel,
        RETRY = Retry,
        /// <summary>
        /// Report is 1, the same as Ok, so the two answers cannot be told apart by value.
        /// </summary>
        Report = Ok,
        Repeat = Retry,
        Reply01 = Button1,
        Save = Ok,
        Schließen = Cancel,
        Stop = Cancel,
        TryAgain = Retry,
        Undefined = MsgDefault,
        User1 = Button1,
        User3 = Button3,
        Warning = MsgDefault,
        YES = Yes,
        abort = Cancel,
        cancel = Cancel,
        ignore = Ignore,
        kJa = Yes,
        kNein = No,
        no = No,
        none = MsgDefault,
        retry = Retry,
        yes = Yes,
    }

    public interface IDialogSupportsClipboard
        {
            /// <summary>
            /// The command is nullable, so callers test it for null before running it;
            /// CopyToClipboard is the direct call.
            /// </summary>
            RelayCommand<object>? CopyToClipboardCommand { get; set; }

            void CopyToClipboard();
        }

        public interface IDialogSupportsPrinting
        {
            /// <summary>
            /// The command is nullable, so it needs a null check before it runs; Print is the
            /// direct call.
            /// </summary>
            RelayCommand<object>? PrintCommand { get; set; }

            void Print();
        }

        /// <summary>
        /// ILS_NORMAL is 0, the empty combination, so HasFlag(ILS_NORMAL) is true for every value.
        /// The other four are single bits that combine with |: ILS_SHADOW | ILS_ALPHA is 0x0A.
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


        public enum SysImageListSize
        {
            largeIcons,
            smallIcons,
            extraLargeIcons,
            /// <summary>
            /// jumbo is set to 4 explicitly, so the first three names take 0, 1 and 2, and value 3
            /// has no name.
            /// </summary>
            jumbo = 4
        }

        /// <summary>
        /// The values are not listed in bit order and combine with |: ShellIconStateLinkOverlay |
        /// ShellIconStateSelected is 0x18000. ShellIconStateNormal (0) is the empty set.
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
