/*
 * Presents a set of choices in a list control and returns the key or keys of what was picked.
 * Items come either from one of the constructors or from NavigatedTo. Known KeyValuePair shapes
 * are added unchanged, and other values are wrapped as KeyValuePair<object,string> with their
 * ToString text, so GetReturnValue can unwrap a key. MultiSelect drives the computed
 * SelectionMode. A double-click on a selected item stores GetReturnValue in ModalReturnValue.
 * Loading and saving only toggle the busy indicator.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Model;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Priletra.Navigator.BasePageCore;
using Enums = Raldero.Types.Enums;

#pragma warning disable 612, 618
namespace Priletra.life {

    public partial class ChooseListPage : BasePage {

        public object PreSelectedValue { get; set; }

        /// <summary>
        /// Public field read by SelectionMode and GetReturnValue; NavigatedTo overwrites it on
        /// every call.
        /// </summary>
        public bool MultiSelect = false;

        /// <summary>
        /// Each public constructor chains here, so the double-click handler is attached once per
        /// page.
        /// </summary>
        private ChooseListPage() {
            InitializeComponent();

            this.List.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.List_MouseDoubleClick);

        }

        /// <summary>
        /// Pairs are added unchanged, so GetReturnValue later yields their int keys.
        /// </summary>
        public ChooseListPage(IEnumerable<KeyValuePair<int, string>> ValueList) : this() {

            foreach (var item in ValueList) {
                this.List.Items.Add(item);
            }

            if (this.PreSelectedValue is int) {
                this.List.SelectedItem = ValueList.FirstOrDefault(x => x.Key == (int)PreSelectedValue);
            }

        }

        public ChooseListPage(IEnumerable<KeyValuePair<string, string>> ValueList) : this() {

            foreach (var item in ValueList) {
                this.List.Items.Add(item);
            }

            if (this.PreSelectedValue is string) {
                this.List.SelectedItem = ValueList.FirstOrDefault(x => x.Key == (string)PreSelectedValue);
            }
            else {
                // Without a string preselection, the first pair is selected.
                this.List.SelectedItem = ValueList.FirstOrDefault();
            }

        }

        /// <summary>
        /// Pairs go in as KeyValuePair&lt;object,object&gt;, which GetReturnValue unwraps to the
        /// object key.
        /// </summary>
        public ChooseListPage(List<KeyValuePair<object, object>> ValueList) : this() {

            foreach (var item in ValueList) {
                this.List.Items.Add(item);
            }

            this.List.SelectedItem = ValueList.FirstOrDefault(x => x.Key == PreSelectedValue);

        }

        /// <summary>
        /// Enumerating the dictionary yields KeyValuePair&lt;object,object&gt; entries, which are
        /// the same item shape as the list overload above.
        /// </summary>
        public ChooseListPage(Dictionary<object, object> ValueList) : this() {

            foreach (var item in ValueList) {
                this.List.Items.Add(item);
            }

            this.List.SelectedItem = ValueList.FirstOrDefault(x => x.Key == PreSelectedValue);

        }

        /// <summary>
        /// Each value is wrapped with itself as key and its ToString text as display. When several
        /// values equal the preselection, the last one wins, and with no match nothing is selected.
        /// Example: values 3, 5, 5 with preselection 5 select the third entry.
        /// </summary>
        public ChooseListPage(IEnumerable ValueList, object PreselectedValue) : this() {

            this.PreSelectedValue = PreselectedValue;
            object selectedEntry = null;

            foreach (var item in ValueList) {
                object entry = new KeyValuePair<object, string>(item, item.ToString());
                this.List.Items.Add(entry);

                // Values are compared by Equals, so boxed values of equal content match.
                if (Equals(item, this.PreSelectedValue)) selectedEntry = entry;
            }

            // The items are KeyValuePair wrappers, so the wrapper of the matching value is selected.
            this.List.SelectedItem = selectedEntry;
        }

        /// <summary>
        /// Returns Keine whatever the arguments.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {

            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {

            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Computed from MultiSelect and not stored, so a change to MultiSelect reaches bindings
        /// only when NavigatedTo calls PropChanged for it.
        /// </summary>
        public SelectionMode SelectionMode {
            get {
                return this.MultiSelect ? SelectionMode.Multiple : SelectionMode.Single;
            }
        }


        public ChooseListPage(IEnumerable<KeyValuePair<int, string>> ValueList, bool MultiSelect) : this(ValueList) {

            this.MultiSelect = MultiSelect;

        }

        public override void NavigatedTo(object[] Params) {


            // Earlier items are removed so that navigating again replaces the list. If Params[0]
            // matches none of the shapes below, including null, the list stays empty.
            List.Items.Clear();

            // Branch order matters, because the pair shapes are tested before the plain
            // IEnumerable fallback, which would wrap pairs again. Example: a
            // Dictionary<int,string> is no List but enumerates KeyValuePair<int,string>, so it
            // reaches the fourth branch and its pairs go in unchanged.
            if (Params[0] is List<KeyValuePair<int, string>> ValueList) {
                foreach (var item in ValueList) {
                    this.List.Items.Add(item);
                }
            }
            else if (Params[0] is IEnumerable<KeyValuePair<string, string>> SelectionList) {
                foreach (var item in SelectionList) {
                    this.List.Items.Add(item);
                }
            }
            else if (Params[0] is List<KeyValuePair<object, object>> ObjectObjectList) {
                foreach (var item in ObjectObjectList) {
                    this.List.Items.Add(item);
                }
            }
            else if (Params[0] is IEnumerable<KeyValuePair<int, string>> ValueListIEnumerable) {
                foreach (var item in ValueListIEnumerable) {

                    this.List.Items.Add(item);
                }
            }
            else if (Params[0] is IEnumerable ObjectIEnumerable && !(Params[0] is Dictionary<object, object>)) {
                foreach (var item in ObjectIEnumerable) {

                    this.List.Items.Add(new KeyValuePair<object, string>(item, item.ToString()));
                }
            }
            else if (Params[0] is Dictionary<object, object> ObjectObjectDictionary) {
                foreach (var item in ObjectObjectDictionary) {

                    this.List.Items.Add(item);
                }
            }

            // MultiSelect is true only for a second parameter that is the boolean true; a missing
            // or non-bool second entry resets it to false.
            MultiSelect = Params.Length > 1 && Params[1] is bool && (bool)Params[1];

            PropChanged(nameof(SelectionMode));
        }

        protected override void ActivateActionMenu() {

            AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Icons.list_alt, false, IconColors.Blue, IconColors.Blue);




        }



        protected override bool LoadDataAsyncBegin(object Argument) {
            do {

                // The indicator is switched on before the try block and switched off on both of
                // its exits.
                this.BusyIndicator.BusyContent = "Daten werden vom Server abgerufen...";
                this.BusyIndicator.IsBusy = true;

                try {


                    this.Cancel = false;
                    this.BusyIndicator.IsBusy = false;

                    return true;
                }
                catch (Exception Ex) {
                    this.BusyIndicator.IsBusy = false;

                    // Retry reruns the loop, Ignore returns true and Abort returns false; a result
                    // outside these three also leads to another pass.
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Ex)) {
                        case MsgResult.Retry: continue;
                        case MsgResult.Ignore: { return true; }
                        case MsgResult.Abort: { return false; }
                    }
                }
            } while (true);
        }



        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {

            return null;
        }



        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            return true;
        }






        protected override bool SaveData(bool Cancel, bool Closing = false) {

            do {

                // Uses the same retry loop as loading, with the save message and the save error
                // texts.
                this.BusyIndicator.BusyContent = Strings.BusySaveData;
                this.BusyIndicator.IsBusy = true;

                try {

                    this.BusyIndicator.IsBusy = false;

                    return true;
                }

                catch (Exception Ex) {

                    this.BusyIndicator.IsBusy = false;

                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Ex)) {
                        case MsgResult.Retry:
                            continue;
                        case MsgResult.Ignore: {
                                return true;
                            }
                        case MsgResult.Abort: {
                                return false;
                            }
                    }
                }
            } while (true);
        }

        public override void Print(bool Preview, bool Design) {
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e) {

            // A double-click with nothing selected leaves ModalReturnValue untouched.
            if (this.List.SelectedItem != null) {

                this.ModalReturnValue = this.GetReturnValue();
            }

        }

        /// <summary>
        /// In multi-select mode the type of the first selected item decides the array type.
        /// Example: int-keyed items give int[], and items of an unmatched type come back unwrapped
        /// as object[]. KeyValuePair&lt;object,string&gt; items give their keys as object[].
        /// In single mode only the key of a known pair type is returned, and
        /// anything else is returned as it is.
        /// </summary>
        public override object GetReturnValue() {


            // A null SelectedItems makes the lifted comparison false. With nothing selected, the
            // single-item path below runs and returns null.
            if (this.MultiSelect && this.List.SelectedItems?.Count > 0) {

                var Item = this.List.SelectedItems[0];
                // OfType keeps only items of the first item's type, so items of other shapes in a
                // mixed selection are dropped. Example: selected pairs ("a","A") and ("b","B")
                // give the string array {"a","b"}.
                return (object)(Item is KeyValuePair<int, string> ?
                        this.List.SelectedItems.OfType<KeyValuePair<int, string>>().Select(x => x.Key).ToArray() : (Item is KeyValuePair<string, string> ?
                            this.List.SelectedItems.OfType<KeyValuePair<string, string>>().Select(x => x.Key).ToArray() :
                            (Item is KeyValuePair<object, object> ?
                                this.List.SelectedItems.OfType<KeyValuePair<object, object>>().Select(x => x.Key).ToArray() : (Item is KeyValuePair<object, string> ?
                                    this.List.SelectedItems.OfType<KeyValuePair<object, string>>().Select(x => x.Key).ToArray() : this.List.SelectedItems.OfType<object>().ToArray()))));

            }

            // Reached in single mode, or in multi mode when nothing is selected.
            var selectedItem = this.List.SelectedItem;

            // Example: a selected KeyValuePair<int,string> (4, "Four") returns the boxed int 4,
            // and no selection returns null.
            return (object)((selectedItem is KeyValuePair<int, string> keyValuePair) ? keyValuePair.Key :
                        (selectedItem is KeyValuePair<string, string> keyValuePair1) ? keyValuePair1.Key :
                        (selectedItem is KeyValuePair<object, object> keyValuePair2) ? keyValuePair2.Key :
                        (selectedItem is KeyValuePair<object, string> keyValuePair3) ? keyValuePair3.Key : this.List.SelectedItem);
        }
    }
}
#pragma warning restore 612, 618
