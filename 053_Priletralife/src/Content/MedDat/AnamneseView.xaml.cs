namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für AnamneseView.xaml.
   /// </summary>
   public partial class AnamneseView
   {
      /// <summary>
      /// Viewmodel zur View
      /// </summary>
      private AnamneseViewModel ViewModel;

      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public AnamneseView()
      {
         // The view model is set as DataContext before InitializeComponent, so bindings created
         // while the XAML loads resolve against it at once rather than being re-evaluated after a
         // later DataContext change.
         ViewModel = new AnamneseViewModel();
         DataContext = ViewModel;

         InitializeComponent();
      }
   }
}
