/*
 * Edits a MyKeyGesture for the hotkey dialog. The constructor fills Keys with one entry per
 * HotkeyEnumeration value and its Description text, then ReadValues copies the gesture's Control,
 * Alt and Shift flags and key into bindable properties. WriteValues puts the edited values back
 * into Hotkey; until it is called, edits stay in the properties only.
 */
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using System.Windows.Input;
using Raldero.Infrastructure;
using System.ComponentModel;
using Priletra.text.common;
using Priletra.text.ExternalApi;
using ViewModelBase = DevExpress.Mvvm.ViewModelBase;

namespace Priletra.text.ViewModels
{
    public class HotkeyEditViewModel : ViewModelBase
    {
        internal MyKeyGesture Hotkey;
        public ObservableCollectionCore<HotkeyViewModel> Keys { get; } = new ObservableCollectionCore<HotkeyViewModel>();
        public HotkeyEditViewModel(MyKeyGesture HotkeyGesture)
        {
            Hotkey = HotkeyGesture;
            foreach (HotkeyEnumeration key in EnumHelper<HotkeyEnumeration>.GetValues())
            {
                Keys.Add(new HotkeyViewModel(key, EnumHelper.GetAttribute<DescriptionAttribute>(key).Description));
            }
            ReadValues();
        }

        #region Write & Read Hotkeys
        internal void ReadValues()
        {
            ModCtrl = Hotkey.Modifiers.HasFlag(ModifierKeys.Control);
            ModAlt = Hotkey.Modifiers.HasFlag(ModifierKeys.Alt);
            ModShift = Hotkey.Modifiers.HasFlag(ModifierKeys.Shift);
            // This is a plain numeric cast. A Key with no matching HotkeyEnumeration member keeps
            // its raw value.
            SelectedKey = (HotkeyEnumeration)Hotkey.Key;
        }
        internal void WriteValues()
        {
            SetModifier(ModCtrl, ModifierKeys.Control);
            SetModifier(ModAlt, ModifierKeys.Alt);
            SetModifier(ModShift, ModifierKeys.Shift);
            // Converts back by the same numeric cast, so the key value survives a read followed by
            // a write unchanged.
            Hotkey.Key = (Key)SelectedKey;
        }
        /// <summary>
        /// Sets or clears one flag and leaves the others alone. For example, Control|Alt with State
        /// false for Alt gives Control. The None branch gives the same result as OR, since None is
        /// zero.
        /// </summary>
        private void SetModifier(bool State, ModifierKeys Modifier)
        {
            if (State)
            {
                if (Hotkey.Modifiers == ModifierKeys.None)
                {
                    Hotkey.Modifiers = Modifier;
                }
                else
                {
                    Hotkey.Modifiers = Hotkey.Modifiers | Modifier;
                }
            }
            else
            {
                Hotkey.Modifiers = Hotkey.Modifiers & ~Modifier;
            }
        }
        #endregion

        #region Properties
        public bool ModCtrl
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public bool ModAlt
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public bool ModShift
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public HotkeyEnumeration SelectedKey
        {
            get { return GetValue<HotkeyEnumeration>(); }
            set { SetValue(value); }
        }
        #endregion
    }
}
