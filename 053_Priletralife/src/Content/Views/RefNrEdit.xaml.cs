/*
 * Editor control for Referenznummern that keeps its logic in a RefNrEditViewModel created in the
 * constructor. Change callbacks push Referenznummern, ForeignKey, CheckPermission, OwnerType,
 * ContentType and AllowAddOrDelete into that view model. DeletedIDs, BANrReadOnly and IsReadOnly
 * are only stored on the control. The view model receives the control itself and a callback that
 * raises BeforeEditStarted, so handlers can veto an edit or delete through
 * BeforeEditStartedEventArgs. Popup and Enter-key input are passed on to the view model unchanged.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Content.Stammdaten;
#endregion
namespace Priletra.life.Content.Views
{
public partial class RefNrEdit : UserControl
{
public RefNrEdit()
{
InitializeComponent();
// The lambda reads BeforeEditStarted when it runs, not now, so handlers attached after
// construction still receive the call. With no handler attached it does nothing.
this.ViewModel = new RefNrEditViewModel(
(sender, e) => this.BeforeEditStarted?.Invoke(sender, e),
this);
}
#region DependencyProperties
/// <summary>
/// A plain property, not a dependency property, so it cannot be a binding target. Each instance
/// starts with its own empty list.
/// </summary>
public List<RefNrArten> InitializeWithNumbers { get; set; } = new List<RefNrArten>();
public RefNrEditViewModel ViewModel {get; private set;}
/// <summary>
/// Arguments passed to BeforeEditStarted handlers. Cancel starts false and CancelReason starts
/// empty; a handler sets them to refuse the edit or delete of Entry.
/// </summary>
public class BeforeEditStartedEventArgs : EventArgs
{
public ReferenznummerViewModel Entry;
public Editmodes Editmode;
public bool Cancel;
public string CancelReason = String.Empty;
public BeforeEditStartedEventArgs(ReferenznummerViewModel e, Editmodes em)
{
this.Entry = e;
this.Editmode = em;
}
}
public event EventHandler<BeforeEditStartedEventArgs> BeforeEditStarted;
public static readonly DependencyProperty CheckPermissionProperty =
DependencyProperty.Register(
"CheckPermission",
typeof(CheckPermissionDelegate),
typeof(RefNrEdit),
new UIPropertyMetadata(null, OnCheckPermissionChanged));
public static readonly DependencyProperty ForeignKeyProperty =
DependencyProperty.Register(
"ForeignKey",
typeof(object),
typeof(RefNrEdit),
new UIPropertyMetadata(null, OnForeignKeyChanged));
public static readonly DependencyProperty OwnerTypeProperty =
DependencyProperty.Register(
"OwnerType",
typeof(RefNumOwnerType),
typeof(RefNrEdit),
new UIPropertyMetadata(RefNumOwnerType.Unknown, OnOwnerTypeChanged));
/// <summary>
/// The callback hands the same collection reference to the view model, so the bound collection and
/// the view model's collection are one object.
/// </summary>
public static readonly DependencyProperty ReferenznummernProperty =
DependencyProperty.Register(
"Referenznummern",
typeof(ObservableCollection<ReferenznummerViewModel>),
typeof(RefNrEdit),
new UIPropertyMetadata(null, OnReferenznummernChanged));
/// <summary>
/// DeletedIDs has no change callback, so the view model is never told about it by this control. It
/// starts as null.
/// </summary>
public static readonly DependencyProperty DeletedIDsProperty =
DependencyProperty.Register(
"DeletedIDs",
typeof(List<long>),
typeof(RefNrEdit),
new UIPropertyMetadata(null));
public static readonly DependencyProperty BANrReadOnlyProperty =
DependencyProperty.Register(
"BANrReadOnly",
typeof(bool),
typeof(RefNrEdit),
new UIPropertyMetadata(false));
public static readonly DependencyProperty IsReadOnlyProperty =
DependencyProperty.Register(
"IsReadOnly",
typeof(bool),
typeof(RefNrEdit),
new PropertyMetadata(false));
/// <summary>
/// WPF does not call the callback for the default value, so the view model is not given true here;
/// only later changes reach it.
/// </summary>
public static readonly DependencyProperty AllowAddOrDeleteProperty =
DependencyProperty.Register(
"AllowAddOrDelete",
typeof(bool),
typeof(RefNrEdit),
new PropertyMetadata(true, OnAllowAddOrDeleteChanged));
private static void OnAllowAddOrDeleteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)d;
control.ViewModel.AllowAddOrDelete = (bool)e.NewValue;
}
public static readonly DependencyProperty ContentTypeProperty =
DependencyProperty.Register(
"ContentType",
typeof(ContentTypes),
typeof(RefNrEdit),
new UIPropertyMetadata(ContentTypes.Unknown, OnContentTypeChanged));
#endregion
#region Eigenschaften
public CheckPermissionDelegate CheckPermission
{
get { return (CheckPermissionDelegate)GetValue(CheckPermissionProperty); }
set { SetValue(CheckPermissionProperty, value); }
}
public object ForeignKey
{
get { return GetValue(ForeignKeyProperty); }
set { SetValue(ForeignKeyProperty, value); }
}
public RefNumOwnerType OwnerType
{
get { return (RefNumOwnerType)GetValue(OwnerTypeProperty); }
set { SetValue(OwnerTypeProperty, value); }
}
public ObservableCollection<ReferenznummerViewModel> Referenznummern
{
get { return (ObservableCollection<ReferenznummerViewModel>)GetValue(ReferenznummernProperty); }
set { SetValue(ReferenznummernProperty, value); }
}
public List<long> DeletedIDs
{
get { return (List<long>)GetValue(DeletedIDsProperty); }
set { SetValue(DeletedIDsProperty, value); }
}
public bool BANrReadOnly
{
get { return (bool)GetValue(BANrReadOnlyProperty); }
set { SetValue(BANrReadOnlyProperty, value); }
}
public bool IsReadOnly
{
get { return (bool)GetValue(IsReadOnlyProperty); }
set { SetValue(IsReadOnlyProperty, value); }
}
public bool AllowAddOrDelete
{
get { return (bool)GetValue(AllowAddOrDeleteProperty); }
set { SetValue(AllowAddOrDeleteProperty, value); }
}
public ContentTypes ContentType
{
get { return (ContentTypes)GetValue(ContentTypeProperty); }
set { SetValue(ContentTypeProperty, value); }
}
#endregion
#region Eventhandling
/// <summary>
/// This handler and the ones below copy the new value straight into the view model; null is passed
/// through as well.
/// </summary>
private static void OnReferenznummernChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)sender;
control.ViewModel.Referenznummern = (ObservableCollection<ReferenznummerViewModel>)e.NewValue;
}
private static void OnForeignKeyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)sender;
control.ViewModel.ForeignKey = e.NewValue;
}
private static void OnCheckPermissionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)sender;
control.ViewModel.CheckPermission = (CheckPermissionDelegate)e.NewValue;
}
private static void OnOwnerTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)sender;
control.ViewModel.OwnerType = (RefNumOwnerType)e.NewValue;
}
private static void OnContentTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
{
var control = (RefNrEdit)sender;
control.ViewModel.ContentType = (ContentTypes)e.NewValue;
}
/// <summary>
/// Handlers below pass sender and event args to the view model unchanged.
/// </summary>
private void OnAddRefNummerPopup(object sender, EventArgs e)
{
ViewModel.OnAddRefNummerPopup(sender,e);
}
private void ValueEnterKeyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
{
ViewModel.OnValueEnterKeyExecuted(sender,e);
}
#endregion
#region Command bindings
/// <summary>
/// A single static command shared by every RefNrEdit instance; each instance handles it through its
/// own command binding.
/// </summary>
public static RoutedCommand ValueEnterKeyCommand = new RoutedCommand();
private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
{
// The command is never disabled; whether Enter does anything is decided in
// OnValueEnterKeyExecuted.
e.CanExecute = true;
}
#endregion
/// <summary>
/// The callee receives the action that continues the operation and controls whether and when to
/// invoke it.
/// </summary>
public delegate void CheckPermissionDelegate(Action continueExecution);
public enum Editmodes
{
Edit,
Delete,
}
/// <summary>
/// Unknown is the default of the ContentType property until a binding sets another value.
/// </summary>
public enum ContentTypes
{
Unknown,
Person,
Firma,
Auftrag,
Angebot,
Ausschreibung,
Lehrplan,
Invoice,
Address,
}
}
}
