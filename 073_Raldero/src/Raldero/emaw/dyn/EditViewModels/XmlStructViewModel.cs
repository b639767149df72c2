/*
 * Keeps a structured XML element in step with one child view model per element of its complex
 * type, and passes validity up the tree. A type change rebuilds the children, reusing stored XML
 * only where its type fits. Setting XmlElement then pushes matching XML nodes into those children.
 * Children report validity flips through ValidationChanged, which forwards only real changes to
 * the grandparent struct.
 */
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Types;
using System.Collections.Generic;
using System.Linq;
using XmlElement = Raldero.emaw.dyn.xmlDocument.XmlElement;

namespace Raldero.emaw.dyn.EditViewModels
{
    public class XmlStructViewModel : XmlBaseViewModel
    {
        /// <summary>
        /// Net count of invalid children: a false report adds one and a true report subtracts one,
        /// so it returns to zero once every failing child recovers.
        /// </summary>
        private int InValidCount = 0;
        public IEnumerable<XmlElementViewModel> Elements { get; private set; }

        public override XmlElement XmlElement
        {
            get => base.XmlElement;
            set
            {
                base.XmlElement = value;
                this.FillFromXml((XmlStructure)this.XmlElement);
            }
        }

        public XmlStructViewModel(XmlElementViewModel parent, ElementType Type, XmlStructure xml) : base(parent, xml, new XmlStructure(parent.Name, null, Type.Name, Type.Name))
        {
        }

        internal void ValidationChanged(bool isValid)
        {
            var old = this.IsValid;
            this.InValidCount += isValid ? -1 : 1;
            // Valid only if no child is invalid and each child list fits its occurrence bounds,
            // where MaxOccurs of zero means no upper limit; e.g. MinOccurs 1 with no elements
            // fails.
            this.IsValid = this.InValidCount == 0 && !(this.Elements?.Any(e => e.MinOccurs > e.Elements.Count || (e.MaxOccurs > 0 && e.MaxOccurs < e.Elements.Count)) ?? false);
            this.ValidationError = this.IsValid ? null : "Kind-Element nicht Valide!";
            if (old != this.IsValid) { ((this.Parent)?.Parent as XmlStructViewModel)?.ValidationChanged(this.IsValid); };
            this.Changed("ValidationError");
            this.Changed("IsValid");
        }

        protected override void TypeChanged(ElementType oldType, ElementType newType)
        {
            base.TypeChanged(oldType, newType);

            var oldElements = (IEnumerable<XmlElementViewModel>)this.Elements;
            this.InValidCount = 0;
            XmlStructure xmlData = (XmlStructure)this.XmlElement;
            // Stored XML is handed to a child only if that name exists and its CurrentType
            // resolves as a subtype of the declared type; otherwise the child starts from null.
            this.Elements = (newType as ComplexType)?.Elemente?.Select<ComplexTypeElement, XmlElementViewModel>((ComplexTypeElement e) => XmlElementViewModel.FromElement(this.Parent.Schema, this, e, xmlData.ContainsKey(e.Name) && e.ElementType.TryFindSubType<ElementType>(xmlData[e.Name].CurrentType, out _) ? xmlData[e.Name] : null)).ToArray();
            if (oldElements != null)
                XmlElementViewModel.TryToKeepValues(oldElements, this.Elements);
            this.Changed("Elements");
            var oldValid = this.IsValid;
            this.IsValid = this.InValidCount == 0 && !(this.Elements?.Any(e => e.MinOccurs > e.Elements.Count || (e.MaxOccurs > 0 && e.MaxOccurs < e.Elements.Count)) ?? false);
            this.ValidationError = this.IsValid ? null : "Kind-Element nicht Valide!";
            if (oldValid != this.IsValid) { ((this.Parent)?.Parent as XmlStructViewModel)?.ValidationChanged(this.IsValid); };
            this.Changed("ValidationError");
            this.Changed("IsValid");
        }

        private void FillFromXml(XmlStructure xml)
        {
            // Missing children are added to the XML only when they already hold elements, so empty
            // children leave no node.
            foreach (var elem in this.Elements)
                if (xml.ContainsKey(elem.Name))
                    elem.XmlElement = xml[elem.Name];
                else if (elem.Elements.Any())
                    xml.AddItem(elem.Name, elem.XmlElement);
        }
    }
}
