namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für UntersuchungenView.xaml.
   /// </summary>
   public partial class UntersuchungenView
   {
      /// <summary>
      /// Viewmodel zur View
      /// </summary>
      private UntersuchungenViewModel viewModel;

      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public UntersuchungenView()
      {
         // The view model is assigned before InitializeComponent so the XAML bindings resolve
         // against it while loading.
         viewModel = new UntersuchungenViewModel();
         DataContext = viewModel;

         InitializeComponent();
      }
   }
}
