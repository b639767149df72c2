using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	/// <summary>
	/// Common base of the entity classes. It carries the same DataContract(IsReference) as the
	/// entities, since the data contract serializer wants a derived type to match its base.
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public abstract class CommonEntityBase
	{
	}
}
