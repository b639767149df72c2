/*
 * Lets enum members carry a display text. The attribute stores Description, and GetDescription
 * reads it back from an enum value through reflection.
 */
using System;
using System.Linq;

namespace BelveNor.EmawSim.HelperClasses;

/// <summary>
///     Attribut für die Beschreibung von Abläufenen
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AblaufDescriptionAttribute : Attribute
{
	public AblaufDescriptionAttribute(string Description) => this.Description = Description;

	#region public/internal Properties and Indexers

	public string Description { get; set; }

	#endregion

	#region public/internal Methods

	public static string GetDescription(Enum EreignisTyp)
	{
		// A value that is not a named member finds no field here; a member without the attribute
		// gives null.
		var Fi = EreignisTyp.GetType().GetField(EreignisTyp.ToString());
		var ReturnValue = (from Attribute in Fi.GetCustomAttributes(false).OfType<AblaufDescriptionAttribute>()
						   select Attribute).FirstOrDefault();
		return ReturnValue?.Description;
	}

	#endregion
}
