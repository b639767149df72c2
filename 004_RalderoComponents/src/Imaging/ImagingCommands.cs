/*
 * Provides the imaging commands as lazily created, cached RoutedUICommand instances, one per
 * CommandId, which ImageControl binds at class level. Each property goes through _EnsureCommand,
 * which creates the command on first use under a lock and stores it in an array indexed by the
 * enum value.
 */
using System;
using System.Windows.Input;

namespace Raldero.Components.Imaging;

public static class ImagingCommands
{
    /// <summary>
    /// Sized by Last, so each CommandId before it has exactly one slot.
    /// </summary>
    private static RoutedUICommand[] _internalCommands = new RoutedUICommand[(byte)CommandId.Last];

    public static RoutedUICommand TakePhoto => _EnsureCommand(CommandId.TakePhoto);
    public static RoutedUICommand Brightness => _EnsureCommand(CommandId.Brightness);
    public static RoutedUICommand Crop => _EnsureCommand(CommandId.Crop);
    public static RoutedUICommand FlipHorizontal => _EnsureCommand(CommandId.FlipHorizontal);
    public static RoutedUICommand FlipVertical => _EnsureCommand(CommandId.FlipVertical);
    public static RoutedUICommand Rotate => _EnsureCommand(CommandId.Rotate);
    public static RoutedUICommand Contrast => _EnsureCommand(CommandId.Contrast);
    public static RoutedUICommand Accept => _EnsureCommand(CommandId.Accept);
    public static RoutedUICommand Decline => _EnsureCommand(CommandId.Decline);

    /// <summary>
    /// Ids outside 0 to Last minus one return null. The lock makes concurrent first calls create
    /// only one command per id; later calls return the cached instance.
    /// </summary>
    private static RoutedUICommand _EnsureCommand(CommandId idCommand)
    {
        if (idCommand < CommandId.Last && idCommand >= 0)
        {
            lock (_internalCommands.SyncRoot)
            {
                _internalCommands[(byte)idCommand] ??= CommandLibraryHelper.CreateUICommand(GetPropertyName(idCommand), typeof(ApplicationCommands), (byte)idCommand);
            }

            return _internalCommands[(byte)idCommand];
        }
        return null;
    }

    /// <summary>
    /// Text passed to CreateUICommand for each id; an id without a case, such as Last or a newly
    /// added value, throws.
    /// </summary>
    private static string GetPropertyName(CommandId commandId) => commandId switch
    {
        CommandId.TakePhoto => "Take photo",
        CommandId.Crop => "Crop",
        CommandId.Rotate => "Rotate",
        CommandId.FlipVertical => "Flip vertical",
        CommandId.FlipHorizontal => "Flip horizontal",
        CommandId.Brightness => "Brightness",
        CommandId.Contrast => "Saturation",
        CommandId.Accept => "Accept",
        CommandId.Decline => "Decline",
        _ => throw new NotImplementedException($"GetPropertyName doesn't contain new commandId {commandId}"),
    };

    /// <summary>
    /// Values double as array indexes, so Last must stay the final member; a new command needs a
    /// member before it and a case in GetPropertyName.
    /// </summary>
    private enum CommandId : byte
    {
        TakePhoto,
        Crop,
        Rotate,
        FlipVertical,
        FlipHorizontal,
        Brightness,
        Contrast,
        Accept,
        Decline,
        Last,
    }
}
