/*
 * Final-result screen for BvB-Pro orders. Everything apart from the fixed title and the declared
 * order type comes from ErgebnisGesamtViewModel.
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
	public class ErgebnisBvbProViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisBvbProViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis BvB-Pro";
		/// <summary>
		/// Only BvbPro is declared, which is a separate enum value from BvB; each read creates a
		/// new array.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbPro };

		#endregion
	}
}
