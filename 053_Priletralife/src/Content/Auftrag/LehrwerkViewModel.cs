/*
 * Concrete Lehrmittel entry: either empty for a new row, or filled from a stored
 * AuftraegeLehrmittel row by the base class.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag
{
	public class LehrwerkViewModel : LehrmittelEntryViewModelBase
	{
	#region Konstruktoren
		public LehrwerkViewModel()
		{
		}

		public LehrwerkViewModel(AuftraegeLehrmittel DbItem)
			: base(DbItem)
		{
		}
	#endregion Konstruktoren
	}
}
