/*
 * Shows a message dialog with title, caption, detail text, buttons and icon, returns the chosen
 * MsgResult, and can take an exception.
 */
using System;

namespace BelveNor.Services;

public interface IMsgService
{
	BelveNor.Services.MsgService.MsgResult Show(string WindowTitle, string Caption, string DetailText, BelveNor.Services.MsgService.MsgButtons MsgButton, BelveNor.Services.MsgService.MsgIcon MsgIcon, BelveNor.Services.MsgService.MsgResult DefaultButton = BelveNor.Services.MsgService.MsgResult.MsgDefault, Exception LastException = null );
}
