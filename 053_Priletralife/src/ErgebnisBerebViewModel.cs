/*
 * Final-result screen for BerEb orders. It reuses ErgebnisGesamtViewModel and adds only a fixed
 * title and the list of order types it exposes as an IAuftragstypAbhängig.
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
	public class ErgebnisBerebViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisBerebViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis BerEb";
		/// <summary>
		/// Each read returns a new one-element array holding only Bereb.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.Bereb };

		#endregion
	}
}
