/*
 * Holds one task of a Zielvereinbarung as an AufgabeContent value (text, result, status) and
 * persists it through the nested AtomicAufgaben, whose queries are keyed by an AufgabenID built
 * from the row's IDs. The row's commands add, reposition or remove sibling rows in the parent
 * ZvAufgabenTableRow and change the status. Each property setter replaces the whole value and
 * starts a save. Events from AtomicAufgaben flow back into the row: the first insert copies the
 * new ID onto the row, and a delete removes the row from its parent unless it is the last one.
 * Content that is entirely blank counts as equal to null, so saving it deletes the stored entry
 * instead.
 */
using seltania.controlsWPF;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Data.AtomicDBValues;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Priletra.life.Managers.Data.AtomicDBValues.AtomicDBTableZielvereinbarungenAufgaben;
using System.Windows.Input;
using Expression=System.Linq.Expressions.Expression;
using AttributeFunctions = Raldero.Infrastructure.EnumHelper;
using Raldero.Types;
using DevExpress.Xpf.Bars;
using Priletra.life.data;
using System.Windows.Documents;
using Raldero.Components.Dialogs;
using System.Security;
using System.Resources;
using System.Windows.Media.Animation;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using Priletra.life.Components;
using Raldero.Tokens.TokenModel;

#nullable enable

namespace Priletra.life.Ziele
{
    public class ZvAufgabenRow : ZvDbRow<ZvAufgabenRow.AufgabeContent>
    {
        /// <summary>
        /// Ausfuehrender is stored in the key as the int value of Art; a null AufgabeID makes the
        /// atomic value insert a new record on its first save.
        /// </summary>
        public ZvAufgabenRow(string Header, Zielvereinbarung ParentZv, int? AufgabeID, int? BasiskompetenzID,
            int? AlternativeKompetenzId, AufgabenArten Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100) : base(
            Header, ParentZv, AtomicAufgaben.CreateAtomicValue(new AufgabenID()
            {
                ID = AufgabeID,
                ZielVereinbarungsID = ParentZv.ID,
                BasiskompetenzID = BasiskompetenzID,
                AlternativeID = AlternativeKompetenzId,
                Ausfuehrender = (int)Art,
            }), SharedSizeGroup, MinHeight, MaxHeight)
        {
            // Commands are built before the ID fields are assigned; they only need Page, which the
            // base constructor has already set.
            InitializeCommands();

            ID = AufgabeID;

            this.BasiskompetenzID = BasiskompetenzID;
            AlternativeID = AlternativeKompetenzId;
            Ausfuehrender = Art;

            // A row without an ID has nothing stored yet; this is the only case that clears
            // FirstLoad.
            if (AufgabeID == null)
            {
                FirstLoad = false;
            }

            AtomicAufgaben atomicAufgaben = (AtomicAufgaben)AtomicValue;

            // Saved copies the database ID back onto the row after the first insert, and Deleted
            // takes the row out of its parent table.
            atomicAufgaben.AufgabeSaved += Saved;
            atomicAufgaben.AufgabeDeleted += Deleted;
        }

        /// <summary>
        /// A row whose task was read with its text, result and status: these seed the value, so it
        /// is not loaded again.
        /// </summary>
        public ZvAufgabenRow(string Header, Zielvereinbarung ParentZv, int? AufgabeID, int? BasiskompetenzID,
            int? AlternativeKompetenzId, AufgabenArten Art, string? Aufgabe, string? Ergebnis, int? Status,
            string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
            : this(Header, ParentZv, AufgabeID, BasiskompetenzID, AlternativeKompetenzId, Art, SharedSizeGroup, MinHeight, MaxHeight)
        {
            // Seeding the value here means the constructor's caller has already read the content.
            InitValue(new AufgabeContent { Aufgabe = Aufgabe, Ergebnis = Ergebnis, Status = Status });
        }

        public ICommand AddDelCommand { get; set; }
        public ICommand AddCommand { get; set; }

        public ICommand ChangeStatusCommand { get; set; }

        private void InitializeCommands()
        {
            // Without a Page the three commands stay unassigned.
            if (Page == null!) return;
            // Runs only when the right manager allows the task action menu command for this row's
            // page.
            AddDelCommand = new ConditionCommand(AddDelAufgabeItem).AddCondition(new BooleanCondition<ZvAufgabenRow>(this,
            (x, param) => MainModule.RightManager()
                .AllowCommand(x.Page, ZielvereinbarungListBox.AufgabenActionMenuCommand)));

            // Enumerables and UI elements pass through unchanged, and anything else, including
            // null, becomes "ADD". An object[] passes through because it is an
            // IEnumerable<object>, so it reaches the array case in AddDelAufgabeItem.
            AddCommand = new ConditionCommand(Parameter =>
            {
                AddDelCommand.Execute(
                    Parameter switch
                    {
                        IEnumerable<object> EnumParameter => EnumParameter,
                        FrameworkElement UiElement => UiElement,
                        _ => "ADD"
                    });
            });

            // A UI element opens or toggles its menu; any other parameter is converted to a status
            // number. A status can only be set once the task has text: for a blank task with
            // Status 2, the command resets Status to 0, and when Status is already 0 it shows the
            // hint instead.
            ChangeStatusCommand = new ConditionCommand(Parameter =>
            {
                switch (Parameter)
                {
                    case FrameworkElement UiElement:
                        HandleUiElementClick(UiElement);
                        break;
                    default:
                        if (!string.IsNullOrWhiteSpace(Aufgabe))
                            Status = Convert.ToInt32(Parameter);
                        else if (Status > 0)
                            Status = 0;
                        else
                            Msg.Show("Hinweis", "Aufgabentext fehlt", "Um den Status der Aufgabe ändern zu können, muss zuvor eine Aufgabe formuliert werden. Geben Sie in das Textfeld die Aufgabe ein und ändern Sie anschließend ggfs. den Status");
                        break;
                }
            }).AddCondition(new BooleanCondition<ZvAufgabenRow>(this, (x, param) => MainModule.RightManager().AllowCommand(x.Page, ZielvereinbarungListBox.AufgabenStatusMenuCommand)));
        }

        /// <summary>
        /// Toggles the DevExpress context menu attached to the element. If the element has no menu,
        /// the element's parent must be a Grid, and the cast throws otherwise; focus then goes to
        /// the task item view among that Grid's children.
        /// </summary>
        private void HandleUiElementClick(FrameworkElement UiElement)
        {
            IPopupControl contextMenu = BarManager.GetDXContextMenu(UiElement);
            if (contextMenu == null)
            {
                Grid uiElementParent = (Grid)UiElement.Parent!;
                UIElementCollection children = uiElementParent.Children;
                List<ZielAufgabeItemView> itemViews = children.OfType<ZielAufgabeItemView>().ToList();
                // No item view means nothing is focused, and two or more make SingleOrDefault
                // throw.
                ZielAufgabeItemView? targetView = itemViews.SingleOrDefault();
                if (targetView != null)
                {
                    ZielAufgabeItemView zielAufgabeItemView = targetView;
                    if (!zielAufgabeItemView.IsFocused)
                    {
                        zielAufgabeItemView.Focus();
                    }
                }
            }
            else
            {
                if (contextMenu.IsPopupOpen)
                {
                    contextMenu.ClosePopup();
                }
                else
                {
                    contextMenu.PlacementTarget = UiElement;
                    contextMenu.ShowPopup(UiElement);
                }
            }
        }

        /// <summary>
        /// Dispatches on the parameter: "ADD" or a UI element inserts an empty row, an object array
        /// inserts a row with text at an offset, null does nothing, and every other value removes
        /// this row.
        /// </summary>
        private void AddDelAufgabeItem(object Parameter)
        {
            ZvAufgabenTableRow aufgabenTableRow = (ZvAufgabenTableRow)ParentRow!;
            switch (Parameter)
            {
                case "ADD" or FrameworkElement:
                    // AddSubItem appends the new row at the end, so it is then moved to just below
                    // this row. With this row at index 1 and four rows after the add, the row
                    // moves from index 3 to 2.
                    aufgabenTableRow.AddSubItem();

                    if (aufgabenTableRow.SubItems.LastOrDefault() != null)
                    {
                        aufgabenTableRow.SubItems.Move(
                            aufgabenTableRow.SubItems.Count - 1,
                            aufgabenTableRow.SubItems.IndexOf(this) + 1
                        );
                    }

                    if (Parameter is FrameworkElement UiElement)
                    {
                        HandleUiElementClick(UiElement);
                    }
                    break;
                // Element 1 supplies the text and element 2 the offset below this row; missing
                // elements yield null text and offset 0, because Convert.ToInt32(null) is 0. With
                // this row at index 0 and offset 2, the new row ends at index 3.
                case object?[] objects:
                    {
                        string? aufgabe = objects.ElementAtOrDefault(1)?.ToString();

                        int index = Convert.ToInt32(objects.ElementAtOrDefault(2));

                        aufgabenTableRow.AddSubItem();

                        if (aufgabenTableRow.SubItems.LastOrDefault() is { } last)
                        {
                            // Setting the text through the property also starts the new row's
                            // delayed save.
                            last.Aufgabe = aufgabe;

                            aufgabenTableRow.SubItems.Move(
                                aufgabenTableRow.SubItems.Count - 1,
                                aufgabenTableRow.SubItems.IndexOf(this) + 1 + index
                            );
                        }
                        break;
                    }
                case null:
                    // Do nothing
                    break;
                // Any other value, for example a string other than "ADD", removes this row from
                // the parent table.
                default:
                    aufgabenTableRow.RemoveSubItem(this);
                    break;
            }
        }

        /// <summary>
        /// Keeps at least one row in the table: the last remaining row stays even after its entry
        /// is deleted. The removal is queued on the application dispatcher rather than made inside
        /// the event handler.
        /// </summary>
        private void Deleted(object? sender, EventArgs e)
        {
            if (((ZvAufgabenTableRow)ParentRow!).SubItems.Count > 1)
            {
                App.Dispatcher.BeginInvoke(() => ((ZvAufgabenTableRow)ParentRow!).SubItems.Remove(this));
            }
        }

        private void Saved(object? sender, EventArgs e)
        {
            // After the first insert the atomic value carries the database ID, and the row mirrors
            // it.
            ID = ((AtomicAufgaben?)AtomicValue)?.ID;
        }

        #region AataProperties
        /// <summary>
        /// Each setter builds a new AufgabeContent that copies the other two fields, so Value is
        /// replaced and never mutated. Text and result edits start DelayedSave, whereas Status
        /// saves immediately.
        /// </summary>
        public string? Aufgabe
        {
            get => Value?.Aufgabe;
            set
            {
                Value = new AufgabeContent()
                {
                    Aufgabe = value,
                    Ergebnis = Value?.Ergebnis,
                    Status = Value?.Status,
                };
                DelayedSave.Start();
                Changed(nameof(Aufgabe));
            }
        }
        public string? Ergebnis
        {
            get => Value?.Ergebnis;
            set
            {
                Value = new AufgabeContent()
                {
                    Aufgabe = Value?.Aufgabe,
                    Ergebnis = value,
                    Status = Value?.Status,
                };
                DelayedSave.Start();
                Changed(nameof(Ergebnis));
            }
        }
        public int Status
        {
            // A missing value or a null status reads as 0.
            get => Value?.Status ?? default;

            set
            {
                Value = new AufgabeContent()
                {
                    Aufgabe = Value?.Aufgabe,
                    Ergebnis = Value?.Ergebnis,
                    Status = value,
                };

                SaveAsync();
                Changed(nameof(Status));
                // The icon depends on the status, so its binding is refreshed along with it.
                Changed(nameof(StatusIconTemplate));
            }
        }
        #endregion

        /// <summary>
        /// Only statuses 0 to 4 have an icon, and any other value throws when the binding reads
        /// this property.
        /// </summary>
        public DataTemplate StatusIconTemplate => Status switch
        {
            0 => Listings.Icons["button-help"].Item2,
            1 => Listings.Icons["button-ok"].Item2,
            2 => Listings.Icons["button-on-off-orange"].Item2,
            3 => Listings.Icons["button-cancel"].Item2,
            4 => Listings.Icons["button-remove-gray"].Item2,
            _ => throw new ArgumentOutOfRangeException()
        };

        protected override void SaveIntern()
        {
            // Value.Equals(null) is true for blank content, so text "  ", a null result and status
            // 0 delete the stored entry rather than saving an empty record.
            if (Value == null || Value.Equals(null))
            {
                using QlDataContext QlDataContext = ConnectionManager.NewDataContext();
                AtomicValue?.DeleteEntry(QlDataContext, MainModule.ActUser?.Acronym);
            }
            else
            {
                base.SaveIntern();
            }
        }

        public override string TokenFieldName => "Aufgaben";

        public override DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            // Uses the name from the DisplayAuftragstypAttribute whose Auftragstyp matches the
            // page's associated order type, and falls back to the enum name. Two matching
            // attributes make SingleOrDefault throw.
            string zuständigkeit =
                AttributeFunctions.GetAttributes<DisplayAuftragstypAttribute>(Ausfuehrender)
                    .SingleOrDefault(y => y.Auftragstyp == Zv._pageViewModel.AssociatedAuftragTypMT)?.Name ??
                Ausfuehrender.ToString();
            return this.createToken<TokenBase>(new ZvAufgabeToken(Tokenizer)
            {
                Art = new EnumToken<AufgabenArten>(Ausfuehrender),
                Zuständigkeit = new TextToken(zuständigkeit),
                Aufgabe = new TextToken(Aufgabe),
                Status = new EnumToken<AufgabenStatus>(Status)
            });
        }

        protected override void LoadIntern()
        {
            // If a value was present before the reload and is gone afterwards, the stored entry
            // has disappeared, so the same handling as a delete event runs.
            bool wasSaved = Value != null;
            base.LoadIntern();
            if (wasSaved && Value == null)
            {
                Deleted(AtomicValue, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The parent's zero-items and non-zero-items visibilities can depend on this row's
        /// content, so they are re-raised as well.
        /// </summary>
        protected override void ValueChanged()
        {
            Changed(nameof(Aufgabe));
            Changed(nameof(Ergebnis));
            Changed(nameof(Status));
            if (ParentRow is ZvAufgabenTableRow tableRow)
            {
                tableRow.RaisePropertiesChanged(nameof(ZvAufgabenTableRow.ZeroItemsVisibility), nameof(ZvAufgabenTableRow.NonZeroItemsVisibility));
            }

            base.ValueChanged();
        }

        /// <summary>
        /// Task content compared by meaning rather than by reference: null and whitespace strings
        /// count as equal, and a null status counts as 0.
        /// </summary>
        public class AufgabeContent
        {
            public string? Aufgabe { get; set; }
            public string? Ergebnis { get; set; }
            public int? Status { get; set; }

            /// <summary>
            /// An instance also equals null when it is blank. For example, {Aufgabe " ", Status
            /// null} equals {Aufgabe null, Status 0} and equals null, while "a" and "A" differ
            /// because the comparison is ordinal.
            /// </summary>
            public override bool Equals(object? obj)
            {
                return (obj == null && string.IsNullOrWhiteSpace(Aufgabe) && string.IsNullOrWhiteSpace(Ergebnis) && (Status ?? 0) == 0) ||
                       (obj is AufgabeContent that &&
                        (string.IsNullOrWhiteSpace(that.Aufgabe) && string.IsNullOrWhiteSpace(Aufgabe) || (!string.IsNullOrWhiteSpace(that.Aufgabe) && !string.IsNullOrWhiteSpace(Aufgabe)) && string.CompareOrdinal(that.Aufgabe, Aufgabe) == 0) &&
                        (string.IsNullOrWhiteSpace(that.Ergebnis) && string.IsNullOrWhiteSpace(Ergebnis) || (!string.IsNullOrWhiteSpace(that.Ergebnis) && !string.IsNullOrWhiteSpace(Ergebnis)) && string.CompareOrdinal(that.Ergebnis, Ergebnis) == 0) &&
                        (that.Status ?? default) == (Status ?? default));
            }

            public override int GetHashCode()
            {
                // Applies the same normalization as Equals, so contents that compare equal also
                // hash equally.
                return HashCode.Combine(string.IsNullOrWhiteSpace(Aufgabe) ? null : Aufgabe,
                    string.IsNullOrWhiteSpace(Ergebnis) ? null : Ergebnis, Status ?? default);
            }

            public override string ToString()
            {
                return
                    $"Aufgabe: {Aufgabe}\r\nStatus: {((AufgabenStatus)(Status ?? 0)).GetEnumDescription(true)}";
            }
        }

        public class AtomicAufgaben : AtomicDBValue<AufgabeContent, AufgabeContent>
        {
            /// <summary>
            /// The record key; its ID is filled in once the first insert returns.
            /// </summary>
            private AufgabenID UniqueValue;

            /// <summary>
            /// Both converters turn null into an empty AufgabeContent.
            /// </summary>
            protected AtomicAufgaben() : base(x => x ?? new AufgabeContent(), x => x ?? new AufgabeContent())
            {
            }

            public static AtomicAufgaben CreateAtomicValue(AufgabenID UniqueValue)
            {
                // UniqueValue must be set before SetQueries, because the queries are built from
                // it.
                return new AtomicAufgaben()
                {
                    UniqueValue = UniqueValue
                }.SetQueries();
            }

            private AtomicAufgaben SetQueries()
            {
                if (UniqueValue.ID == null)
                {
                    SaveAsNew = true;
                }

                // Each builder receives the parameter placeholders joined by the record separator,
                // in the order GetParameter returns them: Aufgabe, Status, Ergebnis. Rows flagged
                // TechDatenGeloescht read back as null text, status 0 and null result.
                return CreateQuerys<AufgabenID, AtomicAufgaben>(AtomicDBTable.ZielvereinbarungenAufgaben, UniqueValue,
                    "[Aufgabe], [Status], [Ergebnis]", x =>
                    {
                        string[] strings = x.Split('\u001E');
                        return $"{strings[0]}, {strings[1]}, {strings[2]}";
                    },
                    $"CASE WHEN [TechDatenGeloescht] = 0 THEN [Aufgabe] ELSE NULL END AS [Aufgabe], CASE WHEN [TechDatenGeloescht] = 0 THEN [Status] ELSE 0 END AS [Status], CASE WHEN [TechDatenGeloescht] = 0 THEN [Ergebnis] ELSE NULL END AS [Ergebnis]", x =>
                    {
                        string[] strings = x.Split('\u001E');
                        // The update clears the deletion flag, so saving content to a flagged row
                        // makes it live again.
                        return $"[TechDatenGeloescht] = 0, [Aufgabe] = {strings[0]}, [Status] = {strings[1]}, [Ergebnis] = {strings[2]}";
                    }, x =>
                    {
                        // Matches the stored row when each column equals its parameter. A null or
                        // flagged column counts as equal to a null parameter, and for Status also
                        // to a parameter of 0, mirroring AufgabeContent.Equals.
                        string[] strings = x.Split('\u001E');
                        return
                            // -> Aufgabe
                            "((([Aufgabe] IS NULL OR [TechDatenGeloescht] = 1) AND " +
                            $"{strings[0]} IS NULL) OR " +
                            $"(NOT [Aufgabe] IS NULL AND NOT {strings[0]} IS NULL AND " +
                            $"[Aufgabe] = {strings[0]})) AND " +
                            // -> Status
                            "((([Status] IS NULL OR [Status] = 0 OR [TechDatenGeloescht] = 1) AND " +
                            $"({strings[1]} IS NULL OR {strings[1]} = 0)) OR " +
                            $"(NOT [Status] IS NULL AND NOT {strings[1]} IS NULL AND " +
                            $"[Status] = {strings[1]})) AND " +
                            // -> Ergebnis
                            "((([Ergebnis] IS NULL OR [TechDatenGeloescht] = 1) AND " +
                            $"{strings[2]} IS NULL) OR " +
                            $"(NOT [Ergebnis] IS NULL AND NOT {strings[2]} IS NULL AND " +
                            $"[Ergebnis] = {strings[2]}))";
                    });
            }

            protected override void SavedAsNew(decimal id)
            {
                // The returned decimal ID is rounded to int, and the queries are rebuilt so later
                // saves use the new key.
                UniqueValue.ID = (int)Math.Round(id);
                SetQueries();
                base.SavedAsNew(id);
                AufgabeSaved?.Invoke(this, EventArgs.Empty);
            }

            public delegate void AufgabeSavedEventHandler(object? sender, EventArgs e);

            public event AufgabeSavedEventHandler? AufgabeSaved;

            public int? ID => UniqueValue.ID;

            protected override void Deleted()
            {
                AufgabeDeleted?.Invoke(this, EventArgs.Empty);
            }

            public delegate void AufgabeDeletedEventHandler(object sender, EventArgs e);

            public event AufgabeDeletedEventHandler? AufgabeDeleted;

            /// <summary>
            /// A null status is sent as 0, and the array order must match the placeholder order the
            /// query builders split on.
            /// </summary>
            protected override object?[] GetParameter(AufgabeContent? value) =>
                [value?.Aufgabe, value?.Status ?? 0, value?.Ergebnis];
        }

        public int? ID;
        public int? BasiskompetenzID;
        public int? AlternativeID;

        public AufgabenArten Ausfuehrender;
    }
}
