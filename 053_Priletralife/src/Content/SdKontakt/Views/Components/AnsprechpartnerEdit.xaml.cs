/*
 * Hosts the editing of a contact's Ansprechpartner list. The control owns an
 * AnsprechpartnerEditViewModel built with a reference to itself. It exposes the contact, a
 * permission check, a list of deleted ids and the item collection as dependency properties. Each
 * new collection is pushed into the view model through a change callback.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;


namespace Priletra.life.Content.SdKontakt.Views.Components {
    /// <summary>
    /// Interaction logic for AnsprechpartnerEdit.xaml
    /// </summary>
    public partial class AnsprechpartnerEdit: UserControl
    {
        public AnsprechpartnerEdit()
        {
            // The view model is created before InitializeComponent so that XAML binding through
            // ViewModel sees a non-null value during loading.
            this.ViewModel = new AnsprechpartnerEditViewModel (this);
            // The registered default is null, so without this line DeletedIds would stay null
            // until it is set from outside.
            SetCurrentValue(DeletedIdsProperty, new List<int>());
            
            InitializeComponent();
        }

        public AnsprechpartnerEditViewModel ViewModel { get; }

        #region CheckPermission
        /// <summary>
        /// The delegate receives the action to run once the permission check passes; whoever
        /// supplies CheckPermission decides whether and when to call it.
        /// </summary>
        public delegate void CheckPermissionDelegate(Action continueExecution);
        public static readonly DependencyProperty CheckPermissionProperty = DependencyProperty.Register("CheckPermission", typeof(CheckPermissionDelegate), typeof(AnsprechpartnerEdit), new UIPropertyMetadata());
        public CheckPermissionDelegate CheckPermission {
            get { return (CheckPermissionDelegate)GetValue(CheckPermissionProperty);}
            set { SetValue(CheckPermissionProperty, value);}
        }
        #endregion CheckPermission

        #region Kontakt
        /// <summary>
        /// No change callback is registered, so this class does not forward a new Kontakt to the
        /// view model.
        /// </summary>
        public static readonly DependencyProperty KontaktProperty = DependencyProperty.Register("Kontakt", typeof(Kontakte), typeof(AnsprechpartnerEdit), new UIPropertyMetadata());
        public Kontakte Kontakt {
            get { return (Kontakte)GetValue(KontaktProperty);}
            set { SetValue(KontaktProperty, value);}
        }
        #endregion Kontakt

        #region DeletedIds
        /// <summary>
        /// Each instance gets its own List in the constructor, so ids added through one control
        /// stay with that control unless DeletedIds is set from outside.
        /// </summary>
        public static readonly DependencyProperty DeletedIdsProperty = DependencyProperty.Register("DeletedIds", typeof(List<int>), typeof(AnsprechpartnerEdit), new UIPropertyMetadata(null));
        public List<int> DeletedIds {
            get { return (List<int>)GetValue(DeletedIdsProperty);}
            set { SetValue(DeletedIdsProperty, value);}
        }
        #endregion DeletedIds

        #region Ansprechpartner
        public static readonly DependencyProperty AnsprechpartnerProperty = DependencyProperty.Register("Ansprechpartner", typeof(ObservableCollection<Priletra.life.Content.SdKontakt.ViewModels.Items.AnsprechpartnerViewModel>), typeof(AnsprechpartnerEdit), new UIPropertyMetadata(null, OnAnsprechpartnerChanged));
        public ObservableCollection<Priletra.life.Content.SdKontakt.ViewModels.Items.AnsprechpartnerViewModel> Ansprechpartner {
            get { return (ObservableCollection<Priletra.life.Content.SdKontakt.ViewModels.Items.AnsprechpartnerViewModel>)GetValue(AnsprechpartnerProperty); }
            set { SetValue(AnsprechpartnerProperty, value); }
        }
        /// <summary>
        /// Every new collection, including null, replaces ViewModel.Ansprechpartner; changes to
        /// items inside the same collection do not pass through here.
        /// </summary>
        static void OnAnsprechpartnerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnsprechpartnerEdit)d).ViewModel.Ansprechpartner = (ObservableCollection<Priletra.life.Content.SdKontakt.ViewModels.Items.AnsprechpartnerViewModel>)e.NewValue;
        }
        #endregion Ansprechpartner
    }
}
