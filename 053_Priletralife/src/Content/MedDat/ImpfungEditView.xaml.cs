namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für ImpfungEditView.xaml.
   /// </summary>
   public partial class ImpfungEditView
   {
      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public ImpfungEditView()
      {
         // Like the diagnosis editor, this view takes its DataContext from its container.
         InitializeComponent();
      }
   }
}
