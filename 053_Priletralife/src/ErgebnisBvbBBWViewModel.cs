/*
 * Final-result screen for BvB BBW orders. It keeps ErgebnisGesamtViewModel's behaviour and adds
 * only a constant title and the order types it names through IAuftragstypAbhängig.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life
{
	public class ErgebnisBvbBBWViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisBvbBBWViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis BvB BBW";
		/// <summary>
		/// BvbBbw is the only entry, and each read of the property allocates a fresh array.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbBbw };

		#endregion
	}
}
