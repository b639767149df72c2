/*
 * Marks how an attribute came into being, with explicit values 0 to 3; only the first three carry
 * a German Description text.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum AttributeCreatedType {
        [Description("importiert")]
        Imported = 0,
        [Description("standard")]
        Standard = 1,
        [Description("automatisch")]
        Automatic = 2,
        SystemGenerated = 3
    }

}
