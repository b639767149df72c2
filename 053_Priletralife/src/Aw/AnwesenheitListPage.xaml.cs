using System.Linq;
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Attendance list of an order (all its participants), or of every order when opened without one.
    /// Navigation parameters: the order (or its ID); none for all orders.
    /// </summary>
    public partial class AnwesenheitListPage : BasePage
    {
        internal AnwesenheitPageViewModel ViewModel;

        /// <summary>
        /// Runs once, when the page has finished loading its data.
        /// </summary>
        internal System.Func<System.Threading.Tasks.Task> LoadCompleted;

        /// <summary>
        /// The heading the page shows above the list, taken from the filter (order and period).
        /// </summary>
        public class ÜberschriftFromFilterClass : BindableBase
        {
            private string _Text;
            public string Text { get => _Text; set => SetProperty(ref _Text, value, nameof(Text)); }
        }

        public static string getTitle()
        {
            return "Anwesenheitsliste";
        }

        public static string getTitle(Auftraege Auftrag)
        {
            return Auftrag == null ? getTitle() : getTitle() + ": " + Auftrag.Anzeigename;
        }

        public AnwesenheitListPage()
        {
            InitializeComponent();
            ViewModel = FindResource("ViewModel") as AnwesenheitPageViewModel;
            ViewModel.SetParentPage(this);
            PropertyChanged += async (_, e) =>
            {
                if (e.PropertyName == nameof(IsLoading) && !IsLoading && LoadCompleted is { } completed)
                {
                    LoadCompleted = null;
                    await completed();
                }
            };
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Auftrag;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Auftrag;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false);
        }

        public override void NavigatedTo(object[] Params)
        {
            // The order comes as entity (order commands) or as its ID (order list); none shows all orders.
            object Parameter = Params?.FirstOrDefault();
            Auftraege Auftrag = Parameter as Auftraege;
            if (Auftrag == null && Parameter is int AuftragID)
            {
                using var db = ConnectionManager.NewDataContext(nameof(AnwesenheitListPage));
                Auftrag = db.Auftraege.FirstOrDefault(a => a.ID == AuftragID);
            }
            if (Auftrag?.ID != ViewModel.Auftrag?.ID)
            {
                ViewModel.Auftrag = Auftrag;
                ViewModel.Überschrift.Text = getTitle(Auftrag);
                Init = true;
            }
        }
    }
}
