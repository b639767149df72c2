/*
 * Serializable holder of three integer sort orders for categories, groups and pages.
 */
using System;

namespace Priletra.life.Configurator
{
	[Serializable]
	public class RibbonConfig
	{
		public int CategorySortOrder { get; set; }
		public int GroupSortOrder { get; set; }
		public int PageSortOrder { get; set; }
	}
}
