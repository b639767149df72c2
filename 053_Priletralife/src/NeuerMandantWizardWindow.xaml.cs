/*
 * Runs a wizard dialog that builds one new Mandanten entity and saves it through a data context
 * owned by the window. The constructor wires every handler, picks the start page from the mode,
 * and seeds the entity with a main address and an access entry for the current user before binding
 * it to the wizard. On the Bg path, leaving bgPath loads the undeleted Mandanten as checkable
 * items. Leaving bgPath2 checks that at least one is ticked with a numeric share, then builds the
 * member list. Leaving bgPath3 marks the chosen lead and may copy its name and address. Finish
 * calls SaveData, whose retry/ignore/cancel loop decides whether the wizard may close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using Msg = Raldero.Components.Dialogs.Msg;
using Log = Priletra.life.Log;

namespace Priletra.life

{
    public partial class NeuerMandantWizardWindow : ThemedWindow
    {
        #region enums und globale variable

        /// <summary>
        /// Auswahl starts on the wizard's first page, where the user picks a path; Normal and Bg
        /// jump straight to that path's page.
        /// </summary>
        public enum NeuerMandantModes { Auswahl, Normal, Bg}
        /// <summary>
        /// The entity being assembled; all wizard pages bind to it through wizard.DataContext.
        /// </summary>
        internal Mandanten NewMandant;
        /// <summary>
        /// Filled by LoadMandanten; IsSelected records the checkbox and Value1 records the share
        /// typed for each member.
        /// </summary>
        internal ObservableCollection<SelectableItem<Mandanten>> SelectableMandantenList;
        /// <summary>
        /// One context for the window's lifetime, so members loaded in LoadMandanten are tracked by
        /// the same context that later saves NewMandant.
        /// </summary>
        internal data.QlDataContext db;
        #endregion

        #region Main

        public NeuerMandantWizardWindow(NeuerMandantModes Mode)
        {
            InitializeComponent();

            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;
            CommandButton1.Click += CommandButton1_Click;
            wizard.Finish += wizard_Finish;
            wizard.SelectedPageChanged += wizard_SelectedPageChanged;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            KopfList.SelectionChanged += KopfList_SelectionChanged;
            BgButton.Click += BgButton_Click;
            NormalButton.Click += NormalButton_Click;
            InterneBgButton.Click += InterneBgButton_Click;
            ExterneBgButton.Click += ExterneBgButton_Click;
            MandantenList.SelectionChanged += MandantenList_SelectionChanged;
            Owner = MainModule.GetMainWindow();
            db = ConnectionManager.NewDataContext();

            // Auswahl leaves the wizard on its first page.
            switch (Mode)
            {
                case NeuerMandantModes.Auswahl:
                    break;

                case NeuerMandantModes.Normal:
                    wizard.NavigationController.GoToPage(normalPath);
                    // The back button is disabled because the mode already chose the path, so the
                    // selection page is not offered.
                    normalPath.BackButtonEnabled = false;
                    break;

                case NeuerMandantModes.Bg:
                    wizard.NavigationController.GoToPage(bgPath);
                    bgPath.BackButtonEnabled = false;
                    break;
            }

            wizard.FinishButtonText = " Mandant anlegen ";
            NewMandant = new Mandanten();
            // Adressen[0] is this Hauptstandort entry; the bgPath3 to bgPath4 step copies the lead
            // member's address into it by index.
            NewMandant.Adressen.Add(new FirmenAdressen { Anzeigename = "Hauptstandort", IstHauptanschrift = true, IstKorrespondenzanschrift = true });
            NewMandant.MandantAccess.Add(new MandantAccess { UserID = MainModule.ActUser.UserId, Gültigkeit = new ZeitraumType { Von = DateTime.Now }, Bemerkungen = "Mandant angelegt"});
            wizard.DataContext = NewMandant;
            Log.Info("Mandant-Assistent wird aufgerufen");

        }

        /// <summary>
        /// The Closing event is cancelled while no DialogResult is set and the cancel button is
        /// disabled.
        /// </summary>
        void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // only allow closing if the wizard has been exited
            e.Cancel = (DialogResult == null && !wizard.CancelButtonEnabled);
        }

        private void WizardWindow_Closed(object sender, System.EventArgs e)
        {
            Log.Info("Mandant-Assistent geschlossen!");
        }

        ~NeuerMandantWizardWindow()
        {
        }

        #endregion

        #region Zweiter Assi - kopie

        /// <summary>
        /// Opens a nested wizard in Normal mode. Only when it returns true is the member list
        /// reloaded, so the newly saved Mandant can be picked.
        /// </summary>
        private void CommandButton1_Click(object sender, RoutedEventArgs e)
        {
            NeuerMandantWizardWindow a1 = new NeuerMandantWizardWindow(NeuerMandantModes.Normal);
            if (a1.ShowDialog().GetValueOrDefault()) LoadMandanten();
        }

        /// <summary>
        /// Rebuilds the selectable list from scratch, which drops any ticks and shares entered
        /// before.
        /// </summary>
        void LoadMandanten()
        {
            SelectableMandantenList = [];
            // Adressen is included because the lead's first address is read later. Rows with
            // TechDaten.Geloescht set are excluded.
            foreach (Mandanten item in db.Mandanten.Include("Adressen").Where(m => m.TechDaten.Geloescht == false))
            {
                SelectableMandantenList.Add(new SelectableItem<Mandanten>(item));
            }
            MandantenList.DataContext = SelectableMandantenList;
        }


        #endregion

        #region ControllerMethoden

        /// <summary>
        /// Turns the ticked items into registrations with their share. No member is marked as lead
        /// here; that happens on leaving bgPath3.
        /// </summary>
        private void GenerateBgList()
        {
            // Clearing first keeps members from being added twice when the user goes back to
            // bgPath2 and forward again.
            NewMandant.BgMitglieder.Clear();

            foreach (SelectableItem<Mandanten> item in SelectableMandantenList)
            {
                if (item.IsSelected)
                {
                    MandantenBgRegistration a1 = new MandantenBgRegistration
                    {
                        Mitgliedsdaten= item.Data,
                        IstHauptbieter = false,
                        Anteil = Convert.ToDouble(item.Value1)
                    };
                    NewMandant.BgMitglieder.Add(a1);
                }
            }
            KopfList.DataContext = NewMandant.BgMitglieder;
        }

        #endregion

        #region WizardEvents
        /// <summary>
        /// Setting e.Cancel keeps the wizard open, both when SaveData returns false and when it
        /// throws.
        /// </summary>
        private void wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Log.Info("Mandant-Assistent wird Fertiggestellt:" + NewMandant.Anzeigename);
                if (SaveData())
                {
                    Log.Info("Mandant-Assistent Fertiggestellt: Erfolgreich ID=" + NewMandant.ID);
                }
                else
                {
                    e.Cancel = true;
                    Log.Info("Mandant-Assistent Abgebrochen: Probleme beim Speichern");
                }
            }
            catch (Exception ex)
            { Log.Error(ex, "Mandant-Assistent: Fehler beim Speichern");
                e.Cancel = true;
            }
        }

        private void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Next is re-enabled on every page change; only the step into bgPath3 may disable it
            // again.
            wizard.NextButtonEnabled = true;
            //Vom Neuer-BG-Dialog-Seite in die zweit Neuer-BG-Dialog-Seite
            if (e.NewSelectedPage == bgPath2 & e.OldSelectedPage == bgPath) LoadMandanten();

            //Von der Seite "Bitte wählen sie alle Mitglieder aus" weiter
            if (e.NewSelectedPage == bgPath3 & e.OldSelectedPage == bgPath2)
            {
                GenerateBgList();
                // Reads as (SelectedItem == null) == false, so Next stays disabled until a lead is
                // picked. KopfList_SelectionChanged enables it once the user chooses one.
                wizard.NextButtonEnabled = (KopfList.SelectedItem == null == false);
            }
        }

        /// <summary>
        /// Runs before the page switch. Setting e.Cancel keeps the user on bgPath2 with a message.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            //Von der Mitgliederauswahl in die 3. Seite (Kopfauswahl)
            if (e.OldSelectedPage == bgPath2 & e.NewSelectedPage == bgPath3)
            {
                bool Treffer = false;

                foreach (SelectableItem<Mandanten> item in SelectableMandantenList)
                {
                    // ORs every item's flag, so Treffer is true if any member is ticked.
                    Treffer |= item.IsSelected;
                }

                if (Treffer == false)
                {
                    Msg.Show("Fehlende Angaben",
                        "Mitglieder fehlen",
                        "Wählen Sie mithilfe der Kontrollkästchen in der Liste der Mandanten mindestens ein Kooperationsmitglied aus.",
                        MsgButtons.Ok,
                        MsgIcons.Exclamation);
                    e.Cancel = true;
                }
                else if (SelectableMandantenList.Any(item => item.IsSelected && !IstZahl(item.Value1)))
                {
                    Msg.Show("Fehlerhafte Angaben",
                        "Anteil ungültig",
                        "Geben Sie für jedes ausgewählte Kooperationsmitglied einen gültigen Zahlenwert als Anteil ein.",
                        MsgButtons.Ok,
                        MsgIcons.Exclamation);
                    e.Cancel = true;
                }
            }

            //Bei sprung vor die Seite, wo nachgefragt wird, welches standort genommen werden soll, übernehme alle Werten von der KopfBGStandort.
            if (e.OldSelectedPage == bgPath3 & e.NewSelectedPage == bgPath4)

            {
                // Clearing every flag first leaves exactly one member marked as lead. The cast
                // below assumes a lead is selected, which the Next-button rule on bgPath3
                // requires.
                foreach (MandantenBgRegistration reg in NewMandant.BgMitglieder) reg.IstHauptbieter = false;
                ((MandantenBgRegistration)KopfList.SelectedItem).IstHauptbieter = true;

                // Name and address are copied only when no name has been entered yet, so values
                // the user typed are not overwritten. Going back and choosing another lead moves
                // the lead flag to that member.
                if (string.IsNullOrWhiteSpace(NewMandant.Anzeigename))
                {
                    // Both copies index Adressen[0], so the lead member must have at least one
                    // loaded address.
                    MandantenBgRegistration datasource = (MandantenBgRegistration)KopfList.SelectedItem;
                    NewMandant.Anzeigename = datasource.Mitgliedsdaten.Anzeigename;
                    NewMandant.Firmenname.Name1 = datasource.Mitgliedsdaten.Firmenname.Name1;
                    NewMandant.Firmenname.Name2 = datasource.Mitgliedsdaten.Firmenname.Name2;

                    NewMandant.Adressen[0].Anschrift.Straße = datasource.Mitgliedsdaten.Adressen[0].Anschrift.Straße;
                    NewMandant.Adressen[0].Anschrift.HausNr = datasource.Mitgliedsdaten.Adressen[0].Anschrift.HausNr;
                    NewMandant.Adressen[0].Anschrift.Zustellzusatz = datasource.Mitgliedsdaten.Adressen[0].Anschrift.Zustellzusatz;
                    NewMandant.Adressen[0].Anschrift.Plz = datasource.Mitgliedsdaten.Adressen[0].Anschrift.Plz;
                    NewMandant.Adressen[0].Anschrift.Ort = datasource.Mitgliedsdaten.Adressen[0].Anschrift.Ort;
                    NewMandant.Adressen[0].LandID = datasource.Mitgliedsdaten.Adressen[0].LandID;
                    NewMandant.Adressen[0].BundeslandID = datasource.Mitgliedsdaten.Adressen[0].BundeslandID;

                    NewMandant.Adressen[0].Kommunikation.Telefon1 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Telefon1;
                    NewMandant.Adressen[0].Kommunikation.Telefon2 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Telefon2;
                    NewMandant.Adressen[0].Kommunikation.Mobil1 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Mobil1;
                    NewMandant.Adressen[0].Kommunikation.Mobil2 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Mobil2;
                    NewMandant.Adressen[0].Kommunikation.Telefax = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Telefax;
                    NewMandant.Adressen[0].Kommunikation.EMail1 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.EMail1;
                    NewMandant.Adressen[0].Kommunikation.EMail2 = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.EMail2;
                    NewMandant.Adressen[0].Kommunikation.Homepage = datasource.Mitgliedsdaten.Adressen[0].Kommunikation.Homepage;

                }
            }
        }
        private static bool IstZahl(object wert)
        {
            try { Convert.ToDouble(wert); return true; }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { return false; }
        }
        #endregion

        #region SaveData
        /// <summary>
        /// Loops until the save works or the user picks Ignore or Cancel. Retry falls out of the
        /// switch and tries Add and SaveChanges again.
        /// </summary>
        public bool SaveData()
        {
            while (true)
            {
                try
                {
                    db.FirmenBase.Add(NewMandant);
                    db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                        Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.RetryIgnoreCancel,
                        MsgIcons.FatalError,
                        MsgResult.Cancel,
                        ex))
                    {
                        // Ignore returns true without a successful save, so wizard_Finish logs
                        // success and lets the wizard finish.
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                    }
                }
            }
        }

        #endregion

        #region Radiobutton-Methdoden

        /// <summary>
        /// Picking a lead in KopfList is what re-enables Next on bgPath3.
        /// </summary>
        private void KopfList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            wizard.NextButtonEnabled = true;
        }

        /// <summary>
        /// These four handlers store the radio-button choices directly on NewMandant.
        /// </summary>
        private void BgButton_Click(object sender, RoutedEventArgs e)
        {
            NewMandant.IstBg = true;
        }

        private void NormalButton_Click(object sender, RoutedEventArgs e)
        {
            NewMandant.IstBg = false;
        }

        private void InterneBgButton_Click(object sender, RoutedEventArgs e)
        {
            NewMandant.IstInterneBg = true;
        }

        private void ExterneBgButton_Click(object sender, RoutedEventArgs e)
        {
            NewMandant.IstInterneBg = false;
        }
        #endregion

        /// <summary>
        /// Row selection is cleared at once, so a highlighted row never stands for membership; only
        /// the IsSelected checkbox does.
        /// </summary>
        private void MandantenList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MandantenList.SelectedItem = null;
        }
    }
    /// <summary>
    /// Wraps one entity for a checkable list row with two free input slots. In this window Value1
    /// holds the member's share and Value2 is not read.
    /// </summary>
    public class SelectableItem<Datatype>
    {
        public bool IsSelected { get; set; }
        public Object Value1 { get; set; }
        public Object Value2 { get; set; }
        public Datatype Data { get; set; }

        public SelectableItem(Datatype Data)
        {
            this.Data = Data;
        }
    }

}
