/*
 * Holds login input. Username and Password are required, while activation number, database ID and
 * token are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{
    public class LoginRequestModel
    {
        [Required]
        [Display(Name = "Benutzername")]
        public string Username { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Kennwort")]
        public string Password { get; set; }

        /// <summary>
        /// Optional extras. Nothing here requires them.
        /// </summary>
        public string ActivationNo { get; set; }
        public int? DatenbankID { get; set; }
        public string Token { get; set; }
    }
}
