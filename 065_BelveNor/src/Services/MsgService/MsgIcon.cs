/*
 * Identifies a message-box icon either by a resource key alone or by a DataTemplate together with
 * its key. The static presets each wrap one of the private string keys. ToString maps those same
 * keys back to preset names, so a key compared there must stay in step with its constant.
 */
using System.Reflection.Emit;
using System.Windows;

namespace BelveNor.Services.MsgService;

public struct MsgIcon
{
    /// <summary>
    /// These constants are shared by the presets and by the ToString switch, so changing one
    /// changes both.
    /// </summary>
    private const string OkTemplateKey = "button-ok";
    private const string DeleteTemplateKey = "danger-fire";
    private const string WarningTemplateKey = "warning";
    private const string InformationTemplateKey = "button-info";
    private const string QuestionTemplateKey = "button-help";
    private const string SecurityOkTemplateKey = "secure-ok";
    private const string ErrorMsgTemplateKey = "button-error";
    private const string SecurityErrorTemplateKey = "secure-danger";
    private const string SecurityWarningTemplateKey = "security-warning";

    public static MsgIcon Ok = new MsgIcon(OkTemplateKey);
    public static MsgIcon Delete = new MsgIcon(DeleteTemplateKey);
    public static MsgIcon Question = new MsgIcon(QuestionTemplateKey);
    public static MsgIcon Information = new MsgIcon(InformationTemplateKey);
    public static MsgIcon Warning = new MsgIcon(WarningTemplateKey);
    public static MsgIcon ErrorMsg = new MsgIcon(ErrorMsgTemplateKey);
    public static MsgIcon SecurityOk = new MsgIcon(SecurityOkTemplateKey);
    public static MsgIcon SecurityError = new MsgIcon(SecurityErrorTemplateKey);
    public static MsgIcon SecurityWarning = new MsgIcon(SecurityWarningTemplateKey);

    /// <summary>
    /// The key is typed object because a template's DataTemplateKey is not a string.
    /// </summary>
    public object IconTemplateKey;
    public DataTemplate IconTemplate;

    /// <summary>
    /// WPF derives DataTemplateKey from the template's DataType, so a template without one gives a
    /// null key. A null Icon throws NullReferenceException.
    /// </summary>
    public MsgIcon(DataTemplate Icon) {
        IconTemplateKey = Icon.DataTemplateKey;
        IconTemplate = Icon;
    }


    /// <summary>
    /// No template is stored; the key alone identifies the icon.
    /// </summary>
    public MsgIcon(string IconTemplateKey) {
        this.IconTemplateKey = IconTemplateKey;
        IconTemplate = null;
    }

    /// <summary>
    /// Any string key equal to a constant prints the preset name; for example, new
    /// MsgIcon("warning") prints "MsgIcon.Warning". Non-string keys, such as those taken from
    /// templates, always use the generic form.
    /// </summary>
    public override string ToString()
        => IconTemplateKey is string ? (IconTemplateKey as string) switch
        {
            OkTemplateKey => "MsgIcon.Ok",
            DeleteTemplateKey => "MsgIcon.Delete",
            QuestionTemplateKey => "MsgIcon.Question",
            InformationTemplateKey => "MsgIcon.Information",
            WarningTemplateKey => "MsgIcon.Warning",
            ErrorMsgTemplateKey => "MsgIcon.ErrorMsg",
            SecurityOkTemplateKey => "MsgIcon.SecurityOk",
            SecurityErrorTemplateKey => "MsgIcon.SecurityError",
            SecurityWarningTemplateKey => "MsgIcon.SecurityWarning",
            _ => $"MsgIcon[IconTemplateKey: {IconTemplateKey}]"
        } : $"MsgIcon[IconTemplateKey: {IconTemplateKey}]";
}
