/*
 * Holds three flags about Tn (discussed with, signed by, issued to), each paired with an optional
 * date, on top of EnhancedPropertiesBase.
 */
using Priletra.life.data.EnhancedProperties;
using System;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Models
{
    public class EnhancedBeurteilungProperties : EnhancedPropertiesBase
    {
        public bool IsDiscussedWithTn { get; set; }
        public DateTime? IsDiscussedWithTnDate { get; set; }
        public bool IsSignedFromTn { get; set; }
        public DateTime? IsSignedFromTnDate { get; set; }
        public bool IsIssuedToTn { get; set; }
        public DateTime? IsIssuedToTnDate { get; set; }
    }
}
