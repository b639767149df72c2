using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.ComponentModel.DataAnnotations;

namespace Priletra.sdk.DataAccess.Models.Priletra.text
{//Priletra.sdk.DataAccess.Models.Priletra.text.TextbausteinKategorieModel
    /// <summary>
    /// Name is a public field marked Required; the other members are nullable properties.
    /// </summary>
    public class TextbausteinKategorieModel
    {
        [Required]
        public string Name;

        /// <summary>
        ///●If not null, new categories will be created below this field.
        ///-If null, new categories will be created as first root categories.
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        ///Id = Categories ID
        ///Will be ignored for INSERT
        /// </summary>
        public int? ID { get; set; }
        /// <summary>
        /// MandantID and Color are nullable and left null by default.
        /// </summary>
        public int? MandantID { get; set; }
        public string Color { get; set; }
        public TechdatenType TechDaten { get; set; }
    }
}
