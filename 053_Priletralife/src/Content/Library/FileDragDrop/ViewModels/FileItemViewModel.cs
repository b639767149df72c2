/*
 * Represents one dropped file as a list row, keeping its FileInfo and showing its name and byte
 * length.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Commands;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Shell;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.UI;

namespace Priletra.life.Content.Library.FileDragDrop.ViewModels;

public class FileItemViewModel : ViewModelBase
{
    public FileItemViewModel(FileInfo data)
    {
        Data = data;
        DisplayText = data.Name;
        // FileInfo.Length throws FileNotFoundException for a file that does not exist, so building
        // a row for a missing path fails here.
        Size = data.Length;
    }

    /// <summary>
    /// The owning control uses this exact object to find and remove the file in its DroppedFiles
    /// collection.
    /// </summary>
    internal FileInfo Data;

    public string Symbol
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string DisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Dateityp
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public long Size
    {
        get => GetValue<long>();
        set => SetValue(value);
    }

    protected override bool ChangeTrackingEnabled => false;
}
