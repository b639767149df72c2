/*
 * Lists the icons an action menu entry can show. Members are numbered implicitly from 0 in
 * declaration order, some carry a DescriptionAttribute string, and a closing set of aliases reuses
 * existing values. Because an alias compares equal to its target, Plus and AddIcon are one value,
 * and ToString on that value may return either name.
 */
using System.ComponentModel;

namespace Raldero.Infrastructure.ActionMenu
{
    public enum ActionIcons
    {
        UpdateIcon,
        CheckIcon,
        TocIcon,
        TAccountIcon,
        CloseIcon,
        /// <summary>
        /// Only some members carry a Description, and none of the aliases has one of its own.
        /// </summary>
        [Description("add-button")]
        AddIcon,
        [Description("edit")]
        EditIcon,
        [Description("document-write")]
        EditMainIcon,
        [Description("print-small")]
        PrintIcon,
        RefreshIcon,
        ViewIcon,
        [Description("trash")]
        DeleteIcon,
        LinkFromIcon,
        LinkToIcon,
        SettingsIcon,
        CopyIcon,
        HelpIcon,
        WizardIcon,
        MailSend,
        MailForward,
        MailReply,
        MailReplyAll,
        MailNew,
        MailInbox,
        MailOutbox,
        MailSent,
        MailReceived,
        FolderView,
        ScopeIcon,
        Adressbuch,
        SaveIcon,
        FolderCopy,
        Cut,
        Folder,
        FolderOpened,
        FolderDelete,
        FolderInto,
        FolderRename,
        FolderCutout,
        FileAdd,
        FileCopy,
        FileCutout,
        FileDel,
        FileEdit,
        FileInto,
        FileRename,
        DocAdd,
        DocVorlageAdd,
        Shield,
        MailEmaw,
        Pen,
        CalcIcon,
        SyncIcon,
        LockIcon,
        UnlockedIcon,
        IgnoreIcon,
        CalendarDownloadIcon,
        CalendarUploadIcon,
        OutlookIcon,
        OutlookDarkIcon,
        PersonIcon,
        History,
        Create,
        Duplicate,
        Delete,
        Home,
        // names 053's accounts and cost centres pages use, each shown as the icon above
        Plus = AddIcon,
        Edit = EditIcon,
        Remove = DeleteIcon,
        AddFile = FileAdd,
        EditFile = FileEdit,
        DeleteFile = FileDel,
        Custom4 = SyncIcon,
        /// <summary>
        /// Edit and Custom5 both equal EditIcon (value 6), so three names share that value.
        /// </summary>
        Custom5 = EditIcon
    }
}
