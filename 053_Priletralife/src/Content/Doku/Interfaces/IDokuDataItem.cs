/*
 * Describes one documentation entry: id, name, type, Handlungsbedarf value and owning controller.
 * Internal members supply the dialog commands for Handlungsbedarf, visibility and markings, and
 * GetDialogCommands returns a sequence of commands.
 */
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Interfaces;

public interface IDokuDataItem : ISupportTechDaten
{
    long Id { get; set; }
    string Name { get; set; }
    DokuDataType DataType { get; }
    HandlungsbedarfType Handlungsbedarf { get; set; }
    IDataControllerBase<IDokuDataItem> Controller { get; set; }
    internal ContentUiCommand HandlungsbedarfDialogCommand { get; }
    internal ContentUiCommand SichtbarkeitDialogCommand { get; }
    internal ContentUiCommand MarkierungenDialogCommand { get; }
    internal IEnumerable<ContentUiCommand> GetDialogCommands();
}
