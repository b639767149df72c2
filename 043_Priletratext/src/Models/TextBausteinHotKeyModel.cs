/*
 * Links one text block to a hotkey for a database and client. The HotKey setter remembers the
 * value before the first change, so Cancel can restore it, and setting the remembered value again
 * ends the pending edit.
 */
using Priletra.text.common.Models;
using Priletra.text.ExternalApi;
using System;
using System.Windows.Input;

namespace Priletra.text.Models
{
    public class TextBausteinHotKeyModel : BaseModel
    {
        #region Fields
        private int? _TextBausteinID;
        private KeyGesture _LastHotKey;
        private bool _LastHotKeySet = false;
        #endregion

        #region Properties
        /// <summary>
        /// Always null.
        /// </summary>
        public override int? ID
        {
            get { return null; }
        }
        public int? DbID
        {
            get;
            set;
        }

        public int? MandantID
        {
            get;
            set;
        }

        public int? TextBausteinID
        {
            get { return _TextBausteinID; }
            set
            {
                if (_TextBausteinID == value) return;
                _TextBausteinID = value;
                FirePropertyChanged(nameof(TextBausteinID));
            }
        }

        private KeyGesture _HotKey;
        public MyKeyGesture HotKey
        {
            get { return this._HotKey as MyKeyGesture; }
            set
            {
                // Trace: starting at A, setting B stores A as last; setting C keeps A; setting A
                // again restores it and clears the flag.
                if (object.Equals(_HotKey, value)) return;
                if (!_LastHotKeySet)
                {
                    _LastHotKey = _HotKey;
                    _LastHotKeySet = true;
                }
                else if (_LastHotKeySet && object.Equals(value, _LastHotKey))
                {
                    _HotKey = _LastHotKey;
                    _LastHotKeySet = false;
                    FirePropertyChanged(nameof(HotKey));
                    return;
                }
                _HotKey = value;
                FirePropertyChanged(nameof(HotKey));
            }
        }
        #endregion

        #region Methods   
        /// <summary>
        /// Does nothing unless a change is pending; otherwise it restores the remembered gesture
        /// and notifies bindings.
        /// </summary>
        public void Cancel()
        {
            if (_LastHotKeySet)
            {
                _HotKey = _LastHotKey;
                _LastHotKeySet = false;
                _LastHotKey = null;
                FirePropertyChanged(nameof(HotKey));
            }
        }
        #endregion
    }
}
