/*
 * Final-result screen for PerjuF-H orders. ErgebnisGesamtViewModel supplies the behaviour, and
 * this class sets only the title and its one order type.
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
	public class ErgebnisPerjufViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisPerjufViewModel()
		{
		}

		#endregion 

		#region Properties

		public override string Title => "Abschlussergebnis PerjuF-H";
		/// <summary>
		/// Only PerjuF_H is declared, and every read returns a newly created array.
		/// </summary>
		public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.PerjuF_H };

		#endregion
	}
}
