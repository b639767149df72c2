using System.Windows.Input;

namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für DiagnoseEditView.xaml.
   /// </summary>
   public partial class DiagnoseEditView
   {
      /// <summary>
      /// Initialisiert eine neue View-Instanz
      /// </summary>
      public DiagnoseEditView()
      {
         // This view creates no view model of its own; its DataContext comes from the surrounding
         // element.
         InitializeComponent();
      }

      /// <summary>
      /// Beim Fokus-Wechsel Suche-Popup anzeigen
      /// </summary>
      private void TextboxWithChoosing_GotKeyboardFocus(object sender
         , KeyboardFocusChangedEventArgs e)
      {
         // The popup opens only when focus arrives from another element. A null OldFocus (focus
         // entering from outside) or a move within the box itself leaves the popup closed.
         if (e.OldFocus is not null && e.OldFocus != TextBox)
            TextBox.OpenPopupCommand.Execute(null);
      }
   }
}
