using System.Linq;
using Priletra.life.Controls.Zielzuordnung;

namespace Priletra.life
{
	public partial class EintragEditWindowControl
	{
		private ParentItemModel[] ParentsFrom = new ParentItemModel[0];

		/// <summary>
		/// Merkt sich die Zielzuordnungen des Quelleintrags, die der neue Eintrag übernimmt.
		/// </summary>
		public void LoadParentsFrom(int TvID, long EntryID, Raldero.Enums.EntryType EntryType)
		{
			ParentsFrom = ParentItemModel.LoadEntryParents(TvID, EntryID, EntryType).ToArray();
		}

		/// <summary>
		/// Schreibt die gemerkten Zielzuordnungen für den gespeicherten Eintrag.
		/// </summary>
		public void SaveParentZiel(long EntryID)
		{
			foreach (var parent in ParentsFrom)
				EntryLinkModel.AddLink((int)Raldero.Enums.EntryType.Eintrag, EntryID, parent);
		}
	}
}
