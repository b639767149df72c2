using DevExpress.Mvvm.UI;

using Priletra.Navigator;


using System.Windows;
using System.Windows.Input;


namespace Priletra.life
{
    /// <summary>
    /// Problem: Die alte BasePage kann auf die priletra Rechteverwaltung zugreifen. Dadurch ist die BasePage in AppServices Priletra.Components
    /// und kann nicht nach Priletra.life gemigriert werden. Problem von den Problemen ist das was die Verwaltung anbieter ist oberlfächächlich. 
    /// Auf der rechte Verwaltung liegt schon eine Navigation die verwaltet werde kann. Es macht gar kein Sinne das dieser Code eine Ebene oben im Rechteverwaltung liegt. Um dieses Problem zu lösen, 
    /// wird die IRightsguardResolverService in Priletra.life eingeführt. Dieser Service wird auf die BasePages in den Views gesetzt. Dadurch bekommen diese Funktionen aus appservices,
    /// die privlieged sind, diese aber nicht direkt nehmen darfen 
    /// </summary>
    public class RightsguardResolverService : ServiceBase, IRightsguardResolverService
    {
        /// <summary>
        /// The page whose rights are checked; it must be set before any Allow call.
        /// </summary>
        public BasePage BasePage
        {
            get { return (BasePage)GetValue(BasePageProperty); }
            set { SetValue(BasePageProperty, value); }
        }

        public static readonly DependencyProperty BasePageProperty =
            DependencyProperty.Register("BasePage", typeof(BasePage), typeof(RightsguardResolverService), new PropertyMetadata(null));

        /// <summary>
        /// Each check is delegated to the right manager with the bound page as its context.
        /// </summary>
        public bool AllowSavePage()
        {
            return MainModule.RightManager().AllowSavePage(BasePage);
        }

        public bool AllowViewPage()
        {
            return MainModule.RightManager().AllowViewPage(BasePage);
        }

        /// <summary>
        /// Command rights are resolved per page, so the same command may be allowed on one page and
        /// denied on another.
        /// </summary>
        public bool AllowCommand(RoutedCommand Command)
        {
            return MainModule.RightManager().AllowCommand(BasePage, Command);
        }
    }
}
