/*
 * Describes one property of a participant list: its metadata, its checked and loaded state, its
 * alignment, and a SetValue that writes a value to a given ITnListDaten with optional extra
 * arguments.
 */
using System;

namespace Raldero.Types
{
    public interface ITnListeProperty
    {
        Boolean IsChecked { get; set; }
        CustomDataAttribute Attribute { get; }
        string PropertyName { get; }
        bool IsReadOnly { get; }
        Boolean IsLoaded { get; set; }
        Type PropertyType { get; }
        Int32 AlignmentInt { get; }
        bool IsIndexProperty { get; }
        void SetValue(ITnListDaten Tn, object value, params object[] AdditionalParameters);
    }
}
