namespace BelveNor.Services.EventArgs;

/// <summary>
/// Delegat für LOADED EventHandler
/// </summary>
public delegate void LoadedEventHandler( object sender, LoadedEventArgs e );
