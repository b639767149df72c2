/*
 * Handler signature for events that carry AutoHiddenPanelEventArgs, such as showing or hiding
 * hidden panels.
 */
namespace BelveNor.Services.EventArgs;

public delegate void AutoHiddenPanelEventHandler( object sender, AutoHiddenPanelEventArgs e );
