/*
 * Final-result screen for UB orders. Apart from a constant title and its order-type list, all
 * behaviour comes from ErgebnisGesamtViewModel.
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
	public class ErgebnisUbViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisUbViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis UB";
		/// <summary>
		/// UB is the single declared type, and the array is recreated on each read.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.UB };

		#endregion
	}
}
