/*
 * Runs the product catalogue page. It lists the current client's product groups and products, and
 * routed commands on the action menu let the user add, edit, delete and move them. A background
 * load clears the view model, fills groups and the fiscal year step by step, then applies the
 * products and restores the selected group. The edit and move dialogs write their changes into the
 * shared context db and persist them through SavePage; deletions only set TechDaten flags. When
 * shown modally, the page hands back the selected product.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.Internal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using seltania.controlsWPF;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enums.Core;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using Priletra.life.Services;
using Priletra.life.Services.Contracts;
using Priletra.life.Services.Oblicon.Core.Storage;
using Priletra.life.Services.Oblicon.Core.Storage.Interfaces;
using Priletra.life.Util;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using PriletraDocuments;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Raldero.Components.Dialogs.Msg;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ProduktePage.xaml
    /// </summary>
    public partial class ProduktePage : BasePage
    {
        /// <summary>
        /// Routed commands that the action menu binds to; each one is handled by the matching
        /// Executed and CanExecute pair below. The group commands and the move command carry a key
        /// followed by two pipe-separated texts, while the add, edit and delete product commands
        /// carry only the key.
        /// </summary>
        public static RoutedCommand AddPGCommand = new RoutedCommand("Produktgruppe_ADD|Gruppe hinzufügen|Ermöglicht es eine Produktgruppe hinzuzufügen.", typeof(ProduktePage));
        public static RoutedCommand EditPGCommand = new RoutedCommand("Produktgruppe_RENAME|Gruppe bearbeiten|Ermöglicht es eine Produktgruppe zu bearbeiten.", typeof(ProduktePage));
        public static RoutedCommand DelPGCommand = new RoutedCommand("Produktgruppe_DEL|Gruppe löschen|Ermöglicht es eine Produktgruppe zu löschen.", typeof(ProduktePage));
        public static RoutedCommand AddProdukteCommand = new RoutedCommand("Produkt_ADD", typeof(ProduktePage));
        public static RoutedCommand EditProdukteCommand = new RoutedCommand("Produkt_EDIT", typeof(ProduktePage));
        public static RoutedCommand MoveProdukteCommand = new RoutedCommand("Produkt_MOVE|Produkte verschieben|Ermöglicht es Produkte in andere Gruppen zu verschieben.", typeof(ProduktePage));
        public static RoutedCommand DeleteProdukteCommand = new RoutedCommand("Produkt_DEL", typeof(ProduktePage));
        

        /// <summary>
        /// Taken from the page resources in the constructor; every handler below dereferences it
        /// when it runs.
        /// </summary>
        private ProduktePageViewModel ViewModel;
        /// <summary>
        /// Holds the group selection across a reload. LoadDataAsyncBegin stores it before clearing
        /// the lists, and LoadDataAsyncComplete reselects that group when no group id is passed as
        /// load argument.
        /// </summary>
        private int? LastSelectedGroupId;

        #region CTor
        public ProduktePage()
        {
            
            InitializeComponent();
            // The dialog windows come from the XAML, so their events can only be wired after
            // InitializeComponent.
            EditMoveWindow.OkButtonClicked += EditMoveWindow_OkButtonClicked;
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            // Binds the XAML and this code-behind to the same view model instance.
            ViewModel = FindResource("ViewModel") as ProduktePageViewModel;
            // Registers the group edit dialog under its element name so the view model can reach
            // it.
            ViewModel.RegisterDialogService(ProduktGruppeEditDialog.Name, ProduktGruppeEditDialog);
        }

        /// <summary>
        /// Wraps the order in an AuftragViewModel so that its reference date can be applied to the
        /// product list; no second argument is given.
        /// </summary>
        public ProduktePage(data.EntityClasses.Auftraege auftrag) : this()
        {
            AuftragViewModel avm = new AuftragViewModel(auftrag, null);
            ViewModel.ApplyPredefinedReferenceDate(avm);
        }

        public ProduktePage(ISupportsProductSelection associatedObject) : this()
        {
            ViewModel.ApplyPredefinedReferenceDate(associatedObject);
        }
        #endregion

        #region Überschriebene Methoden        

        /// <summary>
        /// Applies the reference date when exactly one ISupportsProductSelection parameter is
        /// passed, and resets it otherwise. This keeps a date from an earlier visit from carrying
        /// over. No parameters, more than one, or any other type all take the reset path.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params != null && Params.Length == 1 && Params[0] is ISupportsProductSelection isps)
                ViewModel.ApplyPredefinedReferenceDate(isps);
            else
                ViewModel.ResetReferenceDate();
            base.NavigatedTo(Params);
        }


        /// <summary>
        /// Always returns Keine, whatever page name or flag is passed.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }
        /// <summary>
        /// Always returns Keine, whatever the flag.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }
        /// <summary>
        /// Adds the close entry and then one entry per command, in the order they appear in the
        /// menu.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Unterlagen514, false, IconColors.maingreen, IconColors.gray, false);
            AddMenuItem(AddPGCommand, "Produktgruppe hinzufügen", Icons.Ordner202, true, IconColors.maingreen, IconColors.gray, false);
            AddMenuItem(EditPGCommand, "Produktgruppe bearbeiten", Icons.Ordner199, false, IconColors.orange, IconColors.gray);
            AddMenuItem(DelPGCommand, "Produktgruppe löschen", Icons.Ordner207, true, IconColors.red, IconColors.gray);
            AddMenuItem(AddProdukteCommand, "Produkt hinzufügen", Icons.Unterlagen514, true, IconColors.maingreen, IconColors.gray);
            AddMenuItem(EditProdukteCommand, "Produkt bearbeiten", Icons.Unterlagen498, false, IconColors.orange, IconColors.gray);
            AddMenuItem(MoveProdukteCommand, "Produkte verschieben", Icons.Unterlagen511, false, IconColors.blue, IconColors.gray);
            AddMenuItem(DeleteProdukteCommand, "Produkt löschen", Icons.Unterlagen521, true, IconColors.red, IconColors.gray);
        }

        #endregion

        #region Commands

        #region ProduktGruppe

        private void AddPGCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes null rather than the selected group, unlike the edit command.
            ViewModel.StartAddGroup(null);

        }
        private void AddPGCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding a group needs no selection, so the command is always enabled.
            e.CanExecute = true;
        }

        private void EditPGCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartEditGroup(ViewModel.SelectedGruppe);
        }

        private void EditPGCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null-conditional covers CanExecute queries that arrive before the constructor
            // has assigned ViewModel.
            e.CanExecute = ViewModel?.SelectedGruppe != null;
        }

        private void DelPGCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A group that still holds products without the deleted flag is kept, and the user
            // only sees an information message. Products that are already soft-deleted do not
            // block the delete.
            if (db.Produkte.Where(produkt => produkt.ProduktgruppenID == ViewModel.SelectedGruppe.Id && produkt.TechDaten.Geloescht == false).Count() > 0)
            {
                Show(Strings.ProductGroup_DeleteProductGroupDialogTitle, Strings.ProductGroup_DeleteProductGroupDialogSubTile, Strings.ProductGroup_DeleteProductGroupDialogMessage, MsgButtons.OK, MsgIcons.Information);
            }
            else
            {
                // The id goes into a local so the query predicate captures a plain int.
                var pgId = ViewModel.SelectedGruppe.Id;
                // Soft delete: the group row stays and is only marked through
                // TechDaten.DeletedNow.
                db.Produktgruppen.Single(b => b.ID == pgId).TechDaten.DeletedNow();
                // The group leaves the page list only when SavePage reports success; otherwise it
                // stays visible.
                if (SavePage(false, false))
                    ViewModel.ProduktGruppen.Remove(ViewModel.SelectedGruppe);
            }
        }

        private void DelPGCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedGruppe != null;
        }

        #endregion

        #region Produkte
        private void AddProdukteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A new product starts as one version built on a fresh ZeitraumType, and its header
            // text comes from GetHeaderText.
            var gültigkeit = new ZeitraumType();
            var pv = new ProductVersion
            {
                VersionHeader = GetHeaderText(gültigkeit),
                Gültigkeit = gültigkeit,
                ProduktgruppenID = ViewModel.SelectedGruppe.Id
            };
            // The editor is built from the selected group's OrderTypeMT, the same value that
            // BeginEdit reads from the product's own group.
            var vm = new ProduktEditViewModel(ViewModel.SelectedGruppe.OrderTypeMT);
            vm.Versions.Add(pv);
            vm.SelectedVersion = pv;
            EditWindow.DataContext = vm;
            // Add mode makes the OK handler create the entity and add it to the page list.
            EditWindow.Show(EditDialogWindow.EditModes.Add);
        }

        private void AddProdukteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedGruppe != null;
        }

        private void EditProdukteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In a modal page, a double click (parameter "DBLCLICK") returns the selected product
            // instead of opening the editor. Any other trigger edits it.
            if (IsModal && e.Parameter != null && e.Parameter.ToString() == "DBLCLICK")
                ModalReturnValue = ViewModel.SelectedItem;
            else
                BeginEdit(ViewModel.SelectedItem);
        }
        /// <summary>
        /// Builds the editor's version list: the base product first, then each of its change
        /// records without the deleted flag. The last entry in the list is selected.
        /// </summary>
        private async void BeginEdit(data.EntityClasses.Produkte ProductItem)
        {
            if (ProductItem == null)
                throw new ArgumentNullException("ProductItem should not be null.");

            // Single throws if the product's group id is not among the loaded groups.
            var productGroup = ViewModel.ProduktGruppen.Single(x => x.Id == ProductItem.ProduktgruppenID);
            var VM = new ProduktEditViewModel(productGroup.OrderTypeMT);

            // A change record is replaced by its original product, loaded together with
            // ProduktÄnderungen. The editor therefore always starts from the base product and
            // shows all of its versions.
            if (ProductItem.IstÄnderung)
            {
                ProductItem = await db.Produkte.Include("ProduktÄnderungen").SingleAsync(x => x.ID == ProductItem.OriginalProduktID);
            }

            var versions = ProductItem.ProduktÄnderungen.Where(x => !x.TechDaten.Geloescht).ToArray();
            var hasVersions = versions.Any();

            VM.Versions.Add(new ProductVersion(ProductItem) { VersionHeader = GetHeaderText(ProductItem.Gültigkeit) });
            if (hasVersions)
            {
                foreach (var version in versions)
                {
                    VM.Versions.Add(new ProductVersion(version) { VersionHeader = GetHeaderText(version.Gültigkeit) });
                }
            }
            // Example: a base product with two live changes gives three versions, and the second
            // change is selected. With no changes, the base product is selected.
            VM.SelectedVersion = VM.Versions.Last();
            EditWindow.DataContext = VM;
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private string GetHeaderText(ZeitraumType Gültigkeit)
        {            
            // Example: a range with neither Von nor Bis gives "Ohne Gültigkeitsbegrenzung". If
            // either bound is set, the text is "Gültig " followed by ZeitraumType.ToString().
            if (!Gültigkeit.Von.HasValue && !Gültigkeit.Bis.HasValue)
                return "Ohne Gültigkeitsbegrenzung";
            return $"Gültig {Gültigkeit.ToString()}";
        }

        private void EditProdukteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void MoveProdukteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Without a parameter, this opens the move dialog with the first group preset as
            // target. The products are reassigned in EditMoveWindow_OkButtonClicked.
            if (e.Parameter == null)
            {
                ViewModel.SelectedZielGruppe = ViewModel.ProduktGruppen.FirstOrDefault();
                EditMoveWindow.Show(EditDialogWindow.EditModes.Edit);
            }
            else
            {
                // With any non-null parameter, this copies each non-deleted group of the current
                // client, together with its non-deleted products, to every other non-deleted
                // client.
                var groups = db.Produktgruppen.Where(d => d.MandantenID == IdentityManager.ClientId && d.TechDaten.Geloescht == false).ToArray();
                // Example: 3 groups and 2 other clients produce 6 new groups, each holding copies
                // of its source group's products.
                foreach (var mandantenId in db.Mandanten.Where(d => d.ID != IdentityManager.ClientId && d.TechDaten.Geloescht == false).Select(d => d.ID).ToArray())
                {
                    foreach (data.EntityClasses.Produktgruppen Grp in groups)
                    {
                        var newGroup = new data.EntityClasses.Produktgruppen()
                        {
                            Bezeichnung = Grp.Bezeichnung,
                            MandantenID = mandantenId
                        };

                        foreach (data.EntityClasses.Produkte product in db.Produkte.Where(d => d.ProduktgruppenID == Grp.ID && d.TechDaten.Geloescht == false).ToArray())
                        {
                            // Only the fields listed here are copied; validity and change records
                            // are not.
                            var newProduct = new data.EntityClasses.Produkte()
                            {
                                Beschreibung = product.Beschreibung,
                                Bezeichnung = product.Bezeichnung,
                                Erlöskonto = product.Erlöskonto,
                                Kostenkonto = product.Kostenkonto,
                                Kostenstelle = product.Kostenstelle,
                                Kostentraeger = product.Kostentraeger,
                                Kurzbezeichnung = product.Kurzbezeichnung,
                                ProduktNr = product.ProduktNr
                                
                            };
                            newGroup.Produkte.Add(newProduct);
                        }
                        db.Produktgruppen.Add(newGroup);
                    }
                }
                // All copies are written in one save, and the page lists are not reloaded here.
                SavePage(false, false);
            }
        }

        private void MoveProdukteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while at least one product is selected.
            e.CanExecute = (ViewModel != null) && ViewModel.SelectedItems.Any();
        }

        private void DeleteProdukteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Soft delete after a yes/no confirmation. The product and each of its change records
            // get the deleted flag, the current time and the acting user's acronym.
            if (Show(Strings.Product_DeleteDialogTitle, Strings.Product_DeleteDialogSubTitle, Strings.Product_DeleteDialogMessage, MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                var tdt = ViewModel.SelectedItem.TechDaten;
                tdt.Geloescht = true;
                tdt.GeloeschtDatum = DateTime.Now;
                tdt.GeloeschtUser = MainModule.ActUser.Acronym;
                foreach (var änderung in ViewModel.SelectedItem.ProduktÄnderungen)
                {
                    änderung.TechDaten.Geloescht = true;
                    änderung.TechDaten.GeloeschtDatum = DateTime.Now;
                    änderung.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                // The product leaves the page list only when SavePage reports success.
                if (SavePage(false, false))
                    ViewModel.RemoveProdukt(ViewModel.SelectedItem);
            }
        }

        private void DeleteProdukteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }
        #endregion

        #endregion

        #region Events
        private void EditMoveWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // Reassigns each selected product to the target group in the context; nothing is
            // stored until SavePage.
            foreach (var produkt in ViewModel.SelectedItems.ToArray())
                produkt.ProduktgruppenID = ViewModel.SelectedZielGruppe.Id;
            if (SavePage(false, false))
            {
                // Raises a change notification for ProdukteFiltered so that bindings on the
                // filtered list read it again.
                ViewModel.Changed("ProdukteFiltered");
                // If the save fails, the dialog stays open and the reassigned group ids remain
                // pending in the context.
                EditMoveWindow.Close();
            }
        }

        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            var prod = ViewModel.SelectedItem;
            // Cancelling an edit rolls the selected product back in the context. In add mode
            // nothing has been added to the context yet, so there is nothing to reject.
            if (e.EditMode == EditDialogWindow.EditModes.Edit)
                db.RejectChanges(prod);
            ViewModel.SelectedItem = null;
        }

        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            var isAdd = e.EditMode == EditDialogWindow.EditModes.Add;
            var VM = EditWindow.DataContext as ProduktEditViewModel;
            // Writes every version. Versions without an OriginalItem become new Produkte rows, and
            // the others overwrite their existing entity.
            foreach (var version in VM.Versions)
            {
                var prod = version.OriginalItem;
                if (prod == null)
                {
                    prod = new data.EntityClasses.Produkte();
                    db.Produkte.Add(prod);
                }
                version.WriteValues(prod);
                // In add mode only the first version written is added to the page list and, in a
                // modal page, selected. isAdd is cleared so later versions are not listed.
                if (isAdd)
                {
                    isAdd = false;
                    ViewModel.AddProdukt(prod);
                    if (IsModal)
                        ViewModel.SelectedItem = prod;
                }
            }
            // if the original product is null then the version was not created, so we don't need to delete it from the original product
            foreach (var version in VM.VersionsToDelete.Where(x => x.OriginalItem != null))
            {
                // Removed versions that already exist write their values back to their own
                // entities as well.
                version.WriteValues(version.OriginalItem);
            }
            // This save goes through SaveData, so errors show the retry dialog.
            SavePage(false, false);
            // The dialog closes whatever the save result.
            EditWindow.Close();
            // Modal callers receive the selection before it is cleared on the next line.
            if (IsModal)
                ModalReturnValue = ViewModel.SelectedItem;
            ViewModel.SelectedItem = null;
        }
        #endregion

        #region Überschriebene Methoden
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Runs before the background load. The group id is stored before the lists are
            // emptied, because clearing them loses the selection.
            ViewModel.SetBusy("Produktgruppen und Produkte werden abgerufen...");
            LastSelectedGroupId = ViewModel.SelectedGruppe?.Id;
            ViewModel.ProduktGruppen.Clear();
            ViewModel.Produkte.Clear();
            return true;
        }
        /// <summary>
        /// Reports the product groups and the current fiscal year; the products come as the result.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The context is renewed on every load, and the query runs while holding dbLock, as
            // SaveChanges does in SaveData.
            RenewContext(worker);
            using (dbLock.EnterScope())
                return ProduktePageViewModel.LoadProdukte(db, worker, IdentityManager.ClientId, DateTime.Today);
        }
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Partial results arrive one object at a time. Groups become ProduktGruppeViewModel
            // entries, a fiscal year sets WirtschaftsjahrID, and any other object is ignored.
            if (PartialLoadedData is data.EntityClasses.Produktgruppen prg)
                ViewModel.ProduktGruppen.Add(new ProduktGruppeViewModel(prg));
            else if (PartialLoadedData is data.EntityClasses.Wirtschaftsjahre wj)
                ViewModel.WirtschaftsjahrID = wj.ID;
        }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Abort and Ignore clear the busy state and end loading. Retry returns false to load
            // again. Any other answer ends loading.
            if (Exception != null)
            {
                switch (Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Abort:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        ViewModel.ClearBusy();
                        return true;
                }
            }
            // The load result is cast to a Produkte array, so any other type throws here.
            ViewModel.ApplyProducts((data.EntityClasses.Produkte[])LoadedData);
            // An explicit group id passed as load argument takes precedence over the stored one.
            // If no loaded group matches, FirstOrDefault sets the selection to null.
            if (Argument != null)
                ViewModel.SelectedGruppe = ViewModel.ProduktGruppen.FirstOrDefault(x => x.Id == (int)Argument);
            else if (LastSelectedGroupId.HasValue)
                ViewModel.SelectedGruppe = ViewModel.ProduktGruppen.FirstOrDefault(x => x.Id == LastSelectedGroupId.Value);
            ViewModel.ClearBusy();
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats until the save succeeds or the user picks Ignore or Abort. With Cancel set,
            // SaveChanges is skipped and true is returned. Ignore returns true without the changes
            // being stored. Retry, and any answer not handled in the switch, runs the loop again.
            while (true)
            {
                ViewModel.SetBusy("Daten werden gespeichert...");
                try
                {
                    if (!Cancel)
                    {
                        using (dbLock.EnterScope())
                        {
                            db.SaveChanges();
                        }
                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception Exception)
                {
                    // Busy state is cleared before the dialog so the page does not appear busy
                    // while the user decides.
                    ViewModel.ClearBusy();
                    switch (Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, Exception))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Retry:
                            break;
                        case MsgResult.Abort:
                            return false;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
            // Prints the currently filtered products, each paired with the cost centre whose
            // KostNr equals the product's Kostenstelle.
            var p = new EntityDataProvider.NavigationProperties("Produkte")
            {
                "Kostenstelle",
                "Produkt"
            };

            var produkteMitKostenstellen = new List<ProdukteMitKostenstellen>();
            foreach (var prod in ViewModel.ProdukteFiltered)
            {
                var TempProdukt = prod;
                produkteMitKostenstellen.Add(new ProdukteMitKostenstellen()
                {
                    Produkt = TempProdukt,
                    Kostenstelle = db.Kostenstellen.Where(e => e.KostNr == TempProdukt.Kostenstelle).SingleOrDefault()
                }); ;
            }
            
            // No extra report data is supplied; the dictionary stays empty.
            var dataDict = new Dictionary<string, object>();

            base.Print(Raldero.Types.Enums.PrintDocument.VProdukteListe, produkteMitKostenstellen, p, dataDict,Preview, Design);
        }

        /// <summary>
        /// Modal result: the currently selected product, which may be null.
        /// </summary>
        public override object GetReturnValue()
        {
            return ViewModel.SelectedItem;
        }

        /// <summary>
        /// Row type for the report, pairing a product with the cost centre looked up for it.
        /// </summary>
        private class ProdukteMitKostenstellen
        {
            public data.EntityClasses.Produkte Produkt { get; set; }
            public data.EntityClasses.Kostenstellen Kostenstelle { get; set; }
        }

        #endregion
    }
}
