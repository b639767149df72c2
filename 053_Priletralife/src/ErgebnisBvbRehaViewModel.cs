/*
 * Final-result screen for BvB-Reha orders. It inherits ErgebnisGesamtViewModel and sets only a
 * constant title and its one order type.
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
	public class ErgebnisBvbRehaViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisBvbRehaViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis BvB-Reha";
		/// <summary>
		/// BvbReha is a separate value from the BvBReha_ variants that ErgebnisBvb1ViewModel lists,
		/// and it is the only entry here.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbReha };

		#endregion
	}
}
