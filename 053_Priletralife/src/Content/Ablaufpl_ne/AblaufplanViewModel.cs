/*
 * Concrete view model over the Lehrpläne entity; ChangeDataType reads that generic argument from
 * its base type.
 */
using Priletra.life.Types.ViewModel;

namespace Priletra.life.Content.Ablaufpläne
{
	public class AblaufplanViewModel : AblaufplanViewModelBase<data.EntityClasses.Lehrpläne>
	{
		public AblaufplanViewModel(data.EntityClasses.Lehrpläne originalItem) : base(originalItem)
		{
		}
	}
}
