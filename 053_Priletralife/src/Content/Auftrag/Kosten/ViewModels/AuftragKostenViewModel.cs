/*
 * Edits the cost lines of one order. AuftragKostenItemViewModel mirrors one AufträgeKosten entity
 * field by field: ReadValues loads it and resets change tracking, and WriteValues writes it back;
 * Gesamtbetrag is kept equal to Betrag times Anzahl. The abstract generic AuftragKostenViewModel
 * holds a list of these items and runs add, edit, duplicate and delete through one string command.
 * Edit dialogs repeat until OK or Cancel, and new items join the list only on OK. Deleting marks
 * TechDaten as deleted and re-filters, so the items stay in the list, while subclasses supply new
 * items and dialog view models.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Kosten.ViewModels
{
    /// <summary>
    /// Each property is stored through GetValue/SetValue under its own name, which the change
    /// tracker uses for AcceptValues and RestoreOriginalValues.
    /// </summary>
    public class AuftragKostenItemViewModel : SingleDbDataItemViewModel<AufträgeKosten>
    {
        public AuftragKostenItemViewModel()
        {
        }

        public AuftragKostenItemViewModel(AufträgeKosten dbItem) : base(dbItem)
        {
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int AuftraegeId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? AbschnittId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int LfdNr
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public DateTime Datum
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public string? Buchungstext
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        public string? Bemerkungen
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        public double Betrag
        {
            get => GetValue<double>();
            // Changing Betrag or Anzahl recomputes Gesamtbetrag. For example, Betrag 12.5 with
            // Anzahl 4 gives 50.
            set => SetValue(value, OnBetragChanged);
        }

        void OnBetragChanged()
        {
            CalcGesamtbetrag();
        }

        public double Anzahl
        {
            get => GetValue<double>();
            set => SetValue(value, OnAnzahlChanged);
        }

        void OnAnzahlChanged()
        {
            CalcGesamtbetrag();
        }

        /// <summary>
        /// During ReadValues, Betrag is set before Anzahl, so the first result uses the old Anzahl.
        /// Setting Anzahl then corrects it.
        /// </summary>
        void CalcGesamtbetrag()
        {
            Gesamtbetrag = Betrag * Anzahl;
        }

        /// <summary>
        /// Derived only: ReadValues never reads it and WriteValues never writes it to the entity.
        /// </summary>
        public double Gesamtbetrag
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public int DebitorId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? KontoId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int? SteuerartId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }


        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        public override bool SupportsTechDaten => true;


        /// <summary>
        /// A null entity leaves all values unchanged. ResetChangeTracker runs last, so the freshly
        /// loaded values become the unchanged baseline.
        /// </summary>
        public override void ReadValues(AufträgeKosten Item)
        {
            if (Item == null)
            {
                return;
            }

            Id = Item.ID;
            AuftraegeId = Item.AuftraegeID;
            AbschnittId = Item.AbschnittID;
            LfdNr = Item.LfdNr;
            Datum = Item.Datum;
            Buchungstext = Item.Buchungstext;
            Bemerkungen = Item.Bemerkungen;
            Betrag = Item.Betrag;
            Anzahl = Item.Anzahl;
            DebitorId = Item.DebitorID;
            KontoId = Item.KontoID;
            SteuerartId = Item.SteuerartID;

            // A new TechDatenType is created on each read and then filled from the entity's
            // TechDaten.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);

            ResetChangeTracker();
        }



        /// <summary>
        /// Each field passes the view-model value, the current entity value and a setter to
        /// WriteValue. Item must not be null, since its properties are read directly.
        /// </summary>
        public override void WriteValues(AufträgeKosten Item)
        {
            WriteValue(Id, Item.ID, v => Item.ID = v);
            WriteValue(AuftraegeId, Item.AuftraegeID, v => Item.AuftraegeID = v);
            WriteValue(AbschnittId, Item.AbschnittID, v => Item.AbschnittID = v);
            WriteValue(LfdNr, Item.LfdNr, v => Item.LfdNr = v);
            WriteValue(Datum, Item.Datum, v => Item.Datum = v);
            WriteValue(Buchungstext, Item.Buchungstext, v => Item.Buchungstext = v);
            WriteValue(Bemerkungen, Item.Bemerkungen, v => Item.Bemerkungen = v);
            WriteValue(Betrag, Item.Betrag, v => Item.Betrag = v);
            WriteValue(Anzahl, Item.Anzahl, v => Item.Anzahl = v);
            WriteValue(DebitorId, Item.DebitorID, v => Item.DebitorID = v);
            WriteValue(KontoId, Item.KontoID, v => Item.KontoID = v);
            WriteValue(SteuerartId, Item.SteuerartID, v => Item.SteuerartID = v);

            WriteTechDaten(Item.TechDaten, TechDaten);
        }
    }



    /// <summary>
    /// Subclasses pick the item type and must supply CreateNewItem and CreateEditViewModel. Texts,
    /// dialog service name and dialog hooks can be overridden.
    /// </summary>
    public abstract class AuftragKostenViewModel<TItem> : ListDataItemsViewModel<TItem> where TItem : AuftragKostenItemViewModel
    {
        protected AuftragKostenViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        /// <summary>
        /// Calls this() so ActionCommand exists. Items holds one item per entity, in order, made by
        /// itemFactory.
        /// </summary>
        protected AuftragKostenViewModel(IEnumerable<AufträgeKosten> originalItems,
                                            Func<AufträgeKosten, TItem> itemFactory,
                                            int auftragId, int debitorId) : this()
        {
            AuftragId = auftragId;
            DebitorId = debitorId;
            Items = new ObservableCollection<TItem>(originalItems.Select(itemFactory));
        }

        public override bool FilterPredicate(TItem data)
        {
            // Hides soft-deleted rows, so items deleted by StartDelete vanish from the view once
            // ApplyFilter runs.
            return !data.TechDaten.Geloescht;
        }

        protected int AuftragId { get; }
        protected int DebitorId { get; }

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// EDIT and COPY need a current item. DELETE accepts a multi-selection or a single current
        /// item.
        /// </summary>
        protected virtual bool ActionCommandCanExecute(string parameter)
        {
            return parameter switch
            {
                "ADD" => true,
                "EDIT" => SelectedItem is not null,
                "COPY" => SelectedItem is not null,
                "DELETE" => SelectedItems.Any() || SelectedItem is not null,
                _ => false,
            };
        }


        protected virtual void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "ADD":
                    StartAddByDialog();
                    break;
                case "EDIT":
                    StartEditByDialog(SelectedItem);
                    break;
                case "COPY":
                    StartDuplicateByDialog(SelectedItem);
                    break;
                case "DELETE":
                    StartDelete();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }


        // ----- Anpassbare Texte -----

        protected virtual string ItemDisplayNameSingular => "Eintrag";

        protected virtual string ItemDisplayNamePlural => "Einträge";

        protected virtual string AddDialogTitle => $"{ItemDisplayNameSingular} hinzufügen";

        protected virtual string EditDialogTitle => $"{ItemDisplayNameSingular} bearbeiten";

        protected virtual string DuplicateDialogTitle => $"{ItemDisplayNameSingular} duplizieren";


        /// <summary>
        /// The Id values MessageResult.OK and MessageResult.Cancel are the cases StartEditDialog
        /// switches on.
        /// </summary>
        protected readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        protected readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };


        protected virtual string DialogServiceName => "EditDialog";

        protected abstract TItem CreateNewItem();

        protected abstract object CreateEditViewModel(TItem item);

        /// <summary>
        /// Copies public instance properties except Id and TechDaten, so the duplicate keeps its
        /// own tech data. If CreateNewItem left TechDaten null, a fresh one is created.
        /// </summary>
        protected virtual void CopyItem(TItem source, TItem target)
        {
            source.CopyProperties(
                target,
                p => p.Name != nameof(AuftragKostenItemViewModel.Id) && p.Name != nameof(AuftragKostenItemViewModel.TechDaten),
                BindingFlags.Instance | BindingFlags.Public
            );
            target.TechDaten ??= new TechDatenType();
        }

        /// <summary>
        /// Commits the dialog's edits as the item's new baseline.
        /// </summary>
        protected virtual void AfterDialogConfirmed(TItem item, bool isAdding)
        {
            item.AcceptValues();
        }

        /// <summary>
        /// A cancelled edit rolls back to the original values. A cancelled add needs nothing,
        /// because the item was never put into Items.
        /// </summary>
        protected virtual void OnDialogCanceled(TItem item, bool isAdding)
        {
            if (!isAdding)
                item.RestoreOriginalValues();
        }

        protected virtual void StartAddByDialog()
        {
            var newItem = CreateNewItem();
            StartEditDialog(AddDialogTitle, newItem, isAdding: true);
        }

        protected virtual void StartEditByDialog(TItem item)
        {
            if (item is null)
                return;

            StartEditDialog(EditDialogTitle, item, isAdding: false);
        }

        /// <summary>
        /// A duplicate is a new item prefilled from the template, so it goes through the add path.
        /// </summary>
        protected virtual void StartDuplicateByDialog(TItem template)
        {
            if (template is null)
                return;

            var newItem = CreateNewItem();
            CopyItem(template, newItem);

            StartEditDialog(DuplicateDialogTitle, newItem, isAdding: true);
        }

        protected virtual void StartEditDialog(string title, TItem item, bool isAdding)
        {
            // Any result other than OK or Cancel shows the dialog again, with a fresh dialog view
            // model but the same item, whose edits are kept.
            while (true)
            {
                var dialogService = GetDialogService(DialogServiceName);
                var vm = CreateEditViewModel(item);

                switch ((MessageResult)dialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], title, vm).Id)
                {
                    case MessageResult.OK:
                        // New items are appended only here, before AfterDialogConfirmed accepts
                        // their values.
                        if (isAdding)
                            Items.Add(item);

                        AfterDialogConfirmed(item, isAdding);
                        return;
                    case MessageResult.Cancel:
                        OnDialogCanceled(item, isAdding);
                        return;
                }
            }
        }

        protected virtual void StartDelete()
        {
            // A multi-selection wins over the single SelectedItem.
            var selectedItems = SelectedItems.Any() ? SelectedItems.ToList() : [SelectedItem];

            // For three selected items with the default texts, this gives "Einträge löschen" and
            // "Sollen die 3 ausgewählten Einträge wirklich gelöscht werden?".
            string caption = selectedItems.Count == 1 ? $"{ItemDisplayNameSingular} löschen" : $"{ItemDisplayNamePlural} löschen";
            string message = selectedItems.Count == 1 ? $"Soll der ausgewählte {ItemDisplayNameSingular} wirklich gelöscht werden?" : $"Sollen die {selectedItems.Count} ausgewählten {ItemDisplayNamePlural} wirklich gelöscht werden?";

            if (Msg.Show("Sonderausgaben",
                    caption, message, MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes)
                return;

            // Soft delete: items stay in Items with their TechDaten flagged, and ApplyFilter then
            // hides them through FilterPredicate.
            foreach (var item in selectedItems)
            {
                item.TechDaten.DeletedNow();
            }

            ApplyFilter();
        }

        /// <summary>
        /// Does nothing; the items come in through the constructor.
        /// </summary>
        public override void LoadData(LoadEventMessage? data)
        {
        }

        public override bool LoadDataRequested(LoadEventMessage? data)
        {
            return true;
        }

        /// <summary>
        /// Both save members report success without persisting anything here.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage? data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage? data)
        {
            return true;
        }

    }
}
