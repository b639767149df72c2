/*
 * Declares a final-result view model for THB that inherits ErgebnisGesamtViewModel, with a
 * constant title and THB as its only order type.
 */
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
	public class ErgebnisThbViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisThbViewModel()
		{
		}

		#endregion 

		#region Properties

		/// <summary>
		/// Final-result screen for THB.
		/// </summary>
		public override string Title => "Abschlussergebnis THB";
		/// <summary>
		/// Written with a fully qualified IEnumerable because this file has no using for
		/// System.Collections.Generic. Each read allocates a new array.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.THB };
		#endregion
	}
}
