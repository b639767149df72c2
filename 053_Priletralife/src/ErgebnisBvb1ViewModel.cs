/*
 * Final-result screen shared by several BvB-related order types. It reuses
 * ErgebnisGesamtViewModel, lists the types it accepts, and builds its title at runtime from the
 * inherited Auftragstyp value.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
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
	public class ErgebnisBvb1ViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
	{
		#region Constructor

		public ErgebnisBvb1ViewModel()
		{
		}

		#endregion 

		#region Properties

		/// <summary>
		/// All four listed types have a case in Title, and BvB_a, BvB_v and BvB_versp have one as
		/// well. BvBReha_Ausschreibung, for example, gives "Abschlussergebnis BvB-Reha (Vergabe)".
		/// Any other value makes Title throw SwitchExpressionException.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvB, Auftragstyp.Unbesetzt33, Auftragstyp.BvBReha_Ausschreibung, Auftragstyp.BvBReha_Preisverhandlung };

		/// <summary>
		/// The title depends on the programme type at runtime. BvB, Unbesetzt33 and the three BvB
		/// subtypes that ErgebnisGesamtView maps here (BvB_a, BvB_v, BvB_versp) show "BvB".
		/// </summary>
		public override string Title =>
			$"Abschlussergebnis {Auftragstyp switch 
			                     {
				                     Auftragstyp.BvB => "BvB",
				                     Auftragstyp.Unbesetzt33 => "BvB",
				                     Auftragstyp.BvB_a or Auftragstyp.BvB_v or Auftragstyp.BvB_versp => "BvB",
				                     Auftragstyp.BvBReha_Ausschreibung => "BvB-Reha (Vergabe)",
				                     Auftragstyp.BvBReha_Preisverhandlung => "BvB-Reha (preisverhandelt)",
				                     _ => throw new SwitchExpressionException(Auftragstyp)
			                     }}";
		#endregion
	}
}
