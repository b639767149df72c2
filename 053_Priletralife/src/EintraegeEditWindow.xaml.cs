using System.Linq;

namespace Priletra.life
{

	/// <summary>
	/// Fenster für die Bearbeitung eines Eintrags im Dokumentationsbuch.
	/// </summary>
	public partial class EintragEditWindowControl : seltania.controlsWPF.EditDialogWindow
	{

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public EintragEditWindowControl()
		{
			InitializeComponent();
		}

		private Controls.Zielzuordnung.ParentItemModel[] ParentsFrom = new Controls.Zielzuordnung.ParentItemModel[0];

		/// <summary>
		/// Merkt sich die Zielzuordnungen des Quelleintrags, die der neue Eintrag übernimmt.
		/// </summary>
		public void LoadParentsFrom(int TvID, long EntryID, Raldero.Enums.EntryType EntryType)
		{
			ParentsFrom = Controls.Zielzuordnung.ParentItemModel.LoadEntryParents(TvID, EntryID, EntryType).ToArray();
		}

		/// <summary>
		/// Schreibt die gemerkten Zielzuordnungen für den gespeicherten Eintrag.
		/// </summary>
		public void SaveParentZiel(long EntryID)
		{
			foreach (var parent in ParentsFrom)
				Controls.Zielzuordnung.EntryLinkModel.AddLink((int)Raldero.Enums.EntryType.Eintrag, EntryID, parent);
		}
	}
}
