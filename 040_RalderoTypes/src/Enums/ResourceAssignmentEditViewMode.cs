/*
 * Names eight edit view modes for resource assignments, numbered explicitly from 0 to 7.
 */
namespace Raldero.Types.Enums
{
    public enum ResourceAssignmentEditViewMode
    {
        General = 0,
        Person = 1,
        Contract = 2,
        ContractGrid = 3,
        Einzelvorgang = 4,
        Mehrfachvorgang = 5,
        PersonTab = 6,
        UnmodifiableResource = 7
    }
}
