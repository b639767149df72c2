/*
 * Union simple type under AnyType that holds its member types as an array.
 */
namespace Raldero.emaw.dyn.xsdSchema.Types
{
	public class UnionType : SimpleType
	{
		public SimpleType[] TypesInUnion;
		internal UnionType(string name, SimpleType[] typesInUnion) : base(name, AnyType)
		{
			TypesInUnion = typesInUnion;
		}
	}
}
