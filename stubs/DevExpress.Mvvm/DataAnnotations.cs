// Stand-in for DevExpress.Mvvm.DataAnnotations, not served here: the attributes the parts put on
// view-model members. They only carry their values.
namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public partial class CommandAttribute : Attribute
    {
        public CommandAttribute() : this(true) { }
        public CommandAttribute(bool isCommand) { IsCommand = isCommand; }
        public bool IsCommand { get; }
        public string Name { get; set; }
        public string CanExecuteMethodName { get; set; }
        public bool UseCommandManager { get; set; } = true;
        public bool AllowMultipleExecution { get; set; }
    }
}
