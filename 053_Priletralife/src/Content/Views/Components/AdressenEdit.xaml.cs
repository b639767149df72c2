/*
 * Hosts an address editor whose view model is created with a reference to the control, and exposes
 * dependency properties that a parent view sets or binds: a mandant flag, an owner type, the
 * address collection, a list of deleted ids and a permission callback. Only a change to Adressen
 * is pushed into the view model from here; the other properties are not forwarded by this code.
 * Mouse movement over the card view is passed straight on to the view model.
 */
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Raldero.Components.GridControl;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.Managers.Cases;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life.Content.Views.Components;

/// <summary>
/// Interaktionslogik für AdressenEdit.xaml
/// </summary>
public partial class AdressenEdit : UserControl
{
    //Konstrukt
    public AdressenEdit()
    {
        // The view model is built before InitializeComponent so that OnAdresseChanged, which runs
        // as soon as Adressen receives a value, already has a view model to hand the collection
        // to.
        ViewModel = new AdressenEditViewModel(this);
        InitializeComponent();
    }

    //Properties
    public AdressenEditViewModel ViewModel { get; }
    public bool IsMandant
    {
        get => (bool)GetValue(IsMandantProperty);
        set => SetValue(IsMandantProperty, value);
    }
    public AdressenOwnerType AdressenType
    {
        get => (AdressenOwnerType)GetValue(AdressenTypeProperty);
        set => SetValue(AdressenTypeProperty, value);
    }
    public ObservableCollection<IAdressenBaseViewModel> Adressen
    {
        get => (ObservableCollection<IAdressenBaseViewModel>)GetValue(AdressenProperty);
        set => SetValue(AdressenProperty, value);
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
    private static void OnAdresseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        AdressenEdit adressenEdit = (AdressenEdit)d;
        // NewValue is null when Adressen is cleared, and that null is passed on to the view model
        // unchanged.
        ObservableCollection<IAdressenBaseViewModel> adressen = (ObservableCollection<IAdressenBaseViewModel>)e.NewValue;

        adressenEdit.ViewModel.Adressen = adressen;
    }

    //Events
    private void CardViewMouseMove(object sender, MouseEventArgs e) => ViewModel.OnCardViewMouseMove(sender, e);

    public readonly static DependencyProperty IsMandantProperty =
        DependencyProperty.Register(
            "IsMandant",
            typeof(bool),
            typeof(AdressenEdit),
            new UIPropertyMetadata(false));
    public readonly static DependencyProperty AdressenTypeProperty =
        DependencyProperty.Register(
            "AdressenType",
            typeof(AdressenOwnerType),
            typeof(AdressenEdit),
            new UIPropertyMetadata(AdressenOwnerType.Person));
    /// <summary>
    /// Adressen is the only property here with a change callback, so replacing the whole collection
    /// reaches the view model.
    /// </summary>
    public readonly static DependencyProperty AdressenProperty =
        DependencyProperty.Register(
            "Adressen",
            typeof(ObservableCollection<IAdressenBaseViewModel>),
            typeof(AdressenEdit),
            new UIPropertyMetadata(null, OnAdresseChanged));
    /// <summary>
    /// This control creates no list of its own, so DeletedIds stays null until a parent sets or
    /// binds one.
    /// </summary>
    public readonly static DependencyProperty DeletedIdsProperty =
        DependencyProperty.Register(
            "DeletedIds",
            typeof(List<int>),
            typeof(AdressenEdit),
            new UIPropertyMetadata(null));
    /// <summary>
    /// The owner type given here is AdressenEdit, so the property is registered on this control.
    /// </summary>
    public readonly static DependencyProperty CheckPermissionProperty =
        DependencyProperty.Register(
            "CheckPermission",
            typeof(CheckPermissionDelegate),
            typeof(AdressenEdit),
            new PropertyMetadata(null));

    //Delegaten
    public delegate void CheckPermissionDelegate(PermissionType permissionType, Action continueExecution);

    //Enums
    public enum PermissionType
    {
        /// <summary>
        /// The CheckPermission callback receives one of these members together with an Action to
        /// run if the action may go ahead.
        /// </summary>
        SetKa,
        SetHa,
        Edit
    }
}
