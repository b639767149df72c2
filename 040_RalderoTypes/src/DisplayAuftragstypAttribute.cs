/*
 * Attaches display metadata tied to an Auftragstyp value to a code element, adding an IsVisible
 * flag to the inherited display properties; the constructors chain so that each overload sets
 * Auftragstyp first and then one more inherited property.
 */
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Types;


/// <summary>
/// AllowMultiple lets one target carry several instances, each with its own Auftragstyp and display
/// values, while AttributeTargets.All puts no limit on the kind of target.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class DisplayAuftragstypAttribute : Display2Attribute
{
    /// <summary>
    /// Visible Define oder nicht
    /// </summary>
    public bool IsVisible { get; set; } = true;

    public DisplayAuftragstypAttribute()
    {
    }

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp) : this() => this.Auftragstyp = Auftragstyp;

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name) : this(Auftragstyp) => this.Name = Name;

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name, int Order) : this(Auftragstyp, Name) => this.Order = Order;

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name, string Description) : this(Auftragstyp, Name) => this.Description = Description;

    /// <summary>
    /// Chains through the Description overload, so ShortName is set last; for example (typ, "A",
    /// "B", "C") gives Name "A", ShortName "B" and Description "C".
    /// </summary>
    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name, string ShortName, string Description) : this(Auftragstyp, Name, Description) => this.ShortName = ShortName;

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name, string ShortName, string Description, string GroupName) : this(Auftragstyp, Name, ShortName, Description) => this.GroupName = GroupName;

    public DisplayAuftragstypAttribute(Auftragstyp Auftragstyp, string Name, string ShortName, string Description, int Order) : this(Auftragstyp, Name, ShortName, Description) => this.Order = Order;

    public Auftragstyp Auftragstyp { get; set; }
}
