namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für ImpfungenView.xaml.
   /// </summary>
   public partial class ImpfungenView
   {
      /// <summary>
      /// Viewmodel zur View
      /// </summary>
      private ImpfungenViewModel viewModel;

      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public ImpfungenView()
      {
         // Set before InitializeComponent so XAML bindings find the view model during loading.
         viewModel = new ImpfungenViewModel();
         DataContext = viewModel;

         InitializeComponent();
      }
   }
}
