using Priletra.life.data;

namespace Priletra.life;

/// <summary>
///     Represents an object to handle AddressEditControl data.
/// </summary>
public class AddressEditModel : Raldero.Components.Editors.SelectEditBaseModel
{
    /// <summary>
    /// Adds nothing to the base model.
    /// </summary>
    public AddressEditModel()
    {
    }
}
