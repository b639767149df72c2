/*
 * Direction of an event, Eingehend (0) or Ausgehend (1), each with German Description and Display
 * text and an icon.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum SendStatus
    {
        [Description("Eingehendes Ereignis")]
        [Display(
            ShortName = "Eingehend",
                Name = "Eingehendes Ereignis")]
        [EnumIcon("BaLogoRedIcon", IconBrushRessourceKey = "QlRedDark")]
        Eingehend,
        /// <summary>
        /// This icon sets no brush key, unlike Eingehend.
        /// </summary>
        [Description("Ausgehendes Ereignis")]
        [Display(
            ShortName = "Ausgehend",
                Name = "Ausgehendes Ereignis")]
        [EnumIcon("QlLogo14")]
        Ausgehend
    }
}
