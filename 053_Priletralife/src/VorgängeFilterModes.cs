/*
 * Filters for the Vorgänge list, each with a Description; the first three share their names with
 * ServiceFilters, and UserDefined adds a custom choice.
 */
using System.ComponentModel;
namespace Priletra.life
{
    public enum VorgängeFilterModes
    {
        [Description("Alle Vorgänge")]
        None,
        [Description("Aktive Vorgänge des Benutzers")]
        User,
        [Description("Alle aktiven Vorgänge")]
        ActiveOnly,
        [Description("<Benutzerdefiniert>")]
        UserDefined
    }
}
