/*
 * Holds an id, optional display text and the Gelöscht flag; it has no behaviour.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Attributes
{
    internal class AttributeDisplayValue
    {
        public int Id { get; set; }
        public string? DisplayText { get; set; }
        public bool Gelöscht { get; set; }
    }
}
