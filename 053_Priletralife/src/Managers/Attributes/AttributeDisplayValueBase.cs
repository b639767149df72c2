/*
 * Base for attribute values that keep a raw Value and optional display text, where the shown text
 * falls back to Value and each set calls an overridable hook.
 */
namespace Priletra.life.Managers.Attributes
{
    public abstract class AttributeDisplayValueBase: ISupportsAttributeDisplayData
    {
        private string? displayText;

        public int AttributeId { get; set; }
        public string? Value { get; set; }
        public string? DisplayText 
        {
            // Setting null restores the fallback: with Value "7" and no text set, the getter
            // returns "7".
            get => displayText ?? this.Value;
            set
            {
                displayText = value;
                this.OnDisplayTextChanged(value);
            }
        }

        internal virtual void OnDisplayTextChanged(string? value)
        {
        }
    }
}
