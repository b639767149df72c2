using System.Windows;
using DevExpress.Xpf.Docking;
using Raldero.Components.Commands;
using Raldero.Components.Ribbon.Customization;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// The misspelled Elipse name is kept as is, since renaming would break references by name.
    /// </summary>
    public enum AutoIconGeometryType
    {
        None,
        // ReSharper disable once InconsistentNaming
        Elipse,
        Rectangle,
        // The second and third shape of a page's auto icons (Zeugnis pages) and a geometric one (address book).
        Second,
        Third,
        Geometric,
        // the shapes 053's services and lessons pages give their hamburger entries
        ToBottomLeftDiagonal,
        Unterricht,
        Image,
        HamburgerAutoIcons,
        // any filled shape, as the AsA flex contingent page gives its timesheet entries
        AnyShapeFilled,
        // the star 053's predefined-data page gives its entries
        FourPointStar,
        Star,
        Draw
    }

    /// <summary>
    /// Default is 0; the other modes sort by name, value, description or order number.
    /// </summary>
    public enum EnumItemsSortModes
    {
        Default,
        ByEnumNameAscending,
        ByEnumNameDescending,
        ByEnumValueAscending,
        ByEnumValueDescending,
        ByEnumDescriptionAscending,
        ByEnumDescriptionDescending,
        ByEnumOrderNumber,
        /// <summary>By the shown name (display name).</summary>
        Caption,
        /// <summary>By the shown name (display name), descending.</summary>
        DisplayNameDescending,
        // other names 053 gives the same orders: as declared, by name, by display order
        Unsorted = Default,
        SortByName = ByEnumNameAscending,
        ByDisplayOrder = ByEnumOrderNumber
    }

    /// <summary>
    /// Values are grouped in blocks of 100 by area, so new keys should go into the block of their
    /// area.
    /// </summary>
    public enum SeltaniaThemeKey
    {
        NotificationBackground = 0,
        ImportantForeground = 1,

        EditWindowHeader = 100,

        GridControlFilterRow = 200
    }


}
