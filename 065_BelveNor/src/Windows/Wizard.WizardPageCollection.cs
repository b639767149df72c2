using System.Collections;
using System.Linq;

namespace BelveNor.Windows
{
	public partial class Wizard
	{
		private partial class WizardPageCollection
		{
			/// <summary>
			/// Removes (and closes) every page.
			/// </summary>
			public void Clear()
			{
				foreach (var page in Inner.ToList())
					Remove(page);
			}
		}
	}
}
