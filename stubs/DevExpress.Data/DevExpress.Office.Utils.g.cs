// Stand-in for DevExpress.Data (DevExpress.Office.Utils), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Office.Utils
{
    public partial class OfficeImage
    {
        public string Uri { get; set; }
    }
}
