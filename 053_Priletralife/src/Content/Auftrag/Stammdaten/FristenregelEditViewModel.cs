/*
 * Builds the edit-dialog view model for a deadline rule, starting as a new rule and optionally
 * filled from an existing one.
 */
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
	public class FristenregelEditViewModel : FristenregelViewModel
	{
		private FristenregelEditViewModel ( ) : base ( )
		{
			
		}

		public static FristenregelEditViewModel Create(bool isAdd, FristenregelViewModel Item = null )
		{
			FristenregelEditViewModel Dialog = new ( )
			{
				Status = FristenregelStatus.neu
			};

			if ( Item is not null )
			{
				// For add or duplicate, Id and OriginalItem are excluded so the copy counts as a
				// new rule; for edit the filter lets every property through.
				Item.CopyProperties<FristenregelViewModel> ( Dialog , x => !isAdd || ( x.Name != nameof ( Id ) && x.Name != nameof ( OriginalItem ) ) );
			}

			return Dialog;
		}
	}
}
