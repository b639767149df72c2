namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für UntersuchungEditView.xaml.
   /// </summary>
   public partial class UntersuchungEditView
   {
      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public UntersuchungEditView()
      {
         // This view takes its DataContext from its container and has no view model of its own.
         InitializeComponent();
      }
   }
}
