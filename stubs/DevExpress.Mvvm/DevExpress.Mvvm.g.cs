// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm
{
    public partial class AsyncCommandBase<T>
    {
        public AsyncCommandBase(object p0, object p1, bool p2) { }
        public AsyncCommandBase() { }
        public bool CanExecute(object p0) {  return default; }
        public void RaiseCanExecuteChanged() { }
        public void RaisePropertyChanged(string p0) { }
        public virtual bool CanExecute(T parameter) { return default; }
        public virtual void Execute(T parameter) { }
    }
    public partial class BindableBase
    {
    }
    public partial class DXSplashScreenViewModel
    {
        public DXSplashScreenViewModel() { }
        public bool IsIndeterminate { get; set; }
        public double Progress { get; set; }
        public string Status { get; set; }
    }
    public partial class DateTimeRange
    {
        public DateTimeRange(object p0, object p1) { }
        public DateTimeRange(global::System.DateTime p0, global::System.DateTime p1) { }
        public DateTimeRange() { }
        public static global::DevExpress.Mvvm.DateTimeRange Empty { get; set; }
    }
    public partial class EnumMemberInfo
    {
        public EnumMemberInfo(string p0, string p1, object p2, object p3) { Name = p0; Description = p1; Id = p2; }
        public EnumMemberInfo() { }
        public string Description { get; set; }
        public string GroupName { get; set; }
        public object IconBackgroundRessource { get; set; }
        public object IconBackgroundRessourceKey { get; set; }
        public object IconBrushRessource { get; set; }
        public object IconBrushRessourceKey { get; set; }
        public object IconTemplateRessource { get; set; }
        public object IconTemplateRessourceKey { get; set; }
        public object IconToolTip { get; set; }
        public object Id { get; set; }
        public string Name { get; set; }
        public object Order { get; set; }
    }
    public partial interface ICurrentDialogService
    {
        void Close();
        object Close(global::DevExpress.Mvvm.MessageResult p0);
        void Close(global::DevExpress.Mvvm.UICommand p0);
    }
    public partial interface ICurrentWindowService
    {
        void Close();
    }
    public partial interface IFolderBrowserDialogService
    {
        string ResultPath { get; set; }
        string StartPath { get; set; }
    }
    public partial interface IMessenger
    {
    }
    public partial interface ISaveFileDialogService
    {
        string DefaultExt { get; set; }
        string DefaultFileName { get; set; }
        object File { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
    }
    public enum OpenFileDialogMode { File, Folder }
    public partial class UICommand
    {
    }
    public partial class ViewModelBase
    {
        protected virtual bool ChangeTrackingEnabled { get; set; }
        public virtual void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e) { }
        public virtual void Refresh() { }
    }
    public partial class ViewModelBase<T>
    {
    }
}
