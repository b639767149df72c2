// Stand-in for DevExpress (not served here): the date of the scheduler's go-to-date dialog, which
// 053's GoToDayWindow edits before it runs GoToDateCommand.
namespace DevExpress.Xpf.Scheduling.VisualData
{
    public partial class GotoDateWindowViewModel
    {
        public virtual System.DateTime Date { get; set; }
    }
}
