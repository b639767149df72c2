/*
 * Static helpers for an event's extended properties. They read the properties object from an
 * Ereignisse, serialize it with PropertyManager.Instance, and store the resulting text in the
 * event's Eigenschaften field.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.EntityClasses.Ereignisse;

namespace Priletra.life.emawUi
{

	public class EmawManager
	{
		#region Properties
		public static EreignisseEnhancedProperties GetEnhancedProperties(Priletra.life.data.EntityClasses.Ereignisse Ereignis)
		{
			return Ereignis.EnhancedProps;
		}
		/// <summary>
		/// This overload shares the getter's name but returns serialized text rather than the
		/// object.
		/// </summary>
		public static string GetEnhancedProperties(EreignisseEnhancedProperties Properties)
		{
			return PropertyManager.Instance.Serialize(Properties);
		}
		public static void SetEnhancedProperties(Priletra.life.data.EntityClasses.Ereignisse Ereignis, EreignisseEnhancedProperties Properties)
		{
			// This stores only the serialized string in Eigenschaften. EnhancedProps is not
			// assigned here.
			Ereignis.Eigenschaften = EmawManager.GetEnhancedProperties(Properties);
		}
		#endregion
	}
}
