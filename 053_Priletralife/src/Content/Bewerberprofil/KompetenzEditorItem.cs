/*
 * Pairs a display text with a value, both fixed at construction; two items compare equal when both
 * strings match.
 */
namespace Priletra.life.Content.Bewerberprofil
{
    public record KompetenzEditorItem
    {
        public KompetenzEditorItem(string displayText, string value)
        {
            DisplayText = displayText;
            Value = value;
        }

        public string DisplayText { get; }

        public string Value { get; }
    }
}
