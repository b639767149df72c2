using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.Resources;

namespace Priletra.life.Content.MedDat
{
   /// <summary>
   /// Interaktionslogik für MedDatPage.xaml
   /// </summary>
   public partial class MedDatPage : BasePage
   {
      /// <summary>
      /// Viewmodel zur View
      /// </summary>
      private readonly MedDatPageViewModel ViewModel;

      /// <summary>
      /// Die Seiten-ID des medizinischen Seite
      /// </summary>
      public const string PagePermissionId = "CECE0CDD-F23C-4283-9F7E-0B6B58AB427B";

      /// <summary>
      /// Die Seiten-Name des medizinischen Seite
      /// </summary>
      public const string ClassicPageName = "MedizinischeDatenPage";

      /// <summary>
      /// Die ID des zuletzt geladenen Teilnehmers
      /// </summary>
      private int LoadingTnId;

      /// <summary>
      /// Initialisiert eine neue Seiten-Instanz
      /// </summary>
      public MedDatPage()
      {
         // The page owns its view model for its whole lifetime; Save and ClearBusy always act on
         // this instance.
         ViewModel = new MedDatPageViewModel();
         DataContext = ViewModel;

         InitializeComponent();
      }

      // ############################################
      // ## Laden

      /// <summary>
      /// Diese Methode wird vor dem Laden aufgerufen. Hat sich der Teilnehmer geändert,
      /// werden seine Daten geladen und die ICD-Library im Hintergrund beladen.
      /// </summary>
      /// <param name="Argument">
      /// Das Argument.
      /// </param>
      /// <returns>true</returns>
      protected override bool LoadDataAsyncBegin(object Argument)
      {
         // Data is reloaded only when a different person is shown. Reopening the same person keeps
         // the loaded state and any unsaved edits. LoadingTnId starts at 0, so the first call
         // loads unless TnData.ID is also 0.
         if (TnData.ID != LoadingTnId)
         {
            // The ID is stored before the load starts, so a second call for the same person while
            // loading does not start another load.
            LoadingTnId = TnData.ID;

            /* Daten laden */
            ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.ReloadData, TnData.ID));

            /* ICD-Library asynchron beladen */
            _ = Task.Run(() => _ = Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten.Liste);
         }

         /* Normale Logik ausführen */
         return true;
      }

      /// <summary>
      /// Die Daten werden bereits in LoadDataAsyncBegin geladen, daher wird hier nichts geladen.
      /// </summary>
      /// <param name="worker">
      /// BackgroundWorker, das für die Berichterstattung verwendet wird, den Fortschritt 
      /// und Erkennung von Stornierungsanfragen. 
      /// </param>
      /// <param name="Argument">
      /// Das Argument.
      /// </param>
      /// <param name="Close">
      /// Wahr, um den Load-Prozess zu beenden
      /// </param>
      /// <returns>
      /// null
      /// </returns>
      protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
      {
         /* Hinweis: Ich lade die Daten bereits im "LoadDataAsyncBegin" */
         return null;
      }

      /// <summary>
      /// Teilweise geladene Daten werden nicht verarbeitet.
      /// </summary>
      /// <param name="worker">
      /// BackgroundWorker, das für die Berichterstattung verwendet wird, den Fortschritt 
      /// und Erkennung von Stornierungsanfragen. 
      /// </param>
      /// <param name="PartialLoadedData">
      /// Die teilweise geladenen Daten.
      /// </param>
      /// <param name="PercentageLoaded">Der Prozentsatz der geladenen Daten.</param>
      protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
      {

      }

      /// <summary>
      /// Wertet das Ende des Ladevorgangs aus und meldet einen aufgetretenen Fehler
      /// </summary>
      /// <param name="worker">
      /// BackgroundWorker, das für die Berichterstattung verwendet wird, den Fortschritt 
      /// und Erkennung von Stornierungsanfragen. 
      /// </param>
      /// <param name="Argument">
      /// Das Argument.
      /// </param>
      /// <param name="LoadedData">
      /// Die geladenen Daten.
      /// </param>
      /// <param name="Exception">
      /// Die beim Laden aufgetretene Ausnahme oder null
      /// </param>
      /// <param name="Canceled">true, wenn abgebrochen, false andernfalls.</param>
      /// <returns>false, um das Laden zu wiederholen, true andernfalls</returns>
      protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
      {
         /* Prüfen, ob ein Fehler auftrat */
         if (Exception is not null)
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden
               , MsgButtons.RetryCancel, MsgIcons.Exclamation, MsgResult.Cancel
               , Exception))
            {
               // Cancel clears the busy state and falls through to return true, ending the load
               // with no data.
               case MsgResult.Cancel:
                  ViewModel.ClearBusy();
                  break;
               // Returning false makes the base class repeat the load. Because LoadingTnId already
               // matches, LoadDataAsyncBegin will not reload through the view model on that retry.
               case MsgResult.Retry:
                  return false;
            }

         /* Rückmeldung */
         return true;
      }

      // ############################################
      // ## Speichern

      /// <summary>
      /// Speichert die Daten über das Viewmodel.
      /// </summary>
      /// <returns>Das Ergebnis des Speicherns im Viewmodel</returns>
      protected override bool SaveData(bool cancel, bool closing = false)
      {
         // The cancel and closing flags are ignored; the view model alone decides whether saving
         // succeeds.
         return ViewModel.Save();
      }
   }
}
