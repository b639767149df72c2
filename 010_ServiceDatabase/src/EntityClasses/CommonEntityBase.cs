/*
 * Empty abstract base from which each entity class here derives.
 */
namespace ServiceDatabase.EntityClasses;

public abstract class CommonEntityBase
{
}
