/*
 * Send channels; Mail is the only member, so it is also the default value 0, with short code eM
 * and an icon.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum SendModes
    {
        [Display(ShortName = "eM", Name = "E-Mail")]
        [EnumIcon("mail-small", IconBrushRessourceKey = "QlBlueDark")]
        Mail
    }
}
