/*
 * Turns an XmlElement tree into an XElement for a complex XSD type, with ElementStructure deciding
 * how the declared children in Elemente are read. Sequence and All write the declared children in
 * declaration order and check occurrence counts. Choice returns the first child that can be
 * produced. Child XML comes from schema.GetType on each child's CurrentType. Nested groups are
 * rendered against the same rootElement. NoElementException reports a missing part, so an
 * enclosing choice or optional group can move on.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using static Raldero.emaw.dyn.xsdSchema.Parser.Model.ComplexTypeModel;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
    public class ComplexType : ElementType
    {
        /// <summary>
        /// Declared child elements and nested groups in schema order; this hides the base member of
        /// the same name.
        /// </summary>
        public new readonly IEnumerable<ComplexTypeElement> Elemente;
        internal readonly ComplexElementStructure ElementStructure;

        internal ComplexType(string name, ElementType baseType, ComplexElementStructure elementStructure, IEnumerable<ComplexTypeElement> elemente) : base(name, baseType)
        {
            this.ElementStructure = elementStructure;
            this.Elemente = elemente;
        }

        internal override XElement CreateXml(XsdSchema schema, XmlElement rootElement, XNamespace ns, string name)
        {
            var list = new List<XObject>();
            // When the instance type differs from the declared type, xsi:type is written so a
            // reader can resolve the derived type: a prefixed name whose prefix is declared here.
            if (rootElement.BaseType != rootElement.CurrentType)
            {
                var type = XName.Get(rootElement.CurrentType);
                list.Add(new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"));
                list.Add(new XAttribute(XNamespace.Xmlns + "tns", type.NamespaceName));
                list.Add(new XAttribute("{http://www.w3.org/2001/XMLSchema-instance}type", "tns:" + type.LocalName));
            }
            XmlStructure currentStructure;

            switch (ElementStructure)
            {
                case ComplexElementStructure.Sequence:
                case ComplexElementStructure.All:
                    currentStructure = (XmlStructure)rootElement;
                    foreach (var element in Elemente)
                    {
                        // A nested group reads from the same rootElement. If it throws
                        // NoElementException, control falls through to the MinOccurs check, so the
                        // group is dropped when optional and reported as missing when required.
                        if (element.Structure != null)
                        {
                            try
                            {
                                list.Add(element.ElementType.CreateXml(schema, rootElement, ns, element.Name));
                                continue;
                            }
                            catch (NoElementException)
                            {
                            }
                        }
                        else if (currentStructure.ContainsKey(element.Name))
                        {
                            // A negative MaxOccurs, or one above 1, marks a repeated element
                            // stored as an XmlList. The upper bound is checked only when positive,
                            // so a negative value allows any count. Example: MaxOccurs 3 with 4
                            // items throws, and MinOccurs 2 with 1 item throws.
                            if (element.MaxOccurs < 0 || element.MaxOccurs > 1)
                            {
                                var list2 = ((XmlList)currentStructure[element.Name]).Select(item => schema.GetType(item.CurrentType).CreateXml(schema, item, ns, element.Name)).ToArray();
                                if (element.MaxOccurs > 0 && element.MaxOccurs < list2.Length)
                                {
                                    throw new Exception($"{name} Erwartet max. {(element.MaxOccurs == 1 ? "ein Element" : $"{element.MaxOccurs} Elemente")} vom Typ {element.ElementType.Name} (hat aber {list2.Length})");
                                }
                                if (element.MinOccurs > list2.Length)
                                {
                                    throw new Exception($"{name} Erwartet min. {(element.MinOccurs == 1 ? "ein Element" : $"{element.MinOccurs} Elemente")} vom Typ {element.ElementType.Name} (hat aber {list2.Length})");
                                }
                                list.AddRange(list2);
                            }
                            else
                            {
                                // Single occurrence: the stored child is rendered by the type its
                                // own CurrentType names.
                                list.Add(schema.GetType(currentStructure[element.Name].CurrentType).CreateXml(schema, currentStructure[element.Name], ns, element.Name));
                            }
                            continue;
                        }
                        // A missing required child raises NoElementException rather than a plain
                        // Exception, so a Choice or a nested group above can catch it.
                        if (element.MinOccurs > 0)
                        {
                            throw new NoElementException(name + " Erwartet mind. ein Element vom Typ " + element.ElementType.Name, null);
                        }
                    }
                    return new XElement(AddNameSpace(ns, name), list);
                // Alternatives are tried in declaration order. Each one is a nested group, a child
                // of that name in the structure, or rootElement itself when it is not a structure
                // and carries that name.
                case ComplexElementStructure.Choice:
                    foreach (var element in Elemente)
                    {
                        if (element.Structure != null)
                        {
                            try
                            {
                                return element.ElementType.CreateXml(schema, rootElement, ns, element.Name);
                            }
                            catch (NoElementException)
                            {
                                continue;
                            }
                        }
                        if (rootElement is XmlStructure _struct && _struct.ContainsKey(element.Name))
                        {
                            return schema.GetType(_struct[element.Name].CurrentType).CreateXml(schema, _struct[element.Name], ns, element.Name);
                        }
                        if (!(rootElement is XmlStructure) && rootElement.Name == element.Name)
                        {
                            return schema.GetType(rootElement.CurrentType).CreateXml(schema, (XmlElement)rootElement, ns, element.Name);
                        }
                    }
                    // No alternative matched; the NoElementException lets an outer group treat
                    // this choice as absent.
                    throw new NoElementException("Erwartet ein Element vom Typ " + name + " aber kein mögliches Element gefunden.", null);
                default:
                    throw new Exception($"Unbekannter Komplexer-Typ {ElementStructure} in xsd-Schema {name}");
            }
        }
    }
}
