/*
 * Root of the schema type tree. Each type adds itself to its base's subtype list when constructed,
 * so the tree can be walked down with AllSubTypes and TryFindSubType, and up with IsSubTypeOf. All
 * three compare names without regard to case. Subclasses override validation and XML creation.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using Raldero.emaw.dyn.xsdSchema.Types;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;
using Raldero.emaw.dyn.xmlDocument;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
	public class ElementType
	{
		public const string ANY_TYPE = "{http://www.w3.org/2001/XMLSchema}:anyType";
		/// <summary>
		/// Has no base, so it is the top of the tree that list and union types hang under.
		/// </summary>
		public static ElementType AnyType = new ElementType(ANY_TYPE, null);

		readonly List<ElementType> _subtypes = new List<ElementType>();
		public readonly ElementType BaseType;
		public string Name { get; }

		public IEnumerable<ElementType> Subtypes
		{
			get { return _subtypes; }
		}

		protected ElementType(string name, ElementType baseType)
		{
			Name = name;

			BaseType = baseType;
			if (baseType != null)
			{
				// Registration happens in the constructor and cannot be undone, so every
				// constructed type stays visible in its base's Subtypes.
				baseType._subtypes.Add(this);
			}
		}

		/// <summary>False for an abstract complex type: no element is written with it.</summary>
		public bool ToSerialize { get; internal set; } = true;

		/// <summary>The child elements; only a complex type has any.</summary>
		public IEnumerable<ComplexTypeElement> Elemente => (this as ComplexType)?.Elemente ?? [];

		public IEnumerable<ElementType> AllSubTypes()
		{
			// Pre-order and lazy: this type first, then each subtree in registration order.
			return new ElementType[] { this }.Concat(Subtypes.SelectMany(x => x.AllSubTypes()));
		}

		public bool IsSubTypeOf(string baseType)
		{
			if (baseType.ToLower() == Name.ToLower())
			{
				return true;
			}
			// The walk stops before reaching AnyType, so asking for ANY_TYPE returns true only on
			// AnyType itself.
			if (BaseType == null || BaseType == AnyType)
			{
				return false;
			}

			return BaseType.IsSubTypeOf(baseType);
		}

		public bool TryFindSubType<T>(string subType, out T foundType) where T : ElementType
		{
			if (subType.ToLower() == Name.ToLower())
			{
				foundType = (T)(object)this;
				return true;
			}

			// Subtypes that are not a T are skipped together with their whole subtree.
			foreach (var elem in Subtypes.OfType<T>())
			{
				if (elem.TryFindSubType<T>(subType, out var x))
				{
					foundType = x;
					return true;
				}
			}

			foundType = default(T);
			return false;
		}

		public static string AddNameSpace(XNamespace stdNs, string typename)
		{
			// Already-qualified "{ns}x", "Element_" names and prefixed "xs:x" names return
			// unchanged; a bare "x" becomes "{namespace-uri}x".
			if (string.IsNullOrWhiteSpace(typename) || typename.StartsWith("{") || typename.StartsWith("Element_"))
			{
				return typename;
			}
			if (!typename.Contains(":"))
			{
				return $"{{{stdNs}}}{typename}";
			}
			return typename;
		}


		/// <returns>null wenn alles richtig ist, im Fehlerfall wird eine Fehlermeldung zurückgegeben</returns>
		internal virtual string GetValidationError(string Value)
		{
			// The base type accepts every value.
			return null;
		}

		#region Element XML des Typen erzeugn
		internal virtual XElement CreateXml(XsdSchema schema, XmlElement rootElement, XNamespace ns, string name)
		{
			// The base version writes an empty element under the namespace-qualified name.
			return new XElement(AddNameSpace(ns, name));
		}
		#endregion
	}
}
