/*
 * Orders grid columns by the caption shown for them, using the column chooser caption when it is
 * set and the header caption otherwise. string.Compare compares with the current culture, and a
 * null caption sorts before any text.
 */
using System.Collections.Generic;

using DevExpress.Xpf.Grid;

namespace Raldero.Components.GridControl;

public class AlphabeticalColumnsSortOrderComparer : IComparer<ColumnBase>
{
    public int Compare(ColumnBase x, ColumnBase y)
    {
        var columnChooserHeaderCaption = x.ColumnChooserHeaderCaption ?? x.HeaderCaption;
        var str = columnChooserHeaderCaption?.ToString();
        columnChooserHeaderCaption = y.ColumnChooserHeaderCaption ?? y.HeaderCaption;
        var str2 = columnChooserHeaderCaption?.ToString();
        return string.Compare(str, str2);
    }
}
