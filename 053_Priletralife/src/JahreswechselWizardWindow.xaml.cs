/*
 * Runs a wizard that creates a fiscal year for the current client, either as the successor of an
 * existing year or as a new year built from defaults. The constructor loads the standard charts of
 * accounts and the client's non-deleted fiscal years into the view model. As the user moves
 * forward, each page's Unselecting handler builds the candidate Wirtschaftsjahre in the view
 * model, and leaving NeuPage first validates it. Finish saves on a worker thread while a nested
 * dispatcher frame holds the handler open, so a save error can still cancel finishing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Wizard;
using Priletra.life.data;
using Priletra.life.Identity;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für JahreswechselWizardWindow.xaml
/// </summary>
public partial class JahreswechselWizardWindow : Raldero.Components.Windows.ThemedWindow
{
    /// <summary>
    /// Taken from the XAML resource "ViewModel", so the bindings and this code-behind share one
    /// instance.
    /// </summary>
    readonly JahreswechselViewModel ViewModel;

    /// <summary>
    /// The parameterless constructor runs first and may already have enabled WechselButton; the
    /// lines below then override both buttons from the argument.
    /// </summary>
    public JahreswechselWizardWindow(Boolean JahreswechselAktiv)
        : this()
    {
        WechselButton.IsEnabled=JahreswechselAktiv;
        NeuButton.IsEnabled=!JahreswechselAktiv;
        WechselButton.IsDefault=JahreswechselAktiv;
        NeuButton.IsDefault=!JahreswechselAktiv;
    }

    public JahreswechselWizardWindow()
    {
        InitializeComponent();
        this.Owner=MainModule.GetMainWindow();
        this.wizard.Finish+=this.wizard_Finish;
        this.wizard.SelectedPageChanging+=this.wizard_SelectedPageChanging;
        this.Auswahl.Unselecting+=this.Auswahl_UnSelecting;
        this.WechselPage.Unselecting+=this.WechselPage_Unselecting;
        this.ViewModel=(JahreswechselViewModel)this.FindResource("ViewModel");

        using (var context=ConnectionManager.NewDataContext())
        {
            ViewModel.StandartKontenRahmen=context.Standardkontenrahmen.ToArray();
            var Jahre=context.Wirtschaftsjahre.Where(j => j.MandantID==IdentityManager.ClientId&&j.TechDaten.Geloescht==false).ToArray();

            // Keeps only years that no other year continues, meaning no year starts after this
            // one's start and no later than the day after its end. Example: 2023 (1.1.–31.12.2023)
            // drops out because 2024 starts on 1.1.2024; 2024 stays. Von and Bis must be set.
            ViewModel.Wirtschaftsjahre=Jahre.Where(j => !Jahre.Where(j2 => j2.Zeitraum.Von.Value>j.Zeitraum.Von.Value&&j2.Zeitraum.Von.Value<=j.Zeitraum.Bis.Value.AddDays(1)).Any()).ToArray();

            if(ViewModel.Wirtschaftsjahre.Any())
            {
                // Proposes the year after the highest Bezeichnung, e.g. "2024" gives 2025; every
                // Bezeichnung must parse as an integer.
                this.ViewModel.Jahr=ViewModel.Wirtschaftsjahre.Select(x => Convert.ToInt32(x.Bezeichnung)).Max(x => x)+1;
                this.WechselButton.IsEnabled=true;
            }
            else
            {
                this.WechselButton.IsEnabled=false;
            }
        }
    }

    /// <summary>
    /// Returns the year the wizard built; it is null only when ViewModel is null.
    /// </summary>
    public Wirtschaftsjahre CreatedBestand
    {
        get
        {
            if(this.ViewModel!=null)
            {
                return this.ViewModel.Wirtschaftsjahr;
            }
            else
            {
                return null;
            }
        }
    }

    void wizard_Finish(object sender, CancelEventArgs e)
    {
        this.BusyIndicator.IsBusy=true;

        // The frame keeps this handler from returning until the save has finished, while the
        // dispatcher keeps processing messages.
        var frame=new System.Windows.Threading.DispatcherFrame();
        // SaveData runs off the UI thread; its result reaches the callback on the dispatcher, and
        // an Exception result counts as a failure.
        ThreadHelper.BeginAsyncThenDispatcher(
                                              (Func<object, object>)(o => ViewModel.SaveData()),
                                              o =>
                                              {
                                                  if(o is Exception ex)
                                                  {
                                                      Msg.Show(
                                                               ViewModel.IsNeuesJahr? "Neues Wirtschaftsjahr":"Jahreswechsel",
                                                               ViewModel.IsNeuesJahr? "Neues Wirtschaftsjahr":"Jahreswechsel",
                                                               "Beim Anlegen des Wirtschaftsjahres ist ein Fehler aufgetreten. Genaueres entnehmen sie den Details.",
                                                               MsgButtons.OK,
                                                               MsgIcons.Error,
                                                               MsgResult.OK,
                                                               ex
                                                              );
                                                      // The Finish handler waits for this callback, so
                                                      // the wizard reads Cancel after it is set here.
                                                      e.Cancel=true;
                                                  }

                                                  // Runs after both success and failure, so the
                                                  // booking module reloads its fiscal years either
                                                  // way.
                                                  BusyIndicator.IsBusy=false;

                                                  Priletra.life.Content.Finanzen.BookingManager.GetInstance().ReinitializeFiscalYearsAsync();
                                                  // Ends PushFrame below, letting the Finish handler
                                                  // return with the final Cancel value.
                                                  frame.Continue=false;
                                              },
                                              null
                                             );
        System.Windows.Threading.Dispatcher.PushFrame(frame);
    }

    /// <summary>
    /// Only forward navigation from the selection page to NeuPage seeds a new year; First() needs
    /// at least one standard chart of accounts.
    /// </summary>
    void Auswahl_UnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if((e.SelectionFlags.HasFlag(WizardPageSelectionFlags.FromNavigation))
           &&(e.NewSelectedPage==this.NeuPage))
        {
            ViewModel.IsNeuesJahr=true;
            ViewModel.Wirtschaftsjahr=new Wirtschaftsjahre()
            {
                WKZ="EUR",
                MandantID=IdentityManager.ClientId,
                LängeSachkonten=4,
                SammelkontoDebitoren=10000,
                SammelkontoKreditoren=70000,
                KontenrahmenID=ViewModel.StandartKontenRahmen.First().ID
            };
        }
    }

    /// <summary>
    /// Derives the successor of SelectedWirtschaftsjahr, copying its accounting settings and
    /// incrementing the numeric Bezeichnung.
    /// </summary>
    void WechselPage_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if(e.SelectionFlags.HasFlag(WizardPageSelectionFlags.FromNavigation))
        {
            var w=new Wirtschaftsjahre();
            var prev=ViewModel.SelectedWirtschaftsjahr;
            var Jahr=Convert.ToInt32(prev.Bezeichnung)+1;
            w.Bezeichnung=Jahr.ToString();
            w.KontenrahmenID=prev.KontenrahmenID;
            w.LängeSachkonten=prev.LängeSachkonten;
            w.MandantID=prev.MandantID;
            w.SammelkontoDebitoren=prev.SammelkontoDebitoren;
            w.SammelkontoKreditoren=prev.SammelkontoKreditoren;
            w.WKZ=prev.WKZ;

            // With a complete previous period, the new one starts the day after it ends and ends
            // one year later. Example: 1.7.2023–30.6.2024 gives 1.7.2024–30.6.2025.
            if((prev.Zeitraum.Von!=null)&&(prev.Zeitraum.Bis!=null))
            {
                w.Zeitraum=new Priletra.life.data.ValueTypeClasses.ZeitraumType()
                {
                    Von=prev.Zeitraum.Bis!.Value.AddDays(1),
                    Bis=prev.Zeitraum.Bis.Value.AddYears(1)
                };
            }
            else
            {
                // Without a complete previous period, the new year defaults to the calendar year,
                // 1.1. to 31.12.
                w.Zeitraum=new Priletra.life.data.ValueTypeClasses.ZeitraumType()
                {
                    Von=new DateTime(Jahr,1,1),
                    Bis=new DateTime(Jahr,12,31)
                };
            }

            this.ViewModel.IsNeuesJahr=false;
            this.ViewModel.Wirtschaftsjahr=w;
            this.ViewModel.Jahr=Jahr;
        }
    }

    /// <summary>
    /// Only leaving NeuPage by navigation is validated here; IsValid fills Titel and Text, which
    /// are shown when validation fails.
    /// </summary>
    void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
    {
        // This bitwise test is equivalent to HasFlag(FromNavigation).
        if((((int)e.SelectionFlags&(int)WizardPageSelectionFlags.FromNavigation)==(int)WizardPageSelectionFlags.FromNavigation)
           &&(e.OldSelectedPage==this.NeuPage))
        {
            String Titel=null;
            String Text=null;
            e.Cancel=!ViewModel.IsValid(ref Titel,ref Text);
            if(e.Cancel)
            {
                Msg.Show(ViewModel.IsNeuesJahr? "Neues Wirtschaftsjahr":"Jahreswechsel",Titel,Text);
            }
        }
    }
}
