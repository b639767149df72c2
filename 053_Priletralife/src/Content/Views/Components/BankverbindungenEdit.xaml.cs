/*
 * Hosts a bank account editor that creates its own view model with a reference to the control and
 * gives every instance a fresh list for deleted ids. The Bankverbindungen property is the one
 * whose changes are pushed into the view model, and CheckPermission carries a callback that takes
 * only an Action.
 */
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Views.Components;

/// <summary>
/// Interaktionslogik für BankverbindungenEdit.xaml
/// </summary>
public partial class BankverbindungenEdit : UserControl
{
    //Konstrukt
    public BankverbindungenEdit()
    {
        // Created before InitializeComponent so that OnBankverbindungenChanged has a view model
        // when the collection is first assigned.
        ViewModel = new BankverbindungenEditViewModel(this);
        // SetCurrentValue changes the effective value without setting a local value, so the
        // property's value source stays as it was.
        SetCurrentValue(DeletedIdsProperty, new List<int>());
        InitializeComponent();
    }

    //Properties
    public BankverbindungenEditViewModel ViewModel { get; }
    public ObservableCollection<BankverbindungViewModel> Bankverbindungen
    {
        get => (ObservableCollection<BankverbindungViewModel>)GetValue(BankverbindungenProperty);
        set => SetValue(BankverbindungenProperty, value);
    }
    public List<int> DeletedIds
    {
        get => (List<int>)GetValue(DeletedIdsProperty);
        set => SetValue(DeletedIdsProperty, value);
    }
    public CheckPermissionDelegate CheckPermission
    {
        get => (CheckPermissionDelegate)GetValue(CheckPermissionProperty);
        set => SetValue(CheckPermissionProperty, value);
    }

    //Methoden
    private static void OnBankverbindungenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        BankverbindungenEdit bankverbindungenEdit = (BankverbindungenEdit)d;
        // NewValue is null when the property is cleared, and that null goes to the view model as
        // is.
        ObservableCollection<BankverbindungViewModel> bankverbindungen = (ObservableCollection<BankverbindungViewModel>)e.NewValue;

        bankverbindungenEdit.ViewModel.Bankverbindungen = bankverbindungen;
    }

    /// <summary>
    /// The change callback only fires when a different collection is assigned, not when items are
    /// added to or removed from the current one.
    /// </summary>
    public readonly static DependencyProperty BankverbindungenProperty =
        DependencyProperty.Register(
            "Bankverbindungen",
            typeof(ObservableCollection<BankverbindungViewModel>),
            typeof(BankverbindungenEdit),
            new UIPropertyMetadata(null, OnBankverbindungenChanged));
    /// <summary>
    /// Each instance gets its own List in the constructor, so ids added through one control stay
    /// with that control unless DeletedIds is set from outside.
    /// </summary>
    public readonly static DependencyProperty DeletedIdsProperty =
        DependencyProperty.Register(
            "DeletedIds",
            typeof(List<int>),
            typeof(BankverbindungenEdit),
            new UIPropertyMetadata(null));
    /// <summary>
    /// Unlike the address editor's version, this callback gets no permission kind, only the Action
    /// to run.
    /// </summary>
    public readonly static DependencyProperty CheckPermissionProperty =
        DependencyProperty.Register(
            "CheckPermission",
            typeof(CheckPermissionDelegate),
            typeof(BankverbindungenEdit),
            new UIPropertyMetadata(null));

    //Delegaten
    public delegate void CheckPermissionDelegate(Action continueExecution);
}
