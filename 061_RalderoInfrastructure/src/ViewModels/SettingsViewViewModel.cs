/*
 * Backs a settings document whose caption follows the chosen settings scope. Setting SettingsType
 * stores the value and then sets Caption to the text for Local, Mandant or Database; any other
 * value leaves Caption as it was. Load and save requests are accepted without doing anything, and
 * DevExpress state saving carries only the caption.
 */
using Raldero.Infrastructure.Messages;

namespace Raldero.Infrastructure.ViewModels
{
    public class SettingsViewViewModel : DataViewModelBase, DevExpress.Mvvm.ISupportState<SettingsViewViewModel.Info>
    {
        /// <summary>
        /// Serializable snapshot exchanged through ISupportState; SaveState fills only Caption and
        /// leaves Content unset.
        /// </summary>
        [System.Serializable]
        public class Info
        {
            public string Content { get; set; }
            public string Caption { get; set; }

        }

        public SettingsViewViewModel()
        {
        }

        static SettingsViewViewModel()
        {
        }

        private string _Caption;
        public string Caption
        {
            get { return _Caption; }
            set { SetProperty(ref _Caption, value, () => Caption); }
        }
        private Raldero.Infrastructure.Enumerations.SettingsViewType _SettingsType;
        public Raldero.Infrastructure.Enumerations.SettingsViewType SettingsType
        {
            get { return _SettingsType; }
            set
            {
                // SetProperty runs first, so listeners see SettingsType change before Caption
                // does. The switch runs even when the value is unchanged, but Caption then raises
                // nothing unless its text actually differs.
                SetProperty(ref _SettingsType, value, () => SettingsType);
                switch (value)
                {
                    case Raldero.Infrastructure.Enumerations.SettingsViewType.Local:
                        {
                            this.Caption = "Lokale Einstellungen";
                            break;
                        }
                    case Raldero.Infrastructure.Enumerations.SettingsViewType.Mandant:
                        {
                            this.Caption = "Mandanteneinstellungen";
                            break;
                        }
                    case Raldero.Infrastructure.Enumerations.SettingsViewType.Database:
                        {
                            this.Caption = "Datenbestandweite Einstellungen";
                            break;
                        }
                }
            }
        }

        public override void LoadData(LoadEventMessage data)
        {

        }

        /// <summary>
        /// Always true, so load requests are accepted; LoadData itself does nothing.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override void SaveData(SaveEventMessage data)
        {
            // nothing
        }

        /// <summary>
        /// Always true, so save requests are accepted and SaveData runs as a no-op.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        #region ISupportState<Info> Members
        SettingsViewViewModel.Info DevExpress.Mvvm.ISupportState<SettingsViewViewModel.Info>.SaveState()
        {
            return new Info()
            {
                Caption = this.Caption,
            };
        }

        /// <summary>
        /// state must not be null, because its Caption is read directly; restoring does not bring
        /// back SettingsType.
        /// </summary>
        void DevExpress.Mvvm.ISupportState<SettingsViewViewModel.Info>.RestoreState(SettingsViewViewModel.Info state)
        {
            this.Caption = state.Caption;
        }

        #endregion

    }
}
