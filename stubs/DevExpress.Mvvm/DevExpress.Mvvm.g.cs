// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm
{
    public abstract partial class AsyncCommandBase<T> : CommandBase<T>, global::System.ComponentModel.INotifyPropertyChanged
    {
        protected global::System.Func<T, global::System.Threading.Tasks.Task> executeMethod;
        protected global::System.Func<T, bool> canExecuteMethod;
        protected AsyncCommandBase(global::System.Func<T, global::System.Threading.Tasks.Task> executeMethod, global::System.Func<T, bool> canExecuteMethod, bool? useCommandManager = null) : base(useCommandManager)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        public override bool CanExecute(T parameter) => canExecuteMethod == null || canExecuteMethod(parameter);
        public override void Execute(T parameter) => _ = ExecuteAsync(parameter);
        public global::System.Threading.Tasks.Task ExecuteAsync(T parameter) => CanExecute(parameter) ? executeMethod(parameter) : global::System.Threading.Tasks.Task.CompletedTask;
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
        public DateTimeRange(global::System.DateTime p0, global::System.DateTime p1) { Start = p0; End = p1; }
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
        void Close(global::DevExpress.Mvvm.MessageResult p0);
        void Close(global::DevExpress.Mvvm.UICommand p0);
        global::System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> UICommands { get; }
    }
    public partial interface ICurrentWindowService
    {
        void Close();
        void Activate();
    }
    public partial interface IFolderBrowserDialogService
    {
        string ResultPath { get; set; }
        string StartPath { get; set; }
        bool ShowDialog();
    }
    public partial interface IMessenger
    {
    }
    public partial interface ISaveFileDialogService
    {
        string DefaultExt { get; set; }
        string DefaultFileName { get; set; }
        global::DevExpress.Mvvm.IFileInfo File { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        bool ShowDialog(global::System.Action<global::System.ComponentModel.CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null);
    }
    public enum OpenFileDialogMode { File, Folder, Open }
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
