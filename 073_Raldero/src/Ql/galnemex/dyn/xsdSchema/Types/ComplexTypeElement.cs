/*
 * Describes one entry of a complex type's content by merging its declaration with the model it
 * references.
 */
using System;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using static Raldero.emaw.dyn.xsdSchema.Parser.Model.ComplexTypeModel;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
    public class ComplexTypeElement
    {
        /// <summary>
        /// Non-null marks a nested group, which ComplexType renders from the parent's rootElement.
        /// </summary>
        internal readonly ComplexElementStructure? Structure;

        internal ElementTyp Typ;

        public readonly bool Nullable;

        public readonly int MinOccurs;

        public readonly int MaxOccurs;

        public ElementType ElementType;

        public string Name;

        internal ComplexTypeElement(ComplexTypeElementModel model, ElementType typ, ComplexTypeElementModel referencedModel = null)
        {
            this.Name = model.NameRef;
            this.ElementType = typ;
            this.Typ = ElementTyp.ChildElement;
            // The element's own occurrence counts take precedence over the referenced model's and
            // default to 1; for Nullable and Structure the referenced model takes precedence
            // instead.
            this.MinOccurs = model.MinOccurs ?? referencedModel?.MinOccurs ?? 1;
            this.MaxOccurs = model.MaxOccurs ?? referencedModel?.MaxOccurs ?? 1;
            this.Nullable = referencedModel?.Nullable ?? model.Nullable;
            Structure = referencedModel?.Structure ?? model.Structure;
        }

        internal enum ElementTyp
        {
            Attribut,
            ChildElement
        }
    }
}
