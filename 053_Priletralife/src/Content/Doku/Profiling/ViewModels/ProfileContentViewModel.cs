/*
 * Drives the page where a profile's forms are edited and chosen. LoadData takes the profile from
 * the navigation parameter, resets change tracking on the profile, its forms, its competencies and
 * their indicators, and selects the first form when none is selected. Choosing a form saves the
 * profile, marks each profile indicator as selected when the form lists it, derives the selection
 * of competencies and base competencies from that, and moves the collection-changed handler to the
 * new form. ActionCommand runs "Edit", "AddForm" and "Delete", which open the edit dialog or
 * soft-delete a form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.TreeCommands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.roes.Services;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class ProfileContentViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Key passed to PermissionManager.ProtectView when a competency is saved, so saving needs
        /// write access to this page.
        /// </summary>
        internal const string ViewPermissionId = "1F79C298-13BF-4AD7-875A-53C0F7A7F089";
        /// <summary>
        /// Both dialog buttons are built once in the constructor and reused for every edit dialog.
        /// </summary>
        private readonly UICommand OkDialogCommand;
        private readonly UICommand CancelDialogCommand;

        #region Properties

        public ProfileViewModel? Profile
        {
            get => GetValue<ProfileViewModel?>();
            set => SetValue(value);
        }

        public ProfileFormViewModel? SelectedForm
        {
            get => GetValue<ProfileFormViewModel?>();
            // The callback receives the form that was selected before, so its handler can be
            // removed.
            set => SetValue(value, OnSelectedFormChanged);
        }

        /// <summary>
        /// Profile must be set. The save is awaited before the new form is handed to the profile
        /// and the selection is rebuilt.
        /// </summary>
        private async void OnSelectedFormChanged(ProfileFormViewModel? previewsSelectedForm)
        {
            await Profile!.SaveAsync();
            Profile.SelectedForm = SelectedForm;

            if (previewsSelectedForm != null)
            {
                RemoveSelectionEvents(previewsSelectedForm);
            }

            if (SelectedForm == null)
            {
                return;
            }

            // An indicator counts as selected when any entry of the new form has its Id as
            // IndikatorId.
            foreach (var indikator in Profile!.Indikatoren)
            {
                indikator.SetIsSelected(SelectedForm, SelectedForm.Indikatoren.Any(x => indikator.Id == x.IndikatorId));
            }

            // The states are recomputed before subscribing, so this pass does not depend on
            // collection events.
            UpdateSelectionStates();
            AddSelectionEvents(SelectedForm);
        }

        /// <summary>
        /// Works upwards: a competency is selected if any of its indicators is, then a base
        /// competency is selected if any of its competencies is. The second loop reads the values
        /// the first loop just set, so the order matters.
        /// </summary>
        private void UpdateSelectionStates()
        {
            foreach (var comp in Profile!.Kompetenzen)
            {
                comp.SetIsSelected(Profile, SelectedForm, Profile.Indikatoren.Any(x => x.Competency == comp && x.IsSelected));
            }

            foreach (var basComp in Profile.Basiskompetenzen)
            {
                basComp.SetIsSelected(Profile,
                                      SelectedForm,
                                      Profile.Kompetenzen.Any(x => x.Basiskompetenz == basComp && x.IsSelected));
            }
        }

        #endregion

        #region ReadOnly
        /// <summary>
        /// With no profile loaded the page counts as read-only.
        /// </summary>
        public bool IsReadOnly => Profile?.IsReadOnly ?? true;
        #endregion

        #region Constructor
        public ProfileContentViewModel()
        {
            ActionCommand = new RelayCommand(ActionCommandExecuted, ActionCommandCanExecute);
            OkDialogCommand = new UICommand
            {
                Id = MessageResult.OK,
                Caption = Resources.Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true
            };

            CancelDialogCommand = new UICommand
            {
                Id = MessageResult.Cancel,
                Caption = Resources.Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false
            };
        }
        #endregion
        /// <summary>
        /// Accepts a profile view model or the profiles page, whose SelectedProfile is used; any
        /// other parameter type throws ArgumentException.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            var profile = data.Parameters switch
                {
                    ProfileViewModel profVm => profVm,
                    ProfilingProfilesPageViewModel profProfVm => profProfVm.SelectedProfile,
                    _ => throw new ArgumentException("Parameter not supported", nameof(data.Parameters))
                };

            Profile = profile;
            // SelectedProfile may be null; then there is nothing to reset or select.
            if (Profile is null) return;

            ResetProfileChangeTracker();

            // A form already selected is kept; otherwise the first form is chosen, which runs
            // OnSelectedFormChanged and saves the profile.
            if (SelectedForm == null)
            {
                SelectedForm = Profile.Formulare.FirstOrDefault();
            }
        }

        /// <summary>
        /// Base competencies are not reset here, only the profile, its forms, its competencies and
        /// the indicators of both.
        /// </summary>
        private void ResetProfileChangeTracker()
        {
            Profile!.ResetChangeTracker();

            Profile.Formulare.ForEach(f =>
            {
                f.Indikatoren.ForEach(i => i.ResetChangeTracker());
                f.ResetChangeTracker();
            });
            Profile.Kompetenzen.ForEach(f =>
            {
                f.Indikatoren.ForEach(i => i.ResetChangeTracker());
                f.ResetChangeTracker();
            });
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
        
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Saves synchronously through the profile; Profile must be set.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            return Profile!.Save();
        }

        #region Commands

        public RelayCommand ActionCommand { get; private set; }

        /// <summary>
        /// The command parameter is the action name; any other value does nothing.
        /// </summary>
        private void ActionCommandExecuted(object obj)
        {
            switch (obj)
            {
                case "Edit":
                    StartFormEditDialog(SelectedForm, AfterFormEdited);
                    break;
                case "AddForm":
                    var form = AddNewForm();
                    // The assignment sets SelectedForm, running OnSelectedFormChanged, before the
                    // form is added to the list.
                    Profile!.Formulare.Add(SelectedForm = form);
                    StartFormEditDialog(SelectedForm, AfterFormEdited);
                    break;
                case "Delete":
                    StartFormDelete(SelectedForm, AfterFormEdited);
                    break;
            }
        }
        #region ActionCommandCanExecute
        /// <summary>
        /// Deleting needs more than one form, so a profile always keeps one; with 2 forms Delete is
        /// allowed, with 1 it is not.
        /// </summary>
        private bool ActionCommandCanExecute(object obj)
        {
            return obj switch
                {
            "Delete" => !IsReadOnly && Profile!.Formulare.Count > 1,
            _ => !IsReadOnly,
                };
        }
        #endregion


        private void StartFormDelete(ProfileFormViewModel? form, Action<ProfileFormViewModel?> callbackAction)
        {
            // The form is deleted only when the user answers Yes.
            if (Msg.Show("SSA-Profile", "Formular löschen", $"Sind Sie sicher, dass Sie das Formular \"<b>{form!.Bezeichnung}</b>\" löschen möchten?<br/><br/>Das Formular steht dann bei Analysen nicht mehr zur Verfügung. Wenn das Formular bereits bei Analysen verwendet wurde, bleibt es weiterhin Teil der Analyse. Es kann aber nicht mehr hinzugefügt werden.") == MsgResult.Yes)
            {
                DeleteForm(form);
            }
        }

        /// <summary>
        /// This is a soft delete. The form is removed from the list only after the update
        /// succeeded. The first remaining form is then selected in the profile and in this page's
        /// SelectedForm.
        /// </summary>
        private async void DeleteForm(ProfileFormViewModel form)
        {
            form.TechDaten.Geloescht = true;
            form.TechDaten.GeloeschtDatum = DateTime.Now;
            // The deletion is recorded with the current user's Acronym and the local time.
            form.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;

            if (await form.UpdateItemAsync())
            {
                Profile!.Formulare.Remove(form);
                SelectedForm = Profile.Formulare.FirstOrDefault();
                Profile.SelectedForm = Profile.Formulare.FirstOrDefault();
            }
        }

        /// <summary>
        /// The new form has Id 0, so the edit dialog shows it as new, and a Cancel there removes it
        /// again.
        /// </summary>
        private ProfileFormViewModel AddNewForm()
            => new(new ProfilingVorlagenFormulare
            {
                ProfilvorlageID = Profile!.Id,
                Bezeichnung = $"Formular (erstellt am {DateTime.Now:d})"
            });

        private void AfterFormEdited(ProfileFormViewModel obj)
        {
            Profile!.SelectedForm = obj;
        }

        /// <summary>
        /// The dialog is shown again for as long as OK is pressed and the save returns false.
        /// </summary>
        private async void StartFormEditDialog(ProfileFormViewModel? form, Action<ProfileFormViewModel> OkCallback)
        {
            while (true)
            {
                // Only stored forms get their tracker reset here; a new form keeps its tracker as
                // it is.
                if (form!.Id != default)
                {
                    form.ResetChangeTracker();
                }
                // The tracker keeps no old values, so the name the dialog edits is kept for Cancel.
                var bezeichnung = form.Bezeichnung;

                var message = GetDialogService("EditFormDialog")
                    .ShowDialog(new[]
                        {
                            OkDialogCommand,
                            CancelDialogCommand
                        },
                        form.Id == default ? "Neues Formular" : "Formulareigenschaften", form);

                switch ((MessageResult)message.Id)
                {
                    case MessageResult.OK: // Save
                        if (await form.UpdateItemAsync())
                        {
                            OkCallback?.Invoke(form);
                            return;
                        }
                        break;

                    // The name is restored and the tracker reset; a form that was never stored is
                    // removed and the first remaining form is selected.
                    case MessageResult.Cancel: // Discard
                        form.Bezeichnung = bezeichnung;
                        form.ResetChangeTracker();
                        if (form.Id == default)
                        {
                            Profile!.Formulare.Remove(form);
                            SelectedForm = Profile.Formulare.FirstOrDefault();
                        }
                        return;

                    default:
                        return;
                }
            }
        }

        #region (De)Select

        #region Selection Events

        private void RemoveSelectionEvents(ProfileFormViewModel form) => form.Indikatoren.CollectionChanged -= FormIndikatorenCollectionChanged;

        private void AddSelectionEvents(ProfileFormViewModel form) => form.Indikatoren.CollectionChanged += FormIndikatorenCollectionChanged;

        /// <summary>
        /// Only added or removed indicators change selection, so only those recompute the states;
        /// an unknown action throws.
        /// </summary>
        private void FormIndikatorenCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    break;

                case NotifyCollectionChangedAction.Add:
                    UpdateSelectionStates();
                    break;

                case NotifyCollectionChangedAction.Remove:
                    UpdateSelectionStates();
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
