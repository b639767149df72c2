/*
 * Holds the old and new password for a change request. Both are required and marked as password
 * data.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{
    public class ChangePasswordRequestModel
    {
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Altes Kennwort")]
        public string OldPassword { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Neues Kennwort")]
        public string NewPassword { get; set; }
    }
}
