using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Raldero.Components.Editors;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life
{
  public partial class MitarbeiterStatusWizardWindow : ThemedWindow, System.Windows.Markup.IComponentConnector
  {
    internal enum Modi
    {
      starten,
      unterbrechen,
      beenden,
      ortswechsel
    }

    public List<TeilnahmeverlaufsStufen> NeueAbschnitte = new List<TeilnahmeverlaufsStufen>();
    public QlDataContext db;
    private readonly TeilnahmeverlaufsStufen AktiveStufe;
    private readonly Teilnahmeverlauf Teilnahmeverlauf;
    private TeilnahmeverlaufsStufen NeueStufe;
    private TeilnahmeverlaufsStufen ExtraStufe;
    private readonly Teilnahmestatus AlterStatus;

    public MitarbeiterStatusWizardWindow(Teilnahmeverlauf Teilnahmeverlauf, QlDataContext db)
    {
      this.InitializeComponent();
      Closing += new System.ComponentModel.CancelEventHandler(WizardWindow_Closing);
      Closed += new EventHandler(WizardWindow_Closed);
      wizard.SelectedPageChanging += new Wizard.SelectedPageChangingEventHandler(wizard_SelectedPageChanging);
      (wizard).Loaded += new RoutedEventHandler(wizard_Loaded);
      Owner = MainModule.GetMainWindow();
      this.db = db;
      this.Teilnahmeverlauf = Teilnahmeverlauf;
      var time = db.ServerTime;
      this.AlterStatus = (Teilnahmestatus)Teilnahmeverlauf.Status;
      // Prefers a non-deleted stage that has begun by server time and is still open (no end or end
      // not before now), then the latest start, earliest end and the planned period as
      // tie-breakers; if none has begun, falls back to the earliest non-deleted stage, which may
      // still be null when every stage is deleted.
      this.AktiveStufe = Teilnahmeverlauf.Qualifizierungsstufen
                     .Where(aktstufe => aktstufe.TechDaten.Geloescht is false)
                     .Where(aktstufe => !aktstufe.RealerZeitraum.Von.HasValue || aktstufe.RealerZeitraum.Von.Value <= time)
                     .OrderByDescending(x => !x.RealerZeitraum.Bis.HasValue || x.RealerZeitraum.Bis.Value >= time)
                     .ThenByDescending(x => x.RealerZeitraum.Von)
                     .ThenBy(x => x.RealerZeitraum.Bis)
                     .ThenByDescending(x => x.GeplanterZeitraum.Von)
                     .ThenBy(x => x.GeplanterZeitraum.Bis)
                     .FirstOrDefault() ?? Teilnahmeverlauf.Qualifizierungsstufen
                     .Where(x => x.TechDaten.Geloescht is false)
                     .OrderBy(x => x.RealerZeitraum.Von)
                     .FirstOrDefault();
      ((ObjectDataProvider)FindResource("letzterAbschnitt")).ObjectInstance = AktiveStufe;
      ((ObjectDataProvider)FindResource("Teilnahmeverlauf")).ObjectInstance = Teilnahmeverlauf;
      ((CollectionViewSource)FindResource("Standorte")).Source = MainModule.ActMandant.Adressen;
      DataContext = Teilnahmeverlauf;
      Log.Info("MitarbeiterStatus-Assistent wird aufgerufen");
    }

    /// <summary>
    /// Überprüft beim Schließen des Fensters, ob dieses Fenster aus Versehen durch ein Drücken der Esc-Taste
    /// geschlossen wird. Durch den Originalwizard wird der "Schließen"-Bereich abgeschaltet und damit das direkte
    /// Schließen des Wizz-Zindows verhindert. Grund ist, dass die Abbricht-Seite nur noch überfolgende OK ein Schließen
    /// des Wizard-Windows zulässt. Diese Abbricht-Seite gibt es hier nicht, somit kann nur die Esc-Taste zum
    /// Abbrechen verwendet werden.
    /// </summary>
    private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
     // Cancel wenn durch DialogResult oder CancelButton nicht geschlossen wurde.
      e.Cancel = this.DialogResult.HasValue is false && wizard.CancelButtonEnabled is false;
      if (e.Cancel)
      {
        Log.Info("MitarbeiterStatus-Assistent wird abgebrochen");
        // Mein Rollback wenn abgebrochen wird.
        if (db != null)
        {
          // Rolls back the participation and the active stage and takes out the new stage; a gap
          // stage added on restart is not removed here.
          db.RejectChanges(Teilnahmeverlauf);
          if (this.AktiveStufe != null)
            db.RejectChanges(this.AktiveStufe);
          if (this.Teilnahmeverlauf.Qualifizierungsstufen.Contains(this.NeueStufe))
            this.Teilnahmeverlauf.Qualifizierungsstufen.Remove(this.NeueStufe);
        }
      }
    }

    #region Log

    private void WizardWindow_Closed(object sender, EventArgs e)
    {
      Log.Info("MitarbeiterStatus-Assistent geschlossen!");
    }

    #endregion Log

    internal Modi Modus { get; set; }

    /// <summary>
    /// Mauscursor wiederherstellen, damit man arbeiten kann.
    /// <seealso cref="wizard_SelectedPageChanging"/>
    /// </summary>
    private void wizard_Loaded(object sender, RoutedEventArgs e)
    {
      // Resets a wait cursor that may have been set before the window opened.
      Mouse.OverrideCursor = null;
    }

    private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
    {
      //is this next page or previous page?
      var isNextPage = (e.SelectionFlags & WizardPageSelectionFlags.Next) == WizardPageSelectionFlags.Next;
      var isPreviousPage = (e.SelectionFlags & WizardPageSelectionFlags.Previous) == WizardPageSelectionFlags.Previous;

      if (isNextPage)
      {
        if (ReferenceEquals(e.OldSelectedPage, this.EditPage))
        {
          switch (Modus)
          {
            case Modi.starten:
              if (this.AlterStatus == Teilnahmestatus.Beendet)
              {
                // LastOrDefault takes collection order, not date order, so the "last" stage is
                // whatever was added last.
                var lastAbschnitt = !this.Teilnahmeverlauf.Qualifizierungsstufen.Any() ? null
                                   : this.Teilnahmeverlauf.Qualifizierungsstufen.LastOrDefault();
                if (lastAbschnitt != null)
                {
                  // Restarting after Beendet keeps the last stage's end (a stage still open is
                  // closed the day before the new start) and fills the time up to the new start
                  // with an Inaktiv gap stage, e.g. end 28.02 and new start 10.03 give a gap from
                  // 01.03 to 09.03.
                  lastAbschnitt.RealerZeitraum.Bis ??= this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1);
                  ExtraStufe = new TeilnahmeverlaufsStufen
                  {
                    TeilnahmeverlaufID = this.Teilnahmeverlauf.ID,
                    VorherigeStufeID = lastAbschnitt.ID,
                    Status = (int)Teilnahmestatus.Inaktiv,
                    GrundKeineStufe = ((Mitarbeiter)this.Teilnahmeverlauf.Teilnehmer).Ausstiegsgrund,
                    RealerZeitraum = new ZeitraumType
                    {
                      Von = lastAbschnitt.RealerZeitraum.Bis.Value.AddDays(1),
                      Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1)
                    }
                  };
                }
                else
                {
                  ExtraStufe = new TeilnahmeverlaufsStufen
                  {
                    TeilnahmeverlaufID = this.Teilnahmeverlauf.ID,
                    Status = (int)Teilnahmestatus.Inaktiv,
                    GrundKeineStufe = ((Mitarbeiter)this.Teilnahmeverlauf.Teilnehmer).Ausstiegsgrund,
                    RealerZeitraum = new ZeitraumType
                    {
                      Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1)
                    }
                  };
                }
                // The gap stage goes into both the stage list and NeueAbschnitte so that a step
                // back from the finish page can remove it from both. A new start on the day after
                // the last end leaves no gap, so no gap stage is added.
                if (!(ExtraStufe.RealerZeitraum.Von > ExtraStufe.RealerZeitraum.Bis))
                {
                  Teilnahmeverlauf.Qualifizierungsstufen.Add(ExtraStufe);
                  NeueAbschnitte.Add(ExtraStufe);
                }
              }
              // After Beendet the gap stage covers the time up to the new start, so the ended
              // stage keeps its end.
              else if (this.AktiveStufe != null)
                this.AktiveStufe.RealerZeitraum.Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1);
              break;

            case Modi.beenden:
              if (this.AktiveStufe != null)
                this.AktiveStufe.RealerZeitraum.Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1);
              // Ending sets the overall period end to the day before the closing stage begins,
              // matching the end written onto the active stage.
              this.Teilnahmeverlauf.Zeitraum.Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1);
              break;

            case Modi.unterbrechen:
              if (this.AktiveStufe != null)
                this.AktiveStufe.RealerZeitraum.Bis = this.NeueStufe.RealerZeitraum.Von.Value.AddDays(-1);
              break;
          }
          if (this.Modus == Modi.unterbrechen || this.Modus == Modi.starten)
          {
            // The Contains check keeps a repeated Next from the edit page from adding the same new
            // stage twice.
            if (!this.Teilnahmeverlauf.Qualifizierungsstufen.Contains(NeueStufe))
            {
              this.Teilnahmeverlauf.Qualifizierungsstufen.Add(NeueStufe);
              NeueAbschnitte.Add(NeueStufe);
            }
            // Start and interrupt let the overall period follow the new stage's end, which is
            // still empty unless it was entered on the edit page.
            this.Teilnahmeverlauf.Zeitraum.Bis = this.NeueStufe.RealerZeitraum.Bis;
          }
          // The overall start is the earliest start among stages with status 0; with none it
          // becomes null.
          var aktivNumber = 0;
          this.Teilnahmeverlauf.Zeitraum.Von = this.Teilnahmeverlauf.Qualifizierungsstufen
                                             .Where(stufen => stufen.Status == aktivNumber)
                                             .OrderBy(stufen => stufen.RealerZeitraum.Von)
                                             .Select(stufen => stufen.RealerZeitraum.Von).FirstOrDefault();
        }
        // The new stage is built each time the edit page is entered, after the mode buttons on the
        // first page have set Modus.
        if (ReferenceEquals(e.NewSelectedPage, this.EditPage))
        {
          var neuerStatus = Teilnahmestatus.Aktiv;
          switch (Modus)
          {
            // The numbers written to Status are kept next to the enum value used for the new
            // stage; changing one without the other splits the two.
            case Modi.starten: neuerStatus = Teilnahmestatus.Aktiv; Teilnahmeverlauf.Status = 0; break;
            case Modi.beenden: neuerStatus = Teilnahmestatus.Beendet; Teilnahmeverlauf.Status = 3; break;
            case Modi.unterbrechen: neuerStatus = Teilnahmestatus.Inaktiv; Teilnahmeverlauf.Status = 1; break;
          }
          if (this.AktiveStufe is null)
          {
            NeueStufe = new TeilnahmeverlaufsStufen
            {
              TeilnahmeverlaufID = this.Teilnahmeverlauf.ID,
              Status = (int)neuerStatus,
              RealerZeitraum = new ZeitraumType
              {
                Von = DateTime.Now.Date
              }
            };
          }
          else
          {
            // The new stage begins the day after the active stage's real end, or its planned end
            // if no real end is set, e.g. end 31.01 gives 01.02; with neither it starts today.
            var datum = this.AktiveStufe.RealerZeitraum.Bis ?? this.AktiveStufe.GeplanterZeitraum.Bis;
            NeueStufe = new TeilnahmeverlaufsStufen
            {
              TeilnahmeverlaufID = this.Teilnahmeverlauf.ID,
              VorherigeStufeID = this.AktiveStufe.ID,
              RealerZeitraum = new ZeitraumType
              {
                Von = datum.HasValue ? datum.Value.AddDays(1) : DateTime.Now.Date,
              },
              Status = (int)neuerStatus
            };
          }
          if (this.Modus == Modi.starten)
          {
            // Starting picks the first non-deleted address of the current client as location; with
            // no such address StandortID stays null.
            NeueStufe.StandortID = (from adressen in MainModule.ActMandant.Adressen
                                    where !adressen.TechDaten.Geloescht
                                    select adressen.ID).Cast<int?>().FirstOrDefault();
          }
          ((ObjectDataProvider)FindResource("neuerAbschnitt")).ObjectInstance = NeueStufe;
          return;
        }
      }
      else if (isPreviousPage)
      {
        if (ReferenceEquals(e.OldSelectedPage, this.EditPage))
        {
          // Hiermit werden nur die Daten die durch ein zurück geändert wurden
          // wieder rückgängig gemacht. Dabei werden die Daten zurückgesetzt
          // die der NeueAbschnitt ersetzt hat!
          if (this.db != null)
          {
            // Going back from the edit page undoes only the changes on Teilnahmeverlauf; stages
            // already added or end dates written on other stages stay as they are.
            db.RejectChanges(Teilnahmeverlauf);
          }
        }
        else if (ReferenceEquals(e.OldSelectedPage, this.finishPage))
        {
          // Wird wohl auch nie aufgerufen, da man von der letzten Seite nicht
          // zurückgehen kann!
          db.RejectChanges(AktiveStufe);
          // Removing stages that were never added is harmless here, since Remove on a list just
          // returns false.
          Teilnahmeverlauf.Qualifizierungsstufen.Remove(this.NeueStufe);
          Teilnahmeverlauf.Qualifizierungsstufen.Remove(ExtraStufe);
          if (NeueAbschnitte.Contains(this.NeueStufe))
            NeueAbschnitte.Remove(this.NeueStufe);
          if (NeueAbschnitte.Contains(ExtraStufe))
            NeueAbschnitte.Remove(ExtraStufe);
        }
      }
    }

    private void CommandButton_MouseLeftButtonUp_starten(object sender, MouseButtonEventArgs e)
    {
      Modus = Modi.starten;
    }

    private void CommandButton_MouseLeftButtonUp_beenden(object sender, MouseButtonEventArgs e)
    {
      Modus = Modi.beenden;
    }

    private void CommandButton_MouseLeftButtonUp_unterbrechen(object sender, MouseButtonEventArgs e)
    {
      Modus = Modi.unterbrechen;
    }
  }
}
