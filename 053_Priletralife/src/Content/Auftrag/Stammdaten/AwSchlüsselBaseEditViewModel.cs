/*
 * Edit view model for a single attendance-key record. ReadValues copies each entity field into the
 * base class's named value store, the properties read and write that store, and WriteValues copies
 * back only the fields whose values differ. The "ConfigureStats" command opens a dialog for
 * statistic sums, reloads the parent list's sums when they changed, and takes over the chosen sum
 * as SummeId. Parent, set from outside, decides which list gets reloaded and which colours
 * UsedColors collects. IstFkSchlüssel is derived from five flags, and each change of Reihenfolge
 * calls the subclass's SaveAsync.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Media;
using Raldero.Components.ViewModels;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Orga.IxraLix.ViewModels.Items;
using Priletra.life.Content.IxraLix.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Pages.Finanzen.Reisekosten;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public abstract class AwSchlüsselBaseEditViewModel<T> : SingleDbDataItemViewModel<T> where T : Anwesenheitsschluessel
    {
        public AwSchlüsselBaseEditViewModel(T DbItem) : base(DbItem)
        {
            // The can-execute check always returns true, so the command stays enabled and every
            // argument reaches ActionCommandExecuted.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }
        #region Commands

        public RelayCommand<string> ActionCommand { get; }

        private bool ActionCommandCanExecute(string? Arg)
        {
            return true;
        }

        /// <summary>
        /// The string argument selects the action; only "ConfigureStats" is handled, and any other
        /// value, including null, does nothing.
        /// </summary>
        private void ActionCommandExecuted(string? Arg)
        {
            if (Arg == "ConfigureStats")
            {
                // Only global admins or support users get past this check; anyone else sees the
                // message and the dialog is never opened.
                if(!IdentityManager.User.IsGlobalAdmin && !IdentityManager.User.IsSeltaniaSupport)
                {
                    Msg.Show("Auftragskonfiguration", "Fehlende Berechtigung",
                        "Sie können die Summen-Konfiguration nicht aufrufen, weil Ihr Berechtigungen hierfür nicht ausreichen." +
                        "<br/><br/>Diese Einstellung kann nur von einem globalen Administrator vorgenommen werden.");
                    return;
                }
                (bool changed, int? selectedItemId) = StartConfigureStatsByDialog();
                // Sums are reloaded only when the dialog reports changes, and only for the two
                // known parent list types; with any other parent, or a null one, nothing is
                // reloaded.
                if (changed)
                {
                    switch (Parent)
                    {
                        case AwSchlüsselMnListViewModel am:
                            am.Summen.LoadData(null);
                            break;

                        case AwSchlüsselClientListViewModel ab:
                            ab.Summen.LoadData(null);
                            break;
                    }
                }
                // The selected sum is adopted even when nothing changed, and a cancelled dialog
                // returns null, so the current SummeId is kept in that case.
                if(selectedItemId.HasValue)
                    SummeId = selectedItemId;
            }

        }
        #endregion

        /// <summary>
        /// Returns whether the sum list was changed and the Id of the sum selected in it, or
        /// (false, null) when the dialog is cancelled.
        /// </summary>
        private (bool changed, int? selectedItemId) StartConfigureStatsByDialog()
        {
            var service = GetDialogService("ConfigStatsDialog");

            // Each pass builds and loads a new sum list, so a repeated dialog never shows state
            // left from the pass before.
            while (true)
            {
                var awListe = new AwSummeListViewModel();
                awListe.LoadData(null);
                if (service.ShowDialog(MessageButton.OK, "Statistik-Summen konfigurieren", awListe) == MessageResult.Cancel)
                {
                    return (false, null);
                }

                try
                {
                    return (awListe.HasChanges, awListe.SelectedItem?.Id);
                }
                catch (Exception ex)
                {
                    var result = Msg.Show("Auftragsmanager", "Fehler beim Speichern", "Beim Speichern Ihrer Änderungen trat folgender Fehler auf:" +
                        "<br/><br/>" + ex.Message + "<br/><br/>" + $"Wie möchten Sie fortfahren?", MsgButtons.UseCustomButtons, MsgIcons.Error, MsgResult.Cancel, ex);
                    // Any answer other than Cancel to the error message gives up with (false,
                    // null); Cancel loops back and shows the dialog again.
                    if (result != MsgResult.Cancel)
                    {
                        return (false, null);
                    }
                }
            }

        }

        /// <summary>
        /// Set by whoever creates this view model; the command's reload and UsedColors check its
        /// runtime type, and a null value makes both skip their parent-specific work.
        /// </summary>
        public NavigationAwareDataViewModelBase Parent { get; set; }

        /// <summary>
        /// Passes through the display arrays held by EmawData; this class does not copy or filter
        /// them.
        /// </summary>
        public string[] EmawNamen
        {
            get
            {
                return EmawData.AnwesenheitenDisplay;
            }
        }

        public string[] EmawPlanNamen
        {
            get
            {
                return EmawData.AnwesenheitenPlanDisplay;
            }
        }


        /// <summary>
        /// Gathers the background and foreground colours of every item in the parent list and
        /// removes duplicates. For example, two items coloured A on B and B on A yield just A and
        /// B. When the parent is null or of another type, the result is empty.
        /// </summary>
        public IEnumerable<Color> UsedColors
        {
            get
            {
                IEnumerable<Color> additional;
                
                if (Parent is AwSchlüsselMnListViewModel am)
                {
                    additional =
                        am.Items.Select(x => ColorHelper.ColorFromHex(x.FarbeHintergrund))
                        .Concat(am.Items.Select(x => ColorHelper.ColorFromHex(x.FarbeVordergrund)));
                }
                else if (Parent is AwSchlüsselClientListViewModel ab)
                {
                    additional = ab.Items.Select(x => ColorHelper.ColorFromHex(x.FarbeHintergrund))
                        .Concat(ab.Items.Select(x => ColorHelper.ColorFromHex(x.FarbeVordergrund)));
                }
                else
                {
                    additional = Array.Empty<Color>();
                }
                // ToArray evaluates the query once, so each read of the property parses the hex
                // strings afresh and returns a separate array.
                return additional.Distinct().ToArray();
            }
        }

        /// <summary>
        /// Ruft die Bezeichnung auf.
        /// </summary>
        public string Bezeichnung
        {
            get { return GetValue<string>("Bezeichnung"); }
            set { SetValue(value, "Bezeichnung"); }
        }

        /// <summary>
        /// Ruft die Eigenschaften auf.
        /// </summary>
        public string Eigenschaften
        {
            get { return GetValue<string>("Eigenschaften"); }
            set { SetValue(value, "Eigenschaften"); }
        }
        public string EmawName
        {
            get { return GetValue<string>("EmawName"); }
            set { SetValue(value, "EmawName"); }
        }
        public string EmawNamePlanung
        {
            get { return GetValue<string>("EmawNamePlanung"); }
            set { SetValue(value, "EmawNamePlanung"); }
        }

        /// <summary>
        /// Ruft die Farbe Hintergrund auf.
        /// </summary>
        public string FarbeHintergrund
        {
            get { return GetValue<string>("FarbeHintergrund"); }
            set { SetValue(value, "FarbeHintergrund"); }
        }

        /// <summary>
        /// Ruft die Farbe Vordergrund auf.
        /// </summary>
        public string FarbeVordergrund
        {
            get { return GetValue<string>("FarbeVordergrund"); }
            set { SetValue(value, "FarbeVordergrund"); }
        }

        /// <summary>
        /// Ruft die ID auf.
        /// </summary>
        public Int32 ID
        {
            get { return GetValue<Int32>("ID"); }
            set { SetValue(value, "ID"); }
        }

        /// <summary>
        /// Ruft die Ist Emaw Relevant auf.
        /// </summary>
        public Boolean IstEmawRelevant
        {
            get { return GetValue<Boolean>("IstEmawRelevant"); }
            set { SetValue(value, "IstEmawRelevant"); }
        }

        /// <summary>
        /// Ruft die Ist Fk Entschuldigt auf.
        /// </summary>
        public Boolean IstFkEntschuldigt
        {
            get { return GetValue<Boolean>("IstFkEntschuldigt"); }
            set { SetValue(value, "IstFkEntschuldigt"); }
        }

        /// <summary>
        /// Ruft die Ist Fk Krank auf.
        /// </summary>
        public Boolean IstFkKrank
        {
            get { return GetValue<Boolean>("IstFkKrank"); }
            set { SetValue(value, "IstFkKrank"); }
        }

        /// <summary>
        /// Ruft die Ist Fk Sonstige auf.
        /// </summary>
        public Boolean IstFkSonstige
        {
            get { return GetValue<Boolean>("IstFkSonstige"); }
            set { SetValue(value, "IstFkSonstige"); }
        }

        /// <summary>
        /// Ruft die Ist Fk Unentschuldigt auf.
        /// </summary>
        public Boolean IstFkUnentschuldigt
        {
            get { return GetValue<Boolean>("IstFkUnentschuldigt"); }
            set { SetValue(value, "IstFkUnentschuldigt"); }
        }

        /// <summary>
        /// Ruft die Ist Fk Urlaub auf.
        /// </summary>
        public Boolean IstFkUrlaub
        {
            get { return GetValue<Boolean>("IstFkUrlaub"); }
            set { SetValue(value, "IstFkUrlaub"); }
        }

        public Boolean IstPlanung
        {
            get { return GetValue<Boolean>("IstPlanung"); }
            set { SetValue(value, "IstPlanung"); }
        }

        /// <summary>
        /// Ruft die Reihenfolge auf.
        /// </summary>
        public Int32 Reihenfolge
        {
            get { return GetValue<Int32>("Reihenfolge"); }
            // Unlike the other setters, this one passes OnReihenfolgeChanged to SetValue, so
            // changing the order leads to a save.
            set { SetValue(value, OnReihenfolgeChanged, "Reihenfolge"); }
        }
        /// <summary>
        /// The task from SaveAsync is not awaited, so the setter returns before saving has finished
        /// and any error from the task is not seen here.
        /// </summary>
        private void OnReihenfolgeChanged()
        {
            SaveAsync();
        }

        /// <summary>
        /// Ruft die Statistik Summe auf.
        /// </summary>
        public Int32? SummeId
        {
            get { return GetValue<Int32?>("SummeId"); }
            set { SetValue(value, "SummeId"); }
        }

        /// <summary>
        /// Ruft das Symbol auf.
        /// </summary>
        public String Symbol
        {
            get { return GetValue<String>("Symbol"); }
            set { SetValue(value, "Symbol"); }
        }

        /// <summary>
        /// Read, it is true as soon as any one of the five Fk flags is set; it has no stored value
        /// of its own.
        /// </summary>
        public bool IstFkSchlüssel
        {
            get
            {
                return IstFkKrank || IstFkEntschuldigt || IstFkUrlaub || IstFkUnentschuldigt || IstFkSonstige;
            }
            set
            {
                // The comparison uses the derived value from before any flag changes, so the
                // travel-cost page is marked for reload only when the value really flips.
                if(value != IstFkSchlüssel)
                    BasePage.MustReload(typeof(ReisekostenBearbeitenPage));


                // Setting true chooses one flag from the subclass's key type: AUB-type keys set
                // Krank, vacation keys set Urlaub, and everything else sets Sonstige. Flags that
                // are already set stay set, so if Unentschuldigt is on and the key is an AUB key,
                // Krank is turned on as well.
                if (value)
                {
                    switch (this)
                    {
                        case AwSchlüsselMnEditViewModel am:
                            if (am.IstAubFolgeSchlüssel || am.IstAubKindkrankSchlüssel || am.IstAubSchlüssel)
                                IstFkKrank = true;
                            else if (am.IstUrlaubSchlüssel)
                                IstFkUrlaub = true;
                            else
                                IstFkSonstige = true;
                            break;

                        case AwSchlüsselClientEditViewModel ab:
                            if (ab.IstAubFolgeSchlüssel || ab.IstAubKindkrankSchlüssel || ab.IstAubSchlüssel)
                                IstFkKrank = true;
                            else if (ab.IstUrlaubSchlüssel)
                                IstFkUrlaub = true;
                            else
                                IstFkSonstige = true;
                            break;


                        default:
                            IstFkSonstige = true;
                            break;
                    }
                }
                else
                {
                    // Setting false clears all five flags, so the derived getter then returns
                    // false.
                    IstFkSonstige = false;
                    IstFkUrlaub = false;
                    IstFkKrank = false;
                    IstFkUnentschuldigt = false;
                    IstFkEntschuldigt = false;
                }
                // Raised by hand because the property has no entry in the value store, and
                // changing the individual flags does not notify under this name.
                Changed("IstFkSchlüssel");
            }
        }

        /// <summary>
        /// Implemented by subclasses. The Reihenfolge callback is the only caller in this class.
        /// </summary>
        public abstract Task<object> SaveAsync();

        /// <summary>
        /// Loads every field into the store through SetValue without callbacks, so a Reihenfolge
        /// that is only read in does not start a save. Note that the entity's SummenID becomes the
        /// SummeId entry.
        /// </summary>
        public override void ReadValues(T Item)
        {
            // A null item throws right away, before any value is copied.
            if (Item == null) throw new ArgumentNullException();

            SetValue(Item.Bezeichnung, "Bezeichnung");
            SetValue(Item.Eigenschaften, "Eigenschaften");
            SetValue(Item.emawName, "EmawName");
            SetValue(Item.emawNamePlanung, "EmawNamePlanung");
            SetValue(Item.FarbeHintergrund, "FarbeHintergrund");
            SetValue(Item.FarbeVordergrund, "FarbeVordergrund");
            SetValue(Item.ID, "ID");
            SetValue(Item.IstEmawRelevant, "IstEmawRelevant");
            SetValue(Item.IstFkEntschuldigt, "IstFkEntschuldigt");
            SetValue(Item.IstFkKrank, "IstFkKrank");
            SetValue(Item.IstFkSonstige, "IstFkSonstige");
            SetValue(Item.IstFkUnentschuldigt, "IstFkUnentschuldigt");
            SetValue(Item.IstFkUrlaub, "IstFkUrlaub");
            SetValue(Item.IstPlanung, "IstPlanung");
            SetValue(Item.Reihenfolge, "Reihenfolge");
            SetValue(Item.SummenID, "SummeId");
            SetValue(Item.Symbol, "Symbol");
        }

        /// <summary>
        /// Each field is assigned only when object.Equals finds a difference, so fields that
        /// already match are left untouched. ID is read in but never written back, so the entity
        /// keeps its own key.
        /// </summary>
        public override void WriteValues(T Item)
        {
            if (Item == null) throw new ArgumentNullException();

            if (!object.Equals(Item.Bezeichnung, Bezeichnung))
                Item.Bezeichnung = Bezeichnung;
            if (!object.Equals(Item.Eigenschaften, Eigenschaften))
                Item.Eigenschaften = Eigenschaften;
            if (!object.Equals(Item.emawName, EmawName))
                Item.emawName = EmawName;
            if (!object.Equals(Item.emawNamePlanung, EmawNamePlanung))
                Item.emawNamePlanung = EmawNamePlanung;
            if (!object.Equals(Item.FarbeHintergrund, FarbeHintergrund))
                Item.FarbeHintergrund = FarbeHintergrund;
            if (!object.Equals(Item.FarbeVordergrund, FarbeVordergrund))
                Item.FarbeVordergrund = FarbeVordergrund;
            if (!object.Equals(Item.IstEmawRelevant, IstEmawRelevant))
                Item.IstEmawRelevant = IstEmawRelevant;
            if (!object.Equals(Item.IstFkEntschuldigt, IstFkEntschuldigt))
                Item.IstFkEntschuldigt = IstFkEntschuldigt;
            if (!object.Equals(Item.IstFkKrank, IstFkKrank))
                Item.IstFkKrank = IstFkKrank;
            if (!object.Equals(Item.IstFkSonstige, IstFkSonstige))
                Item.IstFkSonstige = IstFkSonstige;
            if (!object.Equals(Item.IstFkUnentschuldigt, IstFkUnentschuldigt))
                Item.IstFkUnentschuldigt = IstFkUnentschuldigt;
            if (!object.Equals(Item.IstFkUrlaub, IstFkUrlaub))
                Item.IstFkUrlaub = IstFkUrlaub;
            if (!object.Equals(Item.IstPlanung, IstPlanung))
                Item.IstPlanung = IstPlanung;
            if (!object.Equals(Item.Reihenfolge, Reihenfolge))
                Item.Reihenfolge = Reihenfolge;
            // Both sides are nullable ints, so null against null counts as equal, and null against
            // a number counts as a change.
            if (!object.Equals(Item.SummenID, SummeId))
                Item.SummenID = SummeId;
            if (!object.Equals(Item.Symbol, Symbol))
                Item.Symbol = Symbol;
        }

        /// <summary>
        /// Overridden to false, so the base class is told this view model has no technical data.
        /// </summary>
        public override bool SupportsTechDaten => false;

    }
}
