/*
 * Validation attribute for a Textbaustein token that fails when another saved entry in the same
 * container already uses that token text.
 */
using Priletra.text.common.Models;
using System.ComponentModel.DataAnnotations;

namespace Priletra.text.common
{
    public class TokenValidationAttribute : ValidationAttribute
    {
        public TokenValidationAttribute()
        {
        }

        /// <summary>
        /// Always false, so each fallback to base.IsValid(value, context) below yields a failure
        /// carrying the attribute's message.
        /// </summary>
        public override bool IsValid(object value)
        {
            return false;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A value validated outside a TextBaustein instance fails.
            if (!(validationContext?.ObjectInstance is TextBaustein input))
                return base.IsValid(value, validationContext);
            // An empty or whitespace token is accepted.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
                return ValidationResult.Success;
            var otherinput = input.Container.GetItemByTokenText(value?.ToString());
            // Only a different entry that has an ID and holds the same token counts as a clash;
            // the entry itself, or an unsaved one, does not.
            if (otherinput is TextBaustein && otherinput.ID.HasValue && otherinput.ID != input.ID)
                return base.IsValid(value, validationContext);
            return ValidationResult.Success;
        }
    }
}
