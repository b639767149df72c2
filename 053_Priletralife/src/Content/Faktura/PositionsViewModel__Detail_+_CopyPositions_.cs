/*
 * Drives the editing side of an invoice's position list. One string-keyed command enables and
 * dispatches adding, duplicating, editing, confirming, clearing and deleting positions. Starting
 * an add or edit sets EditMode, builds or picks a PositionViewModel and hands it to StartEdit,
 * which exposes it as EditedPosition and remembers the list item in OriginalEditedPosition.
 * ConfirmActPosition validates the edit, inserts it (Add) or copies it back (Edit), runs
 * Calculate, persists through SaveData and then opens a fresh Produkt add. Calculate prices each
 * Produkt or Manuell position and writes the invoice's gross and net totals. Steuerarten must be
 * loaded before a new position of a given kind can be created.
 */
namespace Priletra.life.Content.Faktura {
    public partial class PositionsViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<PositionViewModel> {

        /// <summary>
        /// List item that the current edit started from; in Edit mode ConfirmActPosition writes
        /// EditedPosition's values back into it with CopyValues.
        /// </summary>
        private PositionViewModel OriginalEditedPosition;

        public PositionsViewModel() : base() {
            PositionsCaption = "Belegpositionen";
            Steuerarten = new System.Collections.ObjectModel.ObservableCollection<data.EntityClasses.Steuerarten>();
            // Every operation shares this one command, and the string argument selects the action
            // in both switches below, so a new action needs a case in each of them.
            OperationCommand = new Raldero.Components.Commands.RelayCommand<string>(OperationCommandExecuted, OperationCommandCanExecute);
        }

        private bool OperationCommandCanExecute(string Arg) {
            // A locked invoice disables every operation, Clear included, before the argument is
            // looked at; read-only disables only the operations that change positions, so
            // EditBooking and Clear stay available.
            if (Invoice.IsLocked) { return false; }
            switch (Arg) {
                case "EditBooking":
                    return SelectedItem != null;
                case "DuplicateBooking":
                    // Duplicating requires SelectedItem to be set and exactly one selected
                    // position, so the source of the copy is unambiguous.
                    if (!Invoice.IsReadOnly && SelectedItem != null && SelectedItems.Count == 1) { return true; }
                    return false;
                case "Confirm":
                    return !Invoice.IsReadOnly;
                case "Clear":
                    return true;
                case "AddBooking":
                    return !Invoice.IsReadOnly;
                case "DeleteBooking":
                    return SelectedItems.Any() && !Invoice.IsReadOnly;
                default:
                    // Any other argument that parses as a RechnungspositionArten name means "add a
                    // position of that kind"; an argument that fails to parse disables the command
                    // instead of throwing.
                    try {
                        Raldero.Infrastructure.EnumHelper<Raldero.Types.Enums.RechnungspositionArten>.Parse(Arg);
                        return !Invoice.IsReadOnly;
                    }
                    catch (Exception) {
                        return false;
                    }
            }
        }

        private void OperationCommandExecuted(string Arg) {
            switch (Arg) {
                case "EditBooking":
                    StartEditPosition(SelectedItem);
                    break;
                case "DuplicateBooking":
                    StartAddPosition(SelectedItem);
                    break;
                case "Confirm":
                    ConfirmActPosition(); break;
                case "Clear":
                    CancelEditing(SelectedItem);
                    break;
                case "AddBooking":
                    StartAddPosition();
                    break;
                case "DeleteBooking":
                    DeletePositions(SelectedItems);
                    break;
                default:
                    try {
                        // Same parsing as in the can-execute check; an unparsable argument here
                        // surfaces as NotImplementedException rather than being ignored.
                        Raldero.Types.Enums.RechnungspositionArten PosArt = Raldero.Infrastructure.EnumHelper<Raldero.Types.Enums.RechnungspositionArten>.Parse(Arg);
                        StartAddPosition(PosArt);
                    }
                    catch (Exception) {
                        throw new NotImplementedException("Argument '" + Arg + "' is not imlemented");
                    }
                    break;
            }
        }

        /// <summary>
        /// Discards the current edit by starting a fresh Produkt add; no values are written to any
        /// list item here.
        /// </summary>
        private void CancelEditing(PositionViewModel Item) {
            StartAddPosition();
        }

        private void DeletePositions(IEnumerable<PositionViewModel> Items) {
            // Snapshots the selection first, so removing entries from Items cannot change the
            // sequence being enumerated and the count in the prompt matches what is removed.
            PositionViewModel[] DelItems = Items.ToArray();
            int ItemCount = DelItems.Length;
            // No is the default button; only an explicit Yes removes anything.
            if (Raldero.Components.Dialogs.Msg.Show("Belege", Raldero.Infrastructure.Extensions.IntegerExtensions.SelectCaseNz(ItemCount, "Belegposition löschen", "Belegpositionen löschen"), "Möchten Sie die " + Raldero.Infrastructure.Extensions.IntegerExtensions.SelectCaseNz(ItemCount, "ausgewählte Position", "{} ausgewählten Positionen") + " wirklich löschen?<br/><br/>Dieser Vorgang kann nicht rückgängig gemacht werden.", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes) {
                Log.Info($"Belegpositionen aus Beleg Id {Invoice.ID} gelöscht: " + string.Join(", ", DelItems.Select(x => x.ID)));
                // Removal only touches the in-memory list; SaveData later flags stored rows that
                // are no longer in Items as deleted.
                foreach (PositionViewModel Item in DelItems) {
                    base.Items.Remove(Item);
                }
                // The remaining positions are renumbered and totals recomputed, e.g. deleting
                // number 2 of 1, 2, 3 leaves 1, 2.
                RecalcPositionNo();
                Calculate();
            }
        }

        /// <summary>
        /// Rewrites Reihenfolge as 1..n in the current order of Items, e.g. values 4, 7, 9 become
        /// 1, 2, 3.
        /// </summary>
        internal void RecalcOrder() {
            int NewSort = 1;
            foreach (PositionViewModel Item in Items) {
                Item.Reihenfolge = NewSort;
                NewSort++;
            }
        }

        /// <summary>
        /// Numbers only positions whose kind is not in Options.PosistionsartenOhnePosNr, counting
        /// from 1 in list order; positions of excluded kinds keep whatever PositionsNr they had.
        /// With three items where only the middle one's kind is excluded, the others get 1 and 2
        /// and NextPositionNo becomes 3.
        /// </summary>
        internal void RecalcPositionNo() {
            int NewUnique = 1;
            foreach (PositionViewModel Item in Items.Where(x => !Options.PosistionsartenOhnePosNr.Contains(x.Art))) {
                Item.PositionsNr = NewUnique;
                NewUnique++;
            }
            Options.NextPositionNo = NewUnique;
        }

        private void ConfirmActPosition() {
            PositionEditViewModel Active = EditedPosition;
            // Tenant-required fields are checked only for Produkt and Manuell positions; other types
            // skip validation entirely.
            if (Active.Art == Raldero.Types.Enums.RechnungspositionArten.Produkt || Active.Art == Raldero.Types.Enums.RechnungspositionArten.Manuell) {
                // Each failed check shows a warning and returns before the cursor is changed,
                // leaving the edit open and nothing saved.
                if (App.ClientDbSettings.CashRechnungKontoZwang) {
                    if (!Active.Konto.HasValue) {
                        Raldero.Components.Dialogs.Msg.Show("Fehlende Angaben", "Buchungskonto fehlt", "Dieser Mandant verwendet den Zwang zur Eingabe eines Buchungskontos.<br/>Füllen Sie das Feld \"Konto\", bevor Sie fortfahren.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
                        return;
                    }
                }
                if (App.ClientDbSettings.CashRechnungKostZwang && string.IsNullOrEmpty(Active.Kostenstelle)) {
                    Raldero.Components.Dialogs.Msg.Show("Fehlende Angaben", "Kostenstelle fehlt", "Dieser Mandant verwendet den Zwang zur Eingabe der Kostenstelle.<br/>Füllen Sie das Feld \"Kostenstelle\", bevor Sie fortfahren.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
                    return;
                }
                if (App.ClientDbSettings.CashRechnungMwStZwang) {
                    if (!Active.SteuerartID.HasValue) {
                        Raldero.Components.Dialogs.Msg.Show("Fehlende Angaben", "MwSt fehlt", "Dieser Mandant verwendet den Zwang zur Eingabe der Mehrwertsteuer.<br/>Füllen Sie das Feld \"MwSt\", bevor Sie fortfahren.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
                        return;
                    }
                }
            }

            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // For Produkt and Manuell the rate MwSt is looked up from the selected SteuerartID,
            // and Single throws if that ID is not in the loaded Steuerarten; every other kind
            // carries no tax at all.
            if (Active.Art == Raldero.Types.Enums.RechnungspositionArten.Produkt || Active.Art == Raldero.Types.Enums.RechnungspositionArten.Manuell) {
                if (Active.SteuerartID != null) {
                    Active.MwSt = Steuerarten.Where(x => x.ID == Active.SteuerartID).Select(x => x.Satz).Single();
                }
            } else {
                Active.SteuerartID = null;
                Active.MwSt = null;
            }

            // In Add mode the edited object itself goes into Items and the mode switches to Edit,
            // so if saving fails and the user confirms again, the object is updated instead of
            // being inserted a second time.
            if (EditMode == EditModes.Add) {
                AddPosition(EditedPosition);
                EditMode = EditModes.Edit;
            } else {
                // In Edit mode the values are written onto the list item the edit started from,
                // and numbering is recomputed because the kind, and with it whether the position
                // gets a number, may have changed.
                CopyValues(OriginalEditedPosition, EditedPosition);
                RecalcPositionNo();
            }
            Calculate();

            // On success a fresh Produkt add starts; on failure the current edit stays open.
            if (SaveData(null)) {
                Log.Info($"Position saved as Id {EditedPosition.ID}.");
                StartAddPosition();
            }
            else {
                Log.Warn("Error save position.");
            }

            // Refreshed whatever the save outcome, since a confirmed position may have set or
            // cleared KontextArt.
            UpdateHasContextPositions();

            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Copies the editable fields of SourceItem onto TargetItem; ID and OriginalItem are not
        /// touched, so the target keeps its identity for SaveData's update-or-insert decision.
        /// </summary>
        private void CopyValues(PositionViewModel TargetItem, PositionViewModel SourceItem) {
            TargetItem.Art = SourceItem.Art;
            TargetItem.Anzahl = SourceItem.Anzahl;
            TargetItem.Bezeichnung = SourceItem.Bezeichnung;
            TargetItem.Buchungsschlüssel = SourceItem.Buchungsschlüssel;
            TargetItem.Einheit = SourceItem.Einheit;
            TargetItem.Einzelpreis = SourceItem.Einzelpreis;
            TargetItem.KontextArt = SourceItem.KontextArt;
            TargetItem.KontextId = SourceItem.KontextId;
            TargetItem.Konto = SourceItem.Konto;
            TargetItem.Kostenstelle = SourceItem.Kostenstelle;
            TargetItem.MwSt = SourceItem.MwSt;
            TargetItem.PositionsNr = SourceItem.PositionsNr;
            TargetItem.Positionstext = SourceItem.Positionstext;
            TargetItem.Preis = SourceItem.Preis;
            TargetItem.ProduktID = SourceItem.ProduktID;
            TargetItem.Rabatt = SourceItem.Rabatt;
            TargetItem.RechnungID = SourceItem.RechnungID;
            TargetItem.Reihenfolge = SourceItem.Reihenfolge;
            TargetItem.SteuerartID = SourceItem.SteuerartID;
            TargetItem.TechDaten = SourceItem.TechDaten;
        }

        internal void Calculate() {
            // The loaded tax types become SimpleVAT entries for the manager; a non-zero rate is
            // shown as a percentage, e.g. 0.19 gives "MwSt. 19.0%" (N1 in the current culture),
            // while a zero rate shows its Kuerzel.
            var Satze = Steuerarten.Select(p => new Managers.SimpleVAT() { Satz = p.Satz, AnzeigeKürzel = p.Satz != 0 ? $"MwSt. {(p.Satz * 100):N1}%" : p.Kuerzel, Kürzel = p.Kuerzel, MwStArt = p.ID }).ToList();

            decimal Total = 0;
            decimal TotalTaxless = 0;
            decimal TotalVat = 0;
            Raldero.Types.Enums.Kalkulationsmodi Mode = Invoice.Kalkulationsmodus;
            bool IsNet = Mode == Raldero.Types.Enums.Kalkulationsmodi.Netto;
            bool IsGross = Mode == Raldero.Types.Enums.Kalkulationsmodi.Brutto;

            // Only Produkt and Manuell positions not flagged deleted are priced and passed on;
            // other kinds contribute nothing to the totals.
            var PosValid = Items.Where(x => (x.Art is Raldero.Types.Enums.RechnungspositionArten.Produkt || x.Art is Raldero.Types.Enums.RechnungspositionArten.Manuell) && !x.TechDaten.Geloescht).ToArray();
            foreach (var Pos in PosValid) {
                // Missing quantity, tax or unit price count as zero and a missing discount means
                // none; Rabatt and MwSt are fractions, as the 1 - discount and 1 + tax factors
                // show.
                decimal PosQuantity = (decimal)(Pos.Anzahl ?? 0);
                decimal PosDiscount = (decimal)(Pos.Rabatt ?? 0);
                decimal PosTax = (decimal)(Pos.MwSt ?? 0);
                decimal PosUnitPrice = Pos.Einzelpreis ?? decimal.Zero;

                // Both prices start from quantity × unit price × (1 - discount), rounded. In Netto
                // mode that is the net and the gross adds tax; in Brutto mode it is the gross and
                // the net removes tax; any other mode divides for net and multiplies for gross.
                // Netto example: 2 × 10 × 0.9 = 18, net 18, gross 18 × 1.19 = 21.42, Preis 18. In
                // Brutto mode the same inputs keep gross 18 and net 18 / 1.19 ≈ 15.126 before
                // RoundFinancial. Preis takes the net only in Netto mode.
                decimal NetPricePerPosition = ((PosQuantity * PosUnitPrice * (decimal.One - PosDiscount)).RoundFinancial() / (IsNet ? decimal.One : decimal.One + PosTax)).RoundFinancial();
                decimal GrossPricePerPosition = ((PosQuantity * PosUnitPrice * (decimal.One - PosDiscount)).RoundFinancial() * (IsGross ? decimal.One : decimal.One + PosTax)).RoundFinancial();
                Pos.Preis = IsNet ? NetPricePerPosition : GrossPricePerPosition;

                // A position that has not been saved yet gets a new entity for this invoice, so
                // CalculatePositions below receives an entity for every priced position.
                if (Pos.OriginalItem == null) {
                    Pos.OriginalItem = new data.EntityClasses.Rechnungspositionen() { RechnungID = Invoice.ID };
                }
                Pos.AcceptValues();
            }

            // The totals come back through the ref arguments; gross and net are then written onto
            // the invoice.
            Managers.InvoiceManager.Instance.CalculatePositions(Mode, PosValid.Select(x => x.OriginalItem).ToArray(), Satze, ref Total, ref TotalTaxless, ref TotalVat);

            Invoice.GesamtbetragBrutto = Total;
            Invoice.GesamtbetragNetto = TotalTaxless;
        }

        private void StartAddPosition() {
            StartAddPosition(Raldero.Types.Enums.RechnungspositionArten.Produkt);
        }

        private void StartAddPosition(Raldero.Types.Enums.RechnungspositionArten PosArt) {
            Log.Info($"Start add position from type {PosArt}.");
            // EditMode is set before StartEdit, so EditModeChanged has already updated the caption
            // when EditedPosition changes.
            EditMode = EditModes.Add;
            StartEdit(CreatePosition(PosArt));
        }

        /// <summary>
        /// Duplicates SourcePos through CreatePosition(PositionViewModel); the copy only reaches
        /// Items when it is confirmed.
        /// </summary>
        private void StartAddPosition(PositionViewModel SourcePos) {
            Log.Info($"Start duplicate position from type {SourcePos.Art}. Id {SourcePos.ID}");
            EditMode = EditModes.Add;
            StartEdit(CreatePosition(SourcePos));
        }

        private PositionViewModel CreatePosition(Raldero.Types.Enums.RechnungspositionArten PosArt) {
            // The default tax is the first Steuerart with Funktion 1, else the first one at all;
            // with an empty Steuerarten list this is null and the initializer below throws, so tax
            // types must be loaded first.
            data.EntityClasses.Steuerarten MostlyUsedMwST = Steuerarten.FirstOrDefault(x => x.Funktion == 1) ?? Steuerarten.FirstOrDefault();
            // PositionsNr is nullable, so Max ignores nulls and yields null when no item is
            // numbered, giving 1; e.g. existing numbers 1, 2 and one null give NextPositionNo 3.
            int? MaxPositionsNo = Items.Max(x => x.PositionsNr);
            Options.NextPositionNo = (MaxPositionsNo ?? 0) + 1;
            // Kinds listed in PosistionsartenOhnePosNr get no PositionsNr; Reihenfolge goes one
            // past the current maximum, and the Any check gives 1 for an empty list.
            var Pos = new PositionViewModel() {
                RechnungID = Invoice.ID,
                Art = PosArt,
                SteuerartID = MostlyUsedMwST.ID,
                MwSt = MostlyUsedMwST.Satz,
                Kostenstelle = App.ClientDbSettings.CashRechnungKostStandard,
                PositionsNr = Options.PosistionsartenOhnePosNr.Contains(PosArt) ? null : Options.NextPositionNo,
                Reihenfolge = Items.Any() ? Items.Max(x => x.Reihenfolge) + 1 : 1
            };
            return Pos;
        }

        /// <summary>
        /// Uses the same numbering and ordering as the kind-based overload, but the content fields
        /// come from SourcePos; ID, OriginalItem and TechDaten are not taken over.
        /// </summary>
        private PositionViewModel CreatePosition(PositionViewModel SourcePos) {
            int? MaxPositionsNo = Items.Max(x => x.PositionsNr);
            Options.NextPositionNo = (MaxPositionsNo ?? 0) + 1;
            var Pos = new PositionViewModel() {
                RechnungID = Invoice.ID,
                Art = SourcePos.Art,
                SteuerartID = SourcePos.SteuerartID,
                MwSt = SourcePos.MwSt,
                Kostenstelle = SourcePos.Kostenstelle,
                PositionsNr = Options.PosistionsartenOhnePosNr.Contains(SourcePos.Art) ? null : Options.NextPositionNo,
                Reihenfolge = Items.Any() ? Items.Max(x => x.Reihenfolge) + 1 : 1,

                Anzahl = SourcePos.Anzahl,
                Bezeichnung = SourcePos.Bezeichnung,
                Buchungsschlüssel = SourcePos.Buchungsschlüssel,
                Einheit = SourcePos.Einheit,
                Einzelpreis = SourcePos.Einzelpreis,
                KontextArt = SourcePos.KontextArt,
                KontextDisplayValue = SourcePos.KontextDisplayValue,
                KontextId = SourcePos.KontextId,
                Konto = SourcePos.Konto,
                Positionstext = SourcePos.Positionstext,
                Preis = SourcePos.Preis,
                ProduktID = SourcePos.ProduktID,
                Rabatt = SourcePos.Rabatt
            };
            return Pos;
        }

        private void StartEditPosition(PositionViewModel Item) {
            EditMode = EditModes.Edit;
            StartEdit(Item);
        }

        private void StartEdit(PositionViewModel Item) {
            Log.Info($"Start edit position No. {Item.Reihenfolge} with Id {Item.ID}.");
            // EditedPosition is the PositionEditViewModel form of Item, while
            // OriginalEditedPosition keeps the list item itself for CopyValues in Edit mode.
            EditedPosition = Item.As<PositionEditViewModel, PositionViewModel>();
            OriginalEditedPosition = Item;

            SetEditFocus();
        }

        private void SetEditFocus() {
            // Toggled rather than set to true, so each call changes the value even when the flag
            // was already true.
            HasEditFocus = !HasEditFocus;
        }

    }
}
