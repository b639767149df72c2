/*
 * Models one child element of a complex type. It is either a local declaration carrying a type,
 * nullability and structure, or a reference to a global element by its ref name. Both constructors
 * name the model "Element_" plus the element name, and ElementType.AddNameSpace leaves names with
 * that prefix unqualified.
 */
using System.Linq;
using System.Xml.Linq;
using Raldero.emaw.dyn.xsdSchema.Types;
namespace Raldero.emaw.dyn.xsdSchema.Parser.Model
{
	public class ComplexTypeElementModel : ElementTypeModel
	{
		static private int _RefId;
		internal ComplexTypeElementModel(XElement element, string name, ComplexTypeModel.ComplexElementStructure? structure, string type, bool nullable, int? minOccurs, int? maxOccurs)
			: base(element, "Element_" + name, type)
		{
			NameRef = name;
			Type = CheckNameSpace(element, type);
			IsReference = false;
			Nullable = nullable;

			Structure = structure;
			MinOccurs = minOccurs;
			MaxOccurs = maxOccurs;
		}

		/// <summary>
		/// Any prefix before the last colon is dropped, so "xs:foo" gives NameRef "foo" and model
		/// name "Element_foo". Type, Structure and Nullable keep their defaults here.
		/// </summary>
		internal ComplexTypeElementModel(XElement element, string @ref, int? minOccurs, int? maxOccurs)
			: base(element, "Element_" + @ref.Split(':').Last())
		{
			NameRef = @ref.Split(':').Last();
			IsReference = true;
			MinOccurs = minOccurs;
			MaxOccurs = maxOccurs;
		}

		internal readonly ComplexTypeModel.ComplexElementStructure? Structure;

		public readonly bool IsReference;
		public readonly string NameRef;
		public readonly int? MinOccurs;
		public readonly int? MaxOccurs;
		public readonly bool Nullable;

		public readonly string Type;
	}
}
