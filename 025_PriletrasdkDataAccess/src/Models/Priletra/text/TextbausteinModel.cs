/*
 * Holds one text block with a title, plain and formatted text, an optional token, its category IDs
 * and tech data.
 */
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Priletra.sdk.DataAccess.Models.Priletra.text
{
    public class TextbausteinModel
    {
        [Required]
        public string Titel;

        /// <summary>
        /// AllowEmptyStrings = false makes an empty string fail validation as well as null.
        /// </summary>
        [Required (AllowEmptyStrings =false)]
        public string Text;

        [Required(AllowEmptyStrings = false)]
        public string TextFormated;
        
        public int? ID { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// This is a collection, so one text block can carry several category IDs.
        /// </summary>
        public IEnumerable<int> KategorieID { get; set; }

        public TechdatenType TechDaten { get; set; }
    }
}
