namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für MedAngabenView.xaml.
   /// </summary>
   public partial class MedAngabenView
   {
      /// <summary>
      /// Viewmodel zur View
      /// </summary>
      private MedAngabenViewModel viewModel;

      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public MedAngabenView()
      {
         // Set before InitializeComponent so XAML bindings find the view model during loading.
         viewModel = new MedAngabenViewModel();
         DataContext = viewModel;

         InitializeComponent();
      }
   }
}
