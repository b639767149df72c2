/*
 * Sets up a page that creates its own KontenKostenstellenViewModel and uses it as the binding
 * source. It also holds the page's permission identifiers as public string constants. When the
 * base page asks for data, loading is handed to the view model, and the save hook stores nothing.
 */
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using DevExpress.Xpf.Core;
using Priletra.Resources;
using Priletra.bamf.inge.KontenKostenstellen;
using Raldero.Infrastructure.Attributes;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen
{
    [Permission(ClassicPageName)]
public partial class KontenKostenstellenPage : BasePage
    {
        /// <summary>
        /// This value is also the argument of the Permission attribute on the class, so it has to
        /// be a compile-time constant.
        /// </summary>
        public const string ClassicPageName = "KontenPage";

        /// <summary>
        /// None of the identifier constants below is read in this class; they are public so other
        /// code can refer to them.
        /// </summary>
        public const string ViewPermissionID =      "A5A0F3A1-C0CC-427D-B6AB-6CF3C4240CE2";

        public const string CreateWirtschaftsjahr = "7D65F157-9A46-45F9-95C8-21D935E91E23";
        public const string EditWirtschaftsjahr =   "6A2C0ADD-5299-4190-B602-C612F30F7A76";
        public const string DeleteWirtschaftsjahr = "F9EFD555-A243-42DC-AB68-26BBE726E8F4";

        public const string ViewKontenPermissionID = "D971444F-7A47-41DB-BE06-AAC1FC6F6C1F";
        public const string AddKontenPermissionID = "398516BE-5E6F-4E63-8881-465798E1CB1F";
        public const string EditKontenPermissionID =  "994913CE-E9F3-41E0-B950-2EC8DD4B5F62";
        public const string DeleteKontenPermissionID = "6892CB13-E450-4D53-BB42-0F70F51E7476";

        public const string ViewKostenstellenPermissionID = "5DFA8FB9-D83A-4914-A9DF-818946670DA8";
        public const string AddKostenstellenPermissionID = "D9BA13C9-C1ED-4AB4-A16A-4648C4C22FCA";
        public const string EditKostenstellenPermissionID = "85D05AB3-9BB9-4C9D-90BE-C9BBDC8F7AE8";
        public const string DeleteKostenstellenPermissionID = "DFD69704-5104-4766-B5BC-ECF11E165D3A";

        public KontenKostenstellenPage()
        {
            // The view model is created and set as DataContext before InitializeComponent, so
            // bindings in the XAML find it when the markup loads.
            ViewModel = new KontenKostenstellenViewModel();
            DataContext = ViewModel;

            InitializeComponent();
        }

        public KontenKostenstellenViewModel ViewModel { get; }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Loading is only started here, and Argument is not used.
            ViewModel.StartLoadData();
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Returns true whatever Cancel and Closing are, without writing anything.
            return true;
        }
        
    }
}
