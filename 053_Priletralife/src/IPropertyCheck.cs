/*
 * Contract for a checkable property entry with its attribute, name and flags, plus a SetValue that
 * writes a value onto a TnListDaten.
 */
using System;
using Raldero.Types;

namespace Priletra.life
{
    public interface IPropertyCheck
    {
        bool IsChecked { get; set; }

        CustomDataAttribute Attribute { get; }

        string PropertyName { get; }

        bool IsReadOnly { get; }

        bool IsLoaded { get; set; }

        bool IsIndexProperty { get; }

        void SetValue(TnListDaten Tn, object value, params object[] AdditionalParameters);
    }
}
