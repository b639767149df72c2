/*
 * Conversation channels, implicitly numbered 0 to 3, each with an icon key and a Display2 label; a
 * label can differ from its member name, as Post shows as Postalisch.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum GesprächsArten
{
    [EnumIcon("phone-call-small"), Display2("Telefonisch", ShortName = "T")]
    Telefonisch,
    [EnumIcon("user-blue-small"), Display2("Persönlich", ShortName = "Pe")]
    Persönlich,
    [EnumIcon("mail-front-filled-small"), Display2("Postalisch", ShortName = "Po")]
    Post,
    [EnumIcon("mail-small"), Display2("Elektronisch", ShortName = "E")]
    EMail
}
