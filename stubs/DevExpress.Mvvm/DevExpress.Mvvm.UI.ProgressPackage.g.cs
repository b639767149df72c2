// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI.ProgressPackage), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.UI.ProgressPackage
{
    public partial class WindowedProgressServiceViewModel
    {
        public string CancellationButtonContent { get; set; }
        public object CancellationToken { get; set; }
        public bool EnablePercentageCompletion { get; set; }
        public object EstimatedTimeLeft { get; set; }
        public bool TheaterMode { get; set; }
        public object WindowTitle { get; set; }
    }
}
