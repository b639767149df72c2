/*
 * Extends the action editor with two features: a second button that toggles an information popup,
 * and a selection dialog opened by the action button. The base ActionCommand runs ActionExecute,
 * which refills Items from ItemsQuery and shows DialogModern.ShowEditDialog with DialogContent or
 * a default view model built from the selection properties. It then calls DialogConfirmed or
 * DialogCancelled depending on the result. The info button is created in the constructor and is
 * shown only once InfoContent is set; it toggles PopupIsOpen, which a two-way binding keeps in
 * step with a popup built on first use.
 */
using Raldero.Infrastructure.Extensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings.Native;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using DevExpress.Mvvm;
using DevExpress.Xpf.Dialogs;
using Raldero.Components.Extensions;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Text edit with custom button info <see cref="ActionEditBase.ActionButtonInfo"/>, information popup <see cref="InfoButtonInfo"/> and selection dialog
    /// </summary>
    public abstract class SelectEditBase<T> : ActionEditBase where T : SelectEditBaseModel
    {
        #region fields

        /// <summary>
        /// Created once, in AddInfoButton, from the constructor. InfoGlyphChanged writes its
        /// Content, so it must exist before InfoGlyph is assigned.
        /// </summary>
        private ButtonInfo InfoButtonInfo;                        //Кнопка информации(Непосредственно реализация кнопки)
        /// <summary>
        /// Bound to InfoButtonInfo. It can always execute, because InfoCommandCanExecute returns
        /// true.
        /// </summary>
        RelayCommand<string> InfoCommand;                         //Команда для данной кпопки
        /// <summary>
        /// Null until the first InfoCommandExecuted call, which builds the popup and binds its
        /// IsOpen to PopupIsOpen.
        /// </summary>
        Popup InternalPopup;                                      //Popup содержащий информацию о том что выбрано в данном котроле
        #endregion

        #region abstract methods

        /// <summary>
        /// Setting the query On the Return items 
        /// </summary>
        public abstract IQueryable<T> ItemsQuery { get; }
        /// <summary>
        /// Заголовок диалога.
        /// <para>Если конкретные данные DevExpress, то изменить через <see cref="DataDialogSettings"/>, иначе метод <see cref="SelectEditBase{T}.ActionExecute"/> </para>
        /// </summary>
        public abstract string DialogTitle { get; set; }
        /// <summary>
        /// Заголовок диалога.
        /// <para>Если конкретные данные DevExpress, то изменить через <see cref="DataDialogSettings"/>, иначе метод <see cref="SelectEditBase{T}.ActionExecute"/> </para>
        /// </summary>
        public abstract string DialogDescription { get; set; }
        /// <summary>
        /// Ключ иконки заголовка диалога.
        /// <para>Если конкретные данные DevExpress, то изменить через <see cref="DataDialogSettings"/>, иначе метод <see cref="SelectEditBase{T}.ActionExecute"/> </para>
        /// </summary>
        public abstract string DialogIconKey { get; set; }
        /// <summary>
        /// Настройки диалога.
        /// <para>Если конкретные данные DevExpress, то изменить через <see cref="DataDialogSettings"/>, иначе метод <see cref="SelectEditBase{T}.ActionExecute"/> </para>
        /// </summary>
        public abstract DialogSettings DialogSettings { get; set; }

        /// <summary>
        /// Specifies which actions will be executed when the user confirms the selection according to <see cref="ActionEditBase.ActionCommand"/>
        /// </summary>
        public abstract void DialogConfirmed();
        /// <summary>
        /// Specifies which actions will be executed when the user cancel the selection according to <see cref="ActionEditBase.ActionCommand"/>
        /// </summary>
        public abstract void DialogCancelled();

        #endregion abstract methods

        /// <summary>
        /// Order matters here: AddInfoButton must run before InfoGlyph is set, because
        /// InfoGlyphChanged writes into InfoButtonInfo. The ActionEditBase constructor has already
        /// run, so the action button exists and setting ActionGlyph fills it through
        /// ActionGlyphChanged. The control has no parent yet, so FindResource can only resolve
        /// these keys from the control's own or application-level resources, and it throws if
        /// either key is missing.
        /// </summary>
        protected SelectEditBase()
        {
            this.AddInfoButton();
            this.ActionGlyph = FindResource("find-small");
            this.InfoGlyph = FindResource("control-dropdown-listbox-small");
        }

        #region SelectEditBase_Declaire_Info
        
        #region PopupIsOpen_DependencyProperty

        /// <summary>
        /// Состояние видимости <see cref="InfoButtonInfo"/> в теле <see cref="SelectEditBase{T}"/>
        /// </summary>
        #region PopupIsOpen
        public static readonly DependencyProperty PopupIsOpenProperty = 
            DependencyProperty.Register(nameof(PopupIsOpen), typeof(bool), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Состояние видимости <see cref="InfoButtonInfo"/> в теле <see cref="SelectEditBase{T}"/>
        /// </summary>
        public bool PopupIsOpen
        {
            // Once the popup exists this is two-way bound to Popup.IsOpen, so when the popup
            // closes itself (StaysOpen is false) false is written back here.
            get { return (bool)this.GetValue(PopupIsOpenProperty); }
            set { this.SetValue(PopupIsOpenProperty, value); }
        }
        #endregion
        #endregion PopupIsOpen_DependencyProperty
        
        #region InfoCommand_Method
        /// <summary>Метод выполняемый при нажатии <see cref="InfoButtonInfo"/>. Переключает состояние <see cref="PopupIsOpen"/> на противоположное</summary>
        public void InfoCommandExecuted()
        {
            // The popup is built lazily on the first click and reused afterwards; later clicks
            // only flip PopupIsOpen.
            if (InternalPopup == null)
            {
                // Placed below this editor. StaysOpen set to false lets a click outside close it.
                InternalPopup = new Popup
                {
                    Placement = PlacementMode.Bottom,
                    PlacementTarget = this,
                    StaysOpen = false
                };
                // Also closes when focus is lost, by clearing PopupIsOpen, which the binding
                // passes on to IsOpen.
                InternalPopup.LostFocus += this.InternalPopup_LostFocus;
                    
                // InfoContent and InfoContentTemplate are copied as values here rather than bound,
                // so changes made to them after the first open do not reach the popup's content.
                InternalPopup.Child = new ContentControl() { Content = this.InfoContent, ContentTemplate = InfoContentTemplate };
                // TwoWay keeps PopupIsOpen and Popup.IsOpen equal in both directions: setting the
                // property opens or closes the popup, and the popup closing itself updates the
                // property.
                InternalPopup.SetBinding(Popup.IsOpenProperty, new Binding() 
                { 
                    Mode = BindingMode.TwoWay,
                    Source = this,
                    Path = new PropertyPath($"{nameof(PopupIsOpen)}")
                });
            }

            // On the first click the binding has only just been set, so flipping false to true
            // opens the newly created popup.
            this.PopupIsOpen = !this.PopupIsOpen;
        }

        private void InternalPopup_LostFocus(object sender, RoutedEventArgs e)
        {
            this.PopupIsOpen = false;
        }

        /// <summary>Метод активирующий возможность использования <see cref="InfoCommand"/></summary>
        public bool InfoCommandCanExecute()
        {
            // The info button is never disabled by its command; whether it shows is governed
            // separately by InfoButtonVisibility.
            return true;
        }

        public RelayCommand<object> ClosePopupCommand
        {
            // Each read of this property builds a new command. Whichever instance a binding holds
            // calls ClosePopupCommandExecuted, so all instances behave the same.
            get => new RelayCommand<object>("CloseInfoPopupCommand", this.ClosePopupCommandExecuted);
        }

        public void ClosePopupCommandExecuted()
        {
            // Only clears PopupIsOpen; the two-way binding then closes the popup if it has already
            // been created.
            this.PopupIsOpen = false;
          
        }

        #endregion InfoCommand_Method

        #region Create_InfoButtonInfo

        /// <summary>Метод создающий конпку отображения информации о выбранных объектах <see cref="InfoButtonInfo"/> </summary>
        private void AddInfoButton()
        {
            this.InfoCommand = new RelayCommand<string>(this.GetType().ToString(), InfoCommandExecuted, () => InfoCommandCanExecute());
            // Uses the same right-side placement and user glyph kind as the action button; its
            // content is filled later by InfoGlyphChanged.
            this.InfoButtonInfo = new ButtonInfo() { IsLeft = false, GlyphKind = DevExpress.Xpf.Editors.GlyphKind.User, Command = InfoCommand };
            // Visibility follows InfoButtonVisibility one way, so the button shows or hides as
            // InfoContent is set or cleared.
            this.InfoButtonInfo.SetBinding(ButtonInfoBase.VisibilityProperty, new Binding()
            {
                Mode = BindingMode.OneWay,
                Source = this,
                Path = new PropertyPath(nameof(this.InfoButtonVisibility))
            });
            // Index 1 places the info button after the first entry. Inserting at 1 needs at least
            // one existing entry, which the ActionEditBase constructor supplies by adding the
            // action button.
            Buttons.Insert(1, this.InfoButtonInfo);
        }
        #endregion
        
        #region Events_Info
        
        #region InfoGlyph_Method_DependencyProperty
        public static readonly DependencyProperty InfoGlyphProperty =
        DependencyProperty.Register(nameof(InfoGlyph), typeof(object), typeof(SelectEditBase<T>),
        new UIPropertyMetadata(null, InfoGlyphChanged));

        /// <summary>
        /// Each new glyph replaces the button content with a fresh Icon. Unlike ActionGlyphChanged,
        /// no Height is set.
        /// </summary>
        private static void InfoGlyphChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var buttonInfo = (d as SelectEditBase<T>)?.InfoButtonInfo;
            buttonInfo.GlyphKind = DevExpress.Xpf.Editors.GlyphKind.User;
            buttonInfo.Content = new Miscellaneous.Icon() { Margin = new Thickness(2), Source = e.NewValue };
        }

        public object InfoGlyph 
        {
            get { return GetValue(InfoGlyphProperty); }
            set { SetValue(InfoGlyphProperty, value); }
        }
        #endregion
        
        #region InfoButtonVisibility_DependencyProperty

        /// <summary>Видимсоть <see cref="InfoButtonInfo"/></summary>
        public static readonly DependencyProperty InfoButtonVisibilityProperty =
        DependencyProperty.Register(nameof(InfoButtonVisibility), typeof(Visibility), typeof(SelectEditBase<T>),
        new FrameworkPropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Defaults to Collapsed, so the info button stays hidden until OnInfoContentChanged
        /// derives a value from a non-null InfoContent. Any value set directly is overwritten on
        /// the next InfoContent change.
        /// </summary>
        public Visibility InfoButtonVisibility
        {
            get { return (Visibility)GetValue(InfoButtonVisibilityProperty); }
            set { SetValue(InfoButtonVisibilityProperty, value); }
        }
        #endregion InfoButtonVisibility_DependencyProperty

        #region InfoContent_DependencyProperty

        /// <summary>
        /// A change recomputes InfoButtonVisibility, passing whether the new value is non-null to
        /// ToVisibility. The value itself is copied into the popup only when the popup is first
        /// built.
        /// </summary>
        public static readonly DependencyProperty InfoContentProperty =
        DependencyProperty.Register(nameof(InfoContent), typeof(object), typeof(SelectEditBase<T>),
        new FrameworkPropertyMetadata(null, OnInfoContentChanged));

        ///<summary>Изменения видимости <see cref="InfoButtonInfo"/></summary>
        private static void OnInfoContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           (d as SelectEditBase<T>).InfoButtonVisibility = (e.NewValue != null).ToVisibility();
        }
        public object InfoContent
        {
            get { return (object)this.GetValue(InfoContentProperty); }
            set { this.SetValue(InfoContentProperty, value); }
        }
        #endregion
        
        #region InfoContentTemplate_DependencyProperty

        public static readonly DependencyProperty InfoContentTemplateProperty =
        DependencyProperty.Register(nameof(InfoContentTemplate), typeof(DataTemplate), typeof(SelectEditBase<T>),
        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Read only once, together with InfoContent, when the popup is first created.
        /// </summary>
        public DataTemplate InfoContentTemplate
        {
            get { return (DataTemplate)this.GetValue(InfoContentTemplateProperty); }
            set { this.SetValue(InfoContentTemplateProperty, value); }
        }
        #endregion

        #endregion Events_Info

        #endregion

        #region SelectEditBase_Declaire_Dialog

        #region Complex Dependency properties

        #region DialogContent_DependencyProperty

        /// <summary>
        /// When this is null, ActionExecute falls back to a DefaultDialogContentViewModel built
        /// from the selection properties.
        /// </summary>
        public static readonly DependencyProperty DialogContentProperty =
            DependencyProperty.Register("DialogContent", typeof(object), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(null, OnDialogContentChanged));

        /// <summary>
        /// Raises CanExecuteChanged so bound controls re-query the action command, whose condition
        /// combines IsActionSupported and ActionCanExecute.
        /// </summary>
        private static void OnDialogContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SelectEditBase<T>).ActionCommand.RaiseCanExecuteChanged();
        }

        public object DialogContent
        {
            get { return this.GetValue(DialogContentProperty); }
            set { this.SetValue(DialogContentProperty, value); }
        }

        #endregion DialogContent_DependencyProperty

        #region DialogContentTemplate_DependencyProperty

        public static readonly DependencyProperty DialogContentTemplateProperty =
            DependencyProperty.Register("DialogContentTemplate", typeof(DataTemplate), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(null));

        public DataTemplate DialogContentTemplate
        {
            get { return (DataTemplate)this.GetValue(DialogContentTemplateProperty); }
            set { this.SetValue(DialogContentTemplateProperty, value); }
        }

        #endregion DialogContentTemplate_DependencyProperty

        #region Items_DependencyProperty

        /// <summary>
        /// A plain property despite its region name: one collection is created per instance and
        /// never replaced, so a dialog view model holding it sees each refill done by
        /// ActionExecute.
        /// </summary>
        public virtual ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

        #endregion Items_DependencyProperty

        #region SelectedItems_DependencyProperty

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable<T>), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        /// <summary>
        /// As with DialogContent, a change makes bound controls re-query the action command's
        /// CanExecute.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SelectEditBase<T>).ActionCommand.RaiseCanExecuteChanged();
        }

        public IEnumerable<T> SelectedItems
        {
            get { return (IEnumerable<T>)this.GetValue(SelectedItemsProperty); }
            set { this.SetValue(SelectedItemsProperty, value); }
        }

        #endregion SelectedItems_DependencyProperty

        #region NewSelectedItems_DependencyProperty

        /// <summary>
        /// Passed unchanged to the default dialog view model; its change callback does nothing.
        /// </summary>
        public static readonly DependencyProperty NewSelectedItemsProperty =
            DependencyProperty.Register("NewSelectedItems", typeof(object), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(null, OnNewSelectedItemsChanged));

        private static void OnNewSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public object NewSelectedItems
        {
            get { return this.GetValue(NewSelectedItemsProperty); }
            set { this.SetValue(NewSelectedItemsProperty, value); }
        }

        #endregion NewSelectedItems_DependencyProperty

        #region SelectedItem_DependencyProperty

        /// <summary>
        /// Handed to the default dialog view model as the current single selection; no change
        /// callback is registered.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = 
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(SelectEditBase<T>),
                new FrameworkPropertyMetadata(null));

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        #endregion SelectedItem_DependencyProperty

        #endregion Complex Dependency properties


        #region SelectEditBase_Declaire_Action<T>

        /// <summary>
        /// Always true, so whether the action runs depends only on IsActionSupported in the base
        /// command's condition. Subclasses can override this.
        /// </summary>
        public override bool ActionCanExecute() { return true;  }

        /// <summary>
        /// Runs inside ActionCommandExecuted after ActionStarted and before ActionEnded, so the
        /// whole dialog is shown between those two events.
        /// </summary>
        public override void ActionExecute()
        {
            // With no query, the previous Items are kept and the dialog still opens.
            if (ItemsQuery != null)
            {
                // Items is cleared and refilled in place rather than replaced, so existing holders
                // of the collection see the new contents. ToArray runs the query here, while the
                // default view model below receives the query itself.
                this.Items.Clear();
                T[] _items = this.ItemsQuery.ToArray();
                foreach (T item in _items)
                {
                    this.Items.Add(item);
                }
            }

            // DialogContent takes precedence. The default view model is built only when
            // DialogContent is null, and it receives the same Items instance that was just
            // refilled.
            DialogResult result = Dialogs.DialogModern.ShowEditDialog(
                this.DialogTitle,
                this.DialogDescription,
                this.DialogContent ?? new DefaultDialogContentViewModel<T>(ItemsQuery, SelectedItems, SelectedItem, NewSelectedItems, this.Items),
                DialogContentTemplate, DialogSettings);

            // Any result other than Ok is handled as a cancel.
            if (result == DialogResult.Ok)
                DialogConfirmed();
            else
                DialogCancelled();
        }
        #endregion
        
        #endregion
        
    }
    
    /// <summary>
    /// An empty subclass of ViewModelBase that serves as the constraint for T, so every item type
    /// used by these editors derives from ViewModelBase.
    /// </summary>
    public class SelectEditBaseModel : DevExpress.Mvvm.ViewModelBase
    {
    }

}
