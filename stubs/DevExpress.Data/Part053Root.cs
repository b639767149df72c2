// Stand-in for DevExpress.Data (DevExpress.Utils.Localization), not served here. Plain and compile-only: the types and members
// that 053's start code uses; properties keep the value set and read it back.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Utils.Localization
{
    public partial class XtraLocalizer
    {
        public static System.Resources.ResourceManager UserResourceManager { get; set; }
        public static event System.EventHandler<QueryLocalizedStringEventArgs> QueryLocalizedString;

        public partial class QueryLocalizedStringEventArgs : System.EventArgs
        {
            public string ResourceStringID { get; set; }
            public object Value { get; set; }
        }
    }
}
