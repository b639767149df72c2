/*
 * Holds one labeled, left-indented display entry made of a label, a margin whose left edge comes
 * from an integer, and a list of text pairs. It can also expose the "bemerkung" property of any
 * event object through reflection, so the UI can read and write that remark without knowing the
 * event's type.
 */
using Ql.Islib.WPFInfrastructure;
using Priletra.Resources;
using Priletra.life.Infrastructure;
using Priletra.emaw.Core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Raldero.Types.Enums;
using Raldero.Infrastructure;

namespace Priletra.life.emawUi
{
    public class emawMessageDataElement
    {
        public List<TextPairElement> Content { get; set; } = new List<TextPairElement>();
        /// <summary>
        /// Only the left edge of Margin is set, so Left 40 gives Thickness(40, 0, 0, 0).
        /// </summary>
        public emawMessageDataElement(string Bezeichnung, int Left)
        {
            this.Bezeichnung = Bezeichnung;
            _Margin = new Thickness(Left, 0, 0, 0);
        }
        /// <summary>
        /// Runs the label and margin constructor first, then looks up a public property named
        /// exactly "bemerkung" on the event's runtime type; Ereignis must not be null, since
        /// GetType is called on it.
        /// </summary>
        public emawMessageDataElement(string Bezeichnung, object Ereignis, int Left) : this(Bezeichnung, Left)
        {
            this._Bemerkung = Ereignis;
            this._BemerkungProperty = Ereignis.GetType().GetProperty("bemerkung");
        }

        private string _Bezeichnung = null;
        public String Bezeichnung { get { return _Bezeichnung; } set { _Bezeichnung = value; } }
        private Thickness _Margin;
        public Thickness Margin { get { return _Margin; } set { _Margin = value; } }
        
        private readonly object _Bemerkung = null;
        private readonly System.Reflection.PropertyInfo _BemerkungProperty;
        /// <summary>
        /// The getter yields null when no such property was found or its value is null, otherwise
        /// that value's ToString(); the setter writes straight back into the event object.
        /// </summary>
        public string Bemerkung { get { if (_BemerkungProperty == null) { return null; } return _BemerkungProperty.GetValue(_Bemerkung)?.ToString(); } set { _BemerkungProperty.SetValue(_Bemerkung, value); } }
    }
}
