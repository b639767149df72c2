namespace Raldero.InterCom;

/// <summary>
/// Marks a method of a <see cref="Server.ServerBase"/> as the action that clients call by this
/// name. The method takes the conversation (<see cref="ComProxy"/>) and/or the caller's version
/// (string), in any order.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PipeActionAttribute : Attribute
{
    public string Name { get; }

    public PipeActionAttribute(string Name)
    {
        this.Name = Name;
    }
}
