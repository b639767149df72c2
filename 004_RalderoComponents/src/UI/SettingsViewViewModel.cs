/*
 * View model for a settings view whose caption follows the chosen SettingsType. Setting
 * SettingsType stores it and then overwrites Caption with a fixed German title for each of the
 * three known kinds. The load and save hooks accept every request and do nothing. SaveState and
 * RestoreState carry Caption through the serializable Info class, and SaveState fills only
 * Caption.
 */
using System;
using DevExpress.Mvvm;
using Raldero.Infrastructure.Enumerations;
using Raldero.Infrastructure.Messages;

namespace Raldero.Components.UI {
    public class SettingsViewViewModel : BaseClasses.DataViewModelBase, ISupportState<SettingsViewViewModel.Info> {


        public SettingsViewViewModel() {
        }


        string _Caption;
        public string Caption {
            get => _Caption;
            set => SetProperty(ref _Caption, value, () => Caption);
        }

        private SettingsViewType _SettingsType;
        public SettingsViewType SettingsType {
            get => _SettingsType;
            set {
                SetProperty(ref _SettingsType, value, () => SettingsType);

                // The switch runs even when SetProperty found the value unchanged. Any value
                // outside the three cases leaves Caption as it was.
                switch (value) {
                    case SettingsViewType.Local:
                        Caption = "Lokale Einstellungen";
                        break;
                    case SettingsViewType.DatabaseSpecific:
                        Caption = "Mandanteneinstellungen";
                        break;
                    case SettingsViewType.ApplicationWide:
                        Caption = "Datenbestandweite Einstellungen";
                        break;
                }
            }
        }


        #region obligatory methods
        public override void LoadData(LoadEventMessage data) {
        }
        public override bool LoadDataRequested(LoadEventMessage data) {
            return true;
        }

        public override void SaveData(SaveEventMessage data) {
        }
        public override bool SaveDataRequested(SaveEventMessage data) {
            return true;
        }
        #endregion obligatory methods

        #region DockLayout state methods
        Info ISupportState<Info>.SaveState() {
            return new Info {
                Caption = Caption,
            };
        }
        /// <summary>
        /// Whichever runs last, RestoreState or a SettingsType assignment, decides the Caption that
        /// stays.
        /// </summary>
        void ISupportState<Info>.RestoreState(Info state) {
            Caption = state.Caption;
        }

        [Serializable]
        public class Info {
            public string Content { get; set; }
            public string Caption { get; set; }
        }
        #endregion DockLayout state methods
    }
}
