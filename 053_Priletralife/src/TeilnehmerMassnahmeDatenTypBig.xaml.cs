/*
 * Code-behind for a control that shows a participant's measure data and its stages. On a layout
 * pass, command bindings declared on the control are moved to the nearest enclosing BasePage,
 * which then rechecks command rights. The edit and delete commands turn their parameter into a
 * stage view model: edit hands it to EditRequired, and delete soft-deletes the stage's database
 * entry after confirmation and raises DataChanged. Each layout pass of TemplateControl also
 * re-finds a templated occupation picker and keeps one handler on it, which copies a code pattern
 * from the chosen occupation into the participant data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;

using System.Resources;

using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using DevExpress.Xpf.Core;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TeilnehmerMassnahmeDatenTypBig.xaml
    /// </summary>
    public partial class TeilnehmerMassnahmeDatenTypBig : UserControl
    {

        public delegate void DataChangedEventHandler();
        public event DataChangedEventHandler DataChanged;

        public delegate void ReloadAnsprechpartnerEventHandler(Int32 AuftrDebID);
        public event ReloadAnsprechpartnerEventHandler ReloadAnsprechpartner;

        public delegate void EditRequiredEventHandler(TeilnehmerMassnahmedatenPageAbschnitteViewModel Stufe);
        public event EditRequiredEventHandler EditRequired;

        /// <summary>
        /// Each command name holds three '|'-separated parts: a key, a German caption and a longer
        /// description.
        /// </summary>
        public static RoutedCommand StufeAktivCommand = new RoutedCommand("Stufe_ACTIVE|Stufe aktivieren|Ermöglicht das Festlegen einer Stufe/eines Abschnittes als aktive Stufe/aktiver Abschnitt", typeof(TeilnehmerMassnahmeDatenTypBig));
        public static RoutedCommand StufeEditCommand = new RoutedCommand("Stufe_EDIT|Stufe bearbeiten|Ermöglicht das Bearbeiten einer Stufe/eines Abschnittes", typeof(TeilnehmerMassnahmeDatenTypBig));
        public static RoutedCommand StufeDelCommand = new RoutedCommand("Stufe_DEL|Stufe entfernen|Ermöglicht das Entfernen einer Stufe/eines Abschnittes", typeof(TeilnehmerMassnahmeDatenTypBig));

        // Dependency Properties
        public static readonly DependencyProperty AllowEditProperty =
            DependencyProperty.Register("AllowEdit", typeof(bool), typeof(TeilnehmerMassnahmeDatenTypBig), new PropertyMetadata(defaultValue: false));

        public bool AllowEdit
        {
            get { return (bool)GetValue(AllowEditProperty); }
            set { SetValue(AllowEditProperty, value); }
        }

        /// <summary>
        /// Plain CLR property computed from AllowEdit; since it is not a dependency property,
        /// bindings are not told when AllowEdit changes.
        /// </summary>
        public bool NotAllowEdit
        {
            get { return !this.AllowEdit; }
        }

        /// <summary>
        /// Defaults to true and alone decides CanExecute for the stage edit and delete commands.
        /// </summary>
        public static readonly DependencyProperty AllowEditStufenProperty =
            DependencyProperty.Register("AllowEditStufen", typeof(bool), typeof(TeilnehmerMassnahmeDatenTypBig), new PropertyMetadata(defaultValue: true));

        public bool AllowEditStufen
        {
            get { return (bool)GetValue(AllowEditStufenProperty); }
            set { SetValue(AllowEditStufenProperty, value); }
        }

        public static readonly DependencyProperty TnGeschlechtProperty =
            DependencyProperty.Register("TnGeschlecht", typeof(Raldero.Types.Enums.Geschlecht), typeof(TeilnehmerMassnahmeDatenTypBig), new PropertyMetadata(defaultValue: (Raldero.Types.Enums.Geschlecht)2));

        public Raldero.Types.Enums.Geschlecht TnGeschlecht
        {
            get { return (Raldero.Types.Enums.Geschlecht)GetValue(TnGeschlechtProperty); }
            set { SetValue(TnGeschlechtProperty, value); }
        }

        /// <summary>
        /// Both handlers run on every layout pass; LayoutUpd stops doing work once the bindings are
        /// moved, while the template lookup repeats each time.
        /// </summary>
        public TeilnehmerMassnahmeDatenTypBig()
        {
            InitializeComponent();

            this.LayoutUpdated += LayoutUpd;
            this.TemplateControl.LayoutUpdated += AttachAusbildungsberufHandler;
        }

        /// <summary>
        /// Moves all command bindings to the nearest BasePage ancestor; afterwards CommandBindings
        /// is empty and later passes skip the block. If no BasePage is found, the bindings stay
        /// here and the walk is retried on the next layout pass.
        /// </summary>
        private void LayoutUpd(object sender, EventArgs e)
        {
            if (this.CommandBindings.Count > 0)
            {
                DependencyObject parent = this.Parent;
                // Walks up the visual tree and falls back to the logical parent whenever the
                // visual parent is null.
                while (parent != null && !(parent is BasePage))
                {
                    var parentcontrol = VisualTreeHelper.GetParent(parent);
                    if (parentcontrol == null)
                        parent = LogicalTreeHelper.GetParent(parent);
                    else
                        parent = parentcontrol;
                }

                if (parent != null)
                {
                    // A copied list is iterated because removing from CommandBindings while
                    // enumerating it directly would throw.
                    var CommandsToMove = this.CommandBindings.OfType<CommandBinding>().ToList();
                    foreach (CommandBinding cmd in CommandsToMove)
                    {
                        this.CommandBindings.Remove(cmd);
                        ((BasePage)parent).CommandBindings.Add(cmd);
                    }
                    ((BasePage)parent).CheckCommandRights(true);
                }
            }
        }

        # region Commands

        private void StufeEditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = AllowEditStufen;
        }

        private void StufeEditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A TeilnahmeverlaufsStufen entity is wrapped in a new view model; anything else is
            // cast directly, so a parameter of another type throws InvalidCastException and null
            // is passed on as null.
            var sbd = ((e.Parameter is TeilnahmeverlaufsStufen) ? new TeilnehmerMassnahmedatenPageAbschnitteViewModel((TeilnahmeverlaufsStufen)e.Parameter) : (TeilnehmerMassnahmedatenPageAbschnitteViewModel)e.Parameter);
            this.EditRequired?.Invoke(sbd);
        }

        private void StufeDelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // This cast yields null when the parameter is of a different type; the result
            // is not used.
            var erg = e.Parameter as Priletra.life.Content.Personen.Teilnahme.Models.TeilnahmeAbschnittModel;
            e.CanExecute = AllowEditStufen;
        }

        private void StufeDelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var sbd = ((e.Parameter is TeilnahmeverlaufsStufen) ? new TeilnehmerMassnahmedatenPageAbschnitteViewModel((TeilnahmeverlaufsStufen)e.Parameter) : (TeilnehmerMassnahmedatenPageAbschnitteViewModel)e.Parameter);
            // Declining the confirmation leaves the entry unchanged and raises no event.
            if (Msg.Show("Stufe löschen", "Qualifizierungsstufe löschen", "Möchten Sie die gewählte Stufe <u>löschen</u>?", MsgButtons.YesNo, MsgIcons.Information) == MsgResult.Yes)
            {
                // Soft delete: the entry is flagged with the time and the current user's acronym
                // rather than removed, and nothing is saved in this method.
                sbd.DbEntry.TechDaten.Geloescht = true;
                sbd.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
                sbd.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                this.DataChanged?.Invoke();
            }
        }

        #endregion

        #region AusbildungsberufTBWC

        /// <summary>
        /// Last picker found in the template, remembered so its handler can be detached before
        /// another is attached.
        /// </summary>
        TextboxWithChoosing AusbildungsberufTBWC;

        /// <summary>
        /// Runs on each LayoutUpdated of TemplateControl and only proceeds once a content template
        /// is set and has produced a visual child.
        /// </summary>
        public void AttachAusbildungsberufHandler()
        {
            if (this.TemplateControl != null)
            {
                if (this.TemplateControl.ContentTemplate != null)
                {
                    if (VisualTreeHelper.GetChildrenCount(this.TemplateControl) > 0)
                    {
                        TextboxWithChoosing cChild;
                        try
                        {
                            // Looks up the named element in the template instance of the first
                            // child; if that child is not a ContentPresenter or the lookup throws,
                            // the attempt is dropped and repeats on the next layout pass.
                            cChild = (TextboxWithChoosing)this.TemplateControl.ContentTemplate.FindName("AusbildungsberufTBWC", (ContentPresenter)VisualTreeHelper.GetChild(this.TemplateControl, 0));
                        }
                        catch (Exception)
                        {
                            return;
                        }

                        // When the picker is gone, the old handler is removed, but the field still
                        // holds the previous instance.
                        if (cChild == null)
                        {
                            if (AusbildungsberufTBWC != null)
                                AusbildungsberufTBWC.SelectedValueHasChanged -= new TextboxWithChoosing.SelectedValueHasChangedEventHandler(BerufTextboxWithChoosing_SelectedValueHasChanged);
                        }
                        else
                        {
                            // Unsubscribing before subscribing keeps one handler even when the
                            // same picker is found again on every pass, since a new delegate with
                            // the same method and target removes the earlier one.
                            if (AusbildungsberufTBWC != null)
                                AusbildungsberufTBWC.SelectedValueHasChanged -= new TextboxWithChoosing.SelectedValueHasChangedEventHandler(BerufTextboxWithChoosing_SelectedValueHasChanged);

                            AusbildungsberufTBWC = cChild;
                            AusbildungsberufTBWC.SelectedValueHasChanged += new TextboxWithChoosing.SelectedValueHasChangedEventHandler(BerufTextboxWithChoosing_SelectedValueHasChanged);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the picker's DataContext is a TeilnahmeViewModel with MnDaten and a
        /// selected Content, which must be a SystematikTätigkeit or the cast throws.
        /// </summary>
        private void BerufTextboxWithChoosing_SelectedValueHasChanged(object sender, EventArgs e)
        {
            if (AusbildungsberufTBWC.DataContext != null)
            {
                if (AusbildungsberufTBWC.DataContext is TeilnahmeViewModel)
                {
                    var TnDaten = ((TeilnahmeViewModel)AusbildungsberufTBWC.DataContext).MnDaten;
                    if (TnDaten != null)
                    {
                        if (AusbildungsberufTBWC.Content != null)
                        {
                            string CodeNr = ((SystematikTätigkeit)AusbildungsberufTBWC.Content).CodeNr;
                            // Takes the first run of 4-5 digits, a hyphen and 3-5 digits; e.g.
                            // "123456-789" yields "23456-789" because no match can start at the
                            // first digit. Without a match, Value is an empty string, which still
                            // overwrites AghDkz.
                            TnDaten.AghDkz = System.Text.RegularExpressions.Regex.Match(CodeNr, @"[0-9]{4,5}\-[0-9]{3,5}").Value;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Adapter so the parameterless AttachAusbildungsberufHandler can serve as a LayoutUpdated handler.
        /// </summary>
        private void AttachAusbildungsberufHandler(object sender, EventArgs e)
        {
            AttachAusbildungsberufHandler();
        }

        #endregion

    }
}
