/*
 * Final-result screen for IrMoV orders. It derives from ErgebnisGesamtViewModel and contributes
 * only a fixed title and the order type it declares.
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
	public class ErgebnisIrMoV04ViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisIrMoV04ViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis IrMoV";
		/// <summary>
		/// IrMoV is the one order type listed, and every read builds a new array.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.IrMoV };

		#endregion
	}
}
