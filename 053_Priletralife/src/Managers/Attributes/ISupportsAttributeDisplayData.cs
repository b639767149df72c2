/*
 * Pairs an attribute id with its stored value and its display text.
 */
namespace Priletra.life.Managers.Attributes
{
    public interface ISupportsAttributeDisplayData
    {
        public int AttributeId { get; set; }
        public string Value { get; set; }
        public string DisplayText { get; set; }
    }
}
