/*
 * Mail sending methods numbered from 1, each with a German Description text; no member is 0, so
 * default(SmtpMailProvider) is an unnamed value.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;


public enum SmtpMailProvider
{ 
    [Description("Simple MAPI")]
    SMAPI = 1,
    [Description("Extended MAPI")]
    XMAPI = 2,
    [Description("SMTP (Direktversand)")]
    SMTP = 3,
    [Description("Simple MAPI über Standard-MAPI-Client")]
    MSMAPI = 4,
    [Description("Microsoft Graph API (z.B. Microsoft 365)")]
    GRAPH = 5
}
