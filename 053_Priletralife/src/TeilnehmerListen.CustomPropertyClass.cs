/*
 * Adds a constructor to the nested property check that takes a PropertyInfo and passes it on, with
 * the first CustomDataAttribute declared directly on that property or null, to another
 * constructor.
 */
using System.Reflection;
using Raldero.Types;
using Priletra.life.data;
using Priletra.Types;
using Raldero.Components.UI;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
	public partial class TeilnehmerListen
	{
		private partial class SmallTeilnehmerListenPropertyCheck : ITnListeProperty
		{
			private PropertyInfo Propertyinfo;

			public SmallTeilnehmerListenPropertyCheck(PropertyInfo Propertyinfo)
				: this(Propertyinfo, (CustomDataAttribute)Propertyinfo.GetCustomAttributes(typeof(CustomDataAttribute), false).FirstOrDefault())
			{
			}
			public object[] Parameter;
		}
	}
}
