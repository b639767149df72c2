using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors.Helpers;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Text edit with custom button info <see cref="ActionEditBase.ActionButtonInfo"/> and selection dialog
    /// </summary>
    public abstract class ComboSelectEditBase<T> : ActionComboEditBase where T : SelectEditBaseModel
    {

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

        public ComboSelectEditBase()
        {
        }

        #region Complex Dependency properties

        #region DialogContent_DependencyProperty

        /// <summary>
        /// Static fields are per closed generic type, so each T registers its own DialogContent
        /// property under the same name, with a different owner.
        /// </summary>
        public static readonly DependencyProperty DialogContentProperty =
            DependencyProperty.Register("DialogContent", typeof(object), typeof(ComboSelectEditBase<T>),
                new FrameworkPropertyMetadata(null, OnDialogContentChanged));

        /// <summary>
        /// Makes the action button re-query can-execute. That check includes the static
        /// IsActionSupported as well as ActionCanExecute.
        /// </summary>
        private static void OnDialogContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboSelectEditBase<T>).ActionCommand.RaiseCanExecuteChanged();
        }

        public object DialogContent
        {
            get { return this.GetValue(DialogContentProperty); }
            set { this.SetValue(DialogContentProperty, value); }
        }

        #endregion DialogContent_DependencyProperty

        #region DialogContentTemplate_DependencyProperty

        public static readonly DependencyProperty DialogContentTemplateProperty =
            DependencyProperty.Register("DialogContentTemplate", typeof(DataTemplate), typeof(ComboSelectEditBase<T>),
                new FrameworkPropertyMetadata(null));

        public DataTemplate DialogContentTemplate
        {
            get { return (DataTemplate)this.GetValue(DialogContentTemplateProperty); }
            set { this.SetValue(DialogContentTemplateProperty, value); }
        }

        #endregion DialogContentTemplate_DependencyProperty

        #region Items_DependencyProperty

        /// <summary>
        /// Virtual and get-only, so derived editors decide which collection instance is exposed.
        /// </summary>
        public virtual ObservableCollection<T> Items { get; } 

        #endregion Items_DependencyProperty

        #region SelectedItems_DependencyProperty

        /// <summary>
        /// Like DialogContent, each closed generic type registers this separately. A change
        /// refreshes the action command's enabled state.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IEnumerable<T>), typeof(ComboSelectEditBase<T>),
                new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboSelectEditBase<T>).ActionCommand.RaiseCanExecuteChanged();
        }

        public IEnumerable<T> SelectedItems
        {
            get { return (IEnumerable<T>)this.GetValue(SelectedItemsProperty); }
            set { this.SetValue(SelectedItemsProperty, value); }
        }

        #endregion SelectedItems_DependencyProperty

        #region NewSelectedItems_DependencyProperty

        /// <summary>
        /// The change callback is empty. The value is only stored and passed along as an untyped
        /// object.
        /// </summary>
        public static readonly DependencyProperty NewSelectedItemsProperty =
            DependencyProperty.Register("NewSelectedItems", typeof(object), typeof(ComboSelectEditBase<T>),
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

        public static readonly DependencyProperty SelectedItemProperty = 
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ComboSelectEditBase<T>),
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
        /// Always true, so whether the action button is enabled depends only on IsActionSupported.
        /// </summary>
        public override bool ActionCanExecute() { return true;  }

        public override void ActionExecute()
        {
            
        }
        #endregion

    }

    /// <summary>
    /// Модель по умолчанию для ContentDialog
    /// </summary>
    public class DefaultDialogContentViewModel<T> : DefaultDialogContentViewModel
    {
        /// <summary>
        /// An IQueryable&lt;T&gt; can be passed as itemsQuery through interface covariance, because
        /// T is constrained to a class type. Items is stored by reference, so the dialog and the
        /// editor work on the same ObservableCollection.
        /// </summary>
        public DefaultDialogContentViewModel(IQueryable<object> itemsQuery, IEnumerable<T> selectedItems, object selectedItem, object newSelectedItems, ObservableCollection<T> items) : base(itemsQuery, selectedItem, newSelectedItems)
        {
            this.SelectedItems = selectedItems;
            this.Items = items;
        }

        public IEnumerable<T> SelectedItems { get; }
        public ObservableCollection<T> Items { get; }
    }

    /// <summary>
    /// Модель по умолчанию для ContentDialog
    /// </summary>
    public class DefaultDialogContentViewModel : ViewModelBase
    {
        /// <summary>
        /// Values are captured when the model is built and exposed get-only. Replacing a property
        /// on the editor afterwards does not update an existing model.
        /// </summary>
        public DefaultDialogContentViewModel(IQueryable<object> itemsQuery, object selectedItem, object newSelectedItems)
        {
            this.ItemsQuery = itemsQuery;
            this.SelectedItem = selectedItem;
            this.NewSelectedItems = newSelectedItems;
        }

        public IQueryable<object> ItemsQuery { get; }
        public object SelectedItem { get; }
        public object NewSelectedItems { get; }
        protected override bool ChangeTrackingEnabled { get => false; }
    }
}
