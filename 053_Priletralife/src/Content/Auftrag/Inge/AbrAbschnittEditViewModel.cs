/*
 * Holds an AbrAbschnittItemViewModel, exposed as Origin, together with its parent
 * AbrechnungsrelevanteDatenViewModel so an edit view can bind to it.
 */
using Priletra.life.data;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Inge
{
	public class AbrAbschnittEditViewModel : ViewModelBase
	{
		private readonly AbrechnungsrelevanteDatenViewModel Parent;

	#region Konstruktoren
		public AbrAbschnittEditViewModel(AbrAbschnittItemViewModel item, AbrechnungsrelevanteDatenViewModel parent)
		{
			Origin = item;

			Parent = parent;
		}
	#endregion Konstruktoren

	#region Properties
		public AbrAbschnittItemViewModel Origin { get; }
	#endregion Properties

	#region Methoden
		public void ApplyChanges()
		{
		}
	#endregion Methoden

	#region Einstellungen
		/// <summary>
		/// Switches off the base class's change tracking for this view model.
		/// </summary>
		protected override bool ChangeTrackingEnabled => false;
	#endregion Einstellungen
	}
}
