// Stand-in for DevExpress.Xpf, not served here: the event arguments that 053's template library pages
// (TemplateManagerPage, AttendanceSignMappingView) handle. Plain and compile-only: properties keep the value set.
using System;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public partial class InitNewRowEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
    }
    public partial class RowEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
        public object Row { get; set; }
    }
    public partial class TableView
    {
        public event EventHandler<RowEventArgs> RowUpdated;
    }
    public partial class RowEditStartedEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
    }
    public partial class EditFormShowingEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
        public bool Allow { get; set; } = true;
    }
    public partial class CellValueChangedEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
        public object Row { get; set; }
        public object Value { get; set; }
        public object OldValue { get; set; }
    }
    /// <summary>The cell a validation is about: the name of its column's property.</summary>
    public partial class GridCell
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }
    public partial class TableView
    {
        /// <summary>The cells selected in the view; the stand-in draws none, so the list holds what is put in it.</summary>
        private readonly System.Collections.Generic.List<GridCell> selectedCells = new();
        public System.Collections.Generic.IList<GridCell> GetSelectedCells() => selectedCells;
    }
    public partial class GridCellValidationEventArgs : GridRowValidationEventArgs
    {
        public GridCell Cell { get; set; }
        public object Value { get; set; }
        public void SetError(object errorContent, global::DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            IsValid = false;
            ErrorContent = errorContent;
            ErrorType = errorType;
        }
    }
}

namespace DevExpress.Xpf.Spreadsheet
{
    public partial class ActiveSheetChangedEventArgs : EventArgs
    {
        public string OldActiveSheetName { get; set; }
        public string NewActiveSheetName { get; set; }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public partial class SelectionEventArgs : RoutedEventArgs
    {
    }
    public partial class PdfEditorEventArgs : RoutedEventArgs
    {
        public string FieldName { get; set; }
    }
    public partial class PdfShowingEditorEventArgs : PdfEditorEventArgs
    {
        public bool Cancel { get; set; }
    }
    public partial class DocumentClosingEventArgs : RoutedEventArgs
    {
        public MessageBoxResult SaveDialogResult { get; set; }
    }
    public partial class ExceptionMessageEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }
}
